// Stand-in for NDesk.DBus and NDesk.DBus.GLib, which no registry serves. It holds only the
// members that src/ calls, and each hands on to dbus-sharp, the library NDesk.DBus became.
using org.freedesktop.DBus;

namespace NDesk.DBus
{
	public class ObjectPath
	{
		internal global::DBus.ObjectPath real;

		public ObjectPath (string value)
		{
			real = new global::DBus.ObjectPath (value);
		}
	}

	// Deriving from dbus-sharp's attribute is what makes it export a class under this name.
	public class InterfaceAttribute : global::DBus.InterfaceAttribute
	{
		public InterfaceAttribute (string name) : base (name)
		{
		}
	}

	public class Bus
	{
		public static readonly Bus Session = new Bus { real = global::DBus.Bus.Session };
		global::DBus.Bus real;

		public RequestNameReply RequestName (string name)
		{
			return real.RequestName (name);
		}

		public void Register (ObjectPath path, object obj)
		{
			real.Register (path.real, obj);
		}

		public T GetObject<T> (string bus_name, ObjectPath path)
		{
			return real.GetObject<T> (bus_name, path.real);
		}
	}

	public static class BusG
	{
		public static void Init ()
		{
			global::DBus.BusG.Init ();
		}
	}
}
