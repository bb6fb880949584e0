/*
 * Publishes a NotificationObject on the session D-Bus under a fixed bus name and object path, and
 * calls it back through a proxy. DBusMonitor owns the bus connection. InitializeBus must run
 * before SendTest for this process to serve the call. Otherwise the call reaches whichever process
 * owns the name, or it fails and the error is logged. Calls that arrive at NotificationObject are
 * reported through the shared Logger delegate, or to the console when that delegate is null.
 */
using System;
using NDesk.DBus;
using org.freedesktop.DBus;
using System.Collections.Generic;



namespace DBusListener
{
  public class DBusMonitor
  {
		Bus bus;
		NotificationObject notify;
		Logger log=null;
		ObjectPath path = new ObjectPath ("/com/alnonex/dbusmenusample");
		string bus_name = "com.alnonex.dbusmenusample";

	public DBusMonitor(Logger log_)
	{
		log=log_;
		BusG.Init ();
		bus = Bus.Session;
	}

		private void Log(string msg)
		{
			if (log != null)
				log (msg);
			else
				Console.WriteLine(msg);
		}

		public void InitializeBus()
		{
			// Registration happens at most once, and only if this process becomes primary owner of
			// the name. If another process already holds the name, nothing is registered and
			// nothing is logged.
			if (notify == null &&  bus.RequestName (bus_name) == RequestNameReply.PrimaryOwner)
			{
				notify = new NotificationObject(log);
				bus.Register (path, notify);
			}
		}

		public void SendTest()
		{
			try
			{
				NotificationObject remote_object = bus.GetObject<NotificationObject>(bus_name, path);
				// The proxy call goes over the bus, so it reaches the ChangeStatus of the name's
				// current owner, which may be this process.
				remote_object.ChangeStatus("The time is " + DateTime.Now.ToString());
			}
			catch (System.Exception e)
			{
				Log ("Cannot instantiate the remote object" + e.Message);
			}				

		}


	}

	[Interface("com.alnonex.dbusmenusample")]
	public class NotificationObject :  MarshalByRefObject
	{
		StatusChangedHandler status_changed_internal;
		Logger log = null;



	    public NotificationObject(Logger log_)
		{
			log = log_;
		}	  

		public event StatusChangedHandler StatusChanged
		{
			add { status_changed_internal += value;}
			remove { status_changed_internal -= value;}
			
		}

		public string Status(string text)
		{
			SendMessage(String.Format("Status is called from {0}", text));
			// Returns minutes and seconds only, so at 14:05:09 this returns "0509".
			return DateTime.Now.ToString("mmss");
		}

		public Dictionary<string,string> GetMenu(string text)
		{
			Dictionary<string,string> menu = new Dictionary<string,string>();

			SendMessage(String.Format("GetMenu is called from {0}", text));
			menu.Add("MenuItem1", "ID1");
			menu.Add("MenuItem2", "ID2");
			menu.Add("MenuItem3", "ID3");
			return menu;

		}

		public void ChangeStatus(string status)
		{	
			// With no subscribers the status is dropped and only a note is logged.
			if (status_changed_internal != null)
			{
				SendMessage(String.Format("Changing status to {0} ", status));
				status_changed_internal(status);
			}
			else
			{
				SendMessage("No delegate");
			}

		}

		public void SendMessage(string text)
		{
			if (log != null)
				log(text);
			else
				Console.WriteLine(text);
		}


	}

}
