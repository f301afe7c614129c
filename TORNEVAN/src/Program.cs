using System;
using System.Threading;
using System.Windows.Forms;
using Framework.Controls;

namespace TORNEVAN
{
	/// <summary>
	/// Starts the program: the splash screen, then the main window, with the project folder given
	/// as the first argument already open.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			SplashScreen.ShowSplashScreen();
			// The main window is made once the splash screen, on its own thread, has faded in
			// (about a second) or been closed by a double click; CloseForm then fades it out.
			SplashScreen splash = SplashScreen.SplashForm;
			while (SplashScreen.SplashForm == splash && splash.Opacity < 1)
				Thread.Sleep(10);

			Frame mainWindow = CreateMainWindow(args);
			mainWindow.Shown += new EventHandler(MainWindow_Shown);
			Application.Run(mainWindow);
		}

		/// <summary>
		/// Creates the main window and opens the project folder given as the first argument.
		/// </summary>
		internal static Frame CreateMainWindow(string[] args)
		{
			Frame mainWindow = new Frame();
			if (args.Length > 0)
				mainWindow.OpenProject(args[0]);
			return mainWindow;
		}

		private static void MainWindow_Shown(object sender, EventArgs e)
		{
			SplashScreen.CloseForm();
		}
	}
}
