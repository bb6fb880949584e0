/*
 * Tests drive a DBusMonitor that writes its messages to a shared static list: sending fails before
 * the bus is set up, then after InitializeBus a proxy taken from the session bus answers Status
 * and GetMenu and logs each call. A separate NotificationObject, with its own log, checks that
 * ChangeStatus raises StatusChanged only once something subscribes.
 */
using System.Collections.Generic;
using NUnit.Framework;
using NDesk.DBus;

namespace DBusListener
{
	// NUnit 2.6 runs a fixture's tests by name, so InitializeAndSend, which needs the name
	// still unowned at its start, comes before StatusAndGetMenu.
	[TestFixture]
	public class DBusListenerTests
	{
		/// <summary>
		/// Every test that uses monitor appends here, so the fixed indexes in InitializeAndSend
		/// hold only if nothing was logged before it.
		/// </summary>
		static List<string> lines = new List<string> ();
		static DBusMonitor monitor = new DBusMonitor (lines.Add);

		[Test]
		public void InitializeAndSend ()
		{
			monitor.SendTest ();
			StringAssert.StartsWith ("Cannot instantiate the remote object", lines[0]);
			monitor.InitializeBus ();
			monitor.SendTest ();
			StringAssert.StartsWith ("Changing status to The time is", lines[1]);
		}

		[Test]
		public void StatusAndGetMenuThroughTheBus ()
		{
			monitor.InitializeBus ();
			NotificationObject remote = Bus.Session.GetObject<NotificationObject> ("com.alnonex.dbusmenusample",
				new ObjectPath ("/com/alnonex/dbusmenusample"));
			// Other programs call the object under the interface name that src/ gives it.
			StringAssert.Contains ("<interface name=\"com.alnonex.dbusmenusample\">", global::DBus.Bus.Session
				.GetObject<org.freedesktop.DBus.Introspectable> ("com.alnonex.dbusmenusample",
				new global::DBus.ObjectPath ("/com/alnonex/dbusmenusample")).Introspect ());
			// Status must return exactly four digits, and the call is logged with the caller's
			// argument.
			StringAssert.IsMatch ("^[0-9]{4}$", remote.Status ("x"));
			Assert.Contains ("Status is called from x", lines);
			Dictionary<string,string> menu = remote.GetMenu ("y");
			// Reading values by key keeps the check independent of dictionary order.
			Assert.AreEqual (new[] { "ID1", "ID2", "ID3" },
				new[] { menu["MenuItem1"], menu["MenuItem2"], menu["MenuItem3"] });
		}

		[Test]
		public void ChangeStatusRaisesOnlyWithASubscriber ()
		{
			List<string> log = new List<string> (), received = new List<string> ();
			NotificationObject notify = new NotificationObject (log.Add);
			notify.ChangeStatus ("a");
			// With no subscriber, ChangeStatus logs "No delegate" rather than raising the event.
			Assert.AreEqual (new[] { "No delegate" }, log);
			notify.StatusChanged += received.Add;
			notify.ChangeStatus ("b");
			// "a" was sent before subscribing, so only "b" arrives.
			Assert.AreEqual (new[] { "b" }, received);
		}
	}
}
