/*
 * Starts the application with visual styles enabled and runs the logging settings form as its main
 * window.
 */
using System;
using System.Windows.Forms;

namespace LoggingSetup
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}
	}
}
