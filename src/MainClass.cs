/*
 * Builds a GTK window with two buttons and a scrolling text log, and drives DBusMonitor from the
 * buttons. One button registers the D-Bus object, and the other sends a test status change. Every
 * message, whether from the click handlers or from the monitor through the Logger delegate, is
 * appended to the text view with a timestamp.
 */
using System;

using Gtk;

namespace DBusListener
{
	class MainClass
	{
		static DBusMonitor dbmon;
		static TextView textview1;
	

		public MainClass ()
		{
		}

		public static void Main (string[] args)
		{
			Application.Init ();
			// LogMsg is passed in before textview1 exists, so nothing may log until the text view
			// is created below.
			dbmon = new DBusMonitor(new Logger(LogMsg));
			Window window = new Window ("DBusListener");
			window.DefaultWidth = 400;
			window.DefaultHeight = 300;
			
			VBox vbox1 = new VBox ();
			window.Add (vbox1);
			
			Button buttonListen = new Button("Initialize DBus Object");
			buttonListen.Clicked += new EventHandler (OnButtonListenClicked);
			// Expand and Fill are turned off so the button keeps its natural height and the
			// scrolled log gets the remaining space.
			vbox1.PackStart(buttonListen);
			((Box.BoxChild)(vbox1 [buttonListen])).Expand = false;
			((Box.BoxChild)(vbox1 [buttonListen])).Fill = false;
				
			Button buttonSend = new Button ("Send Message");
			buttonSend.Clicked += new EventHandler (OnButtonSendClicked);
			
			vbox1.PackStart(buttonSend);
			((Box.BoxChild)(vbox1 [buttonSend])).Expand = false;
			((Box.BoxChild)(vbox1 [buttonSend])).Fill = false;

			ScrolledWindow scrolledwindow1 = new ScrolledWindow ();
			vbox1.PackStart (scrolledwindow1);
			textview1 = new TextView ();
			textview1.WrapMode = WrapMode.Word;
			scrolledwindow1.Add (textview1);
			
			window.ShowAll ();
			window.DeleteEvent += new DeleteEventHandler(ExitApplicationEvent);
			
			Application.Run ();
		}


		private static void LogMsg(string msg)
		{
			// Text is inserted at the buffer's cursor rather than explicitly at the end.
			textview1.Buffer.InsertAtCursor(String.Format("{0}: {1}{2}", DateTime.Now.ToString(), msg, Environment.NewLine));
		}

		private static void OnButtonListenClicked (object obj, EventArgs args)
		{
			LogMsg("Start Listening");
			dbmon.InitializeBus();

		}
		

		private static void OnButtonSendClicked (object sender, EventArgs e)
		{
			LogMsg ("Send Message");
			dbmon.SendTest ();
		  
		}		 
		
		
		private static void ExitApplicationEvent(object obj, DeleteEventArgs args)
		{
			// Stops Application.Run, so Main returns and the program exits.
			Application.Quit();
		 }
	  
	}
}
