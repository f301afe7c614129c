using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
namespace TORNEVAN
{
	/// <summary>
	/// This class is used to Show the SplashScreen 
	/// </summary>
	public class SplashScreen : System.Windows.Forms.Form
	{
		
		// Timer interval.
		private const int TIMER_INTERVAL = 50; 
		private static SplashScreen _frmSplash = null;
		private static Thread _oThread = null; 
		private System.Windows.Forms.Timer tmrSplash;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Controls the splash screen opacity.
		/// </summary>
		private double _dblOpacityIncrement = .05; 
		private double _dblOpacityDecrement = .08; 

        public SplashScreen()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            
            // The form starts invisible. At 0.05 per 50 ms tick it takes about 20 ticks, roughly
            // one second, to become fully opaque.
            this.Opacity = 0;
            // Change interval.
            tmrSplash.Interval = TIMER_INTERVAL;
            tmrSplash.Start();
            // The window is sized to the background image, replacing the size set by the designer.
            this.ClientSize = this.BackgroundImage.Size;
		}
		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashScreen));
			this.tmrSplash = new System.Windows.Forms.Timer(this.components);
			this.tmrSplash.Tick += new System.EventHandler(this.tmrSplash_Tick);
			
			// 
			// SplashScreen
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.LightGray;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SplashScreen";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.DoubleClick += new System.EventHandler(this.SplashScreen_DoubleClick);
		}

		#endregion

		#region "Methods"
		/// <summary>
		/// Show the Splash Screen (Loading...)
		/// </summary>
		public static void ShowSplashScreen()
		{
			// Make sure it is only launched once.
			if( _frmSplash != null )
				return;
			// The form runs on its own STA thread with its own message loop, so it keeps fading
			// while the caller's thread is busy. As a background thread, it does not keep the
			// process alive.
			_oThread = new Thread( new ThreadStart( SplashScreen.ShowForm ) );
			_oThread.IsBackground = true;
			_oThread.ApartmentState = ApartmentState.STA;
			_oThread.Start();
			// The form is made on that thread; once it is there, a second call and CloseForm find it.
			while( _frmSplash == null && _oThread.IsAlive )
				Thread.Sleep( 10 );
		}

		/// <summary>
		/// To get the current SplashScreen form.
		/// </summary>
		/// <value>SplashScreen</value>
		/// <returns>SplashScreen</returns>
		public static SplashScreen SplashForm
		{
			get{return _frmSplash;}
		}

		/// <summary>
		/// Shows the current SplashScreen form.
		/// </summary>
		private static void ShowForm()
		{
			_frmSplash = new SplashScreen();
			// This blocks until the form closes.
			Application.Run( _frmSplash );
		}
		/// <summary>
		/// To close the current splash screen form.
		/// </summary>
		public static void CloseForm()
		{
			// This does not close the form. It makes the step negative, so the timer fades the
			// form out at 0.08 per tick, about 13 ticks, and then closes it.
			if( _frmSplash != null && _frmSplash.IsDisposed == false )
				_frmSplash._dblOpacityIncrement = - _frmSplash._dblOpacityDecrement;

			// We make sure we know these variables are no longer valid.
			_oThread = null;
			// The static fields are cleared at once, so ShowSplashScreen can start a new form
			// while the old one is still fading.
			_frmSplash = null;
		}

		/// <summary>
		/// handles the tick event of the timer tmrSplash.
		/// </summary>
		private void tmrSplash_Tick(object sender, System.EventArgs e)
		{
			// Reaching at the top.
			if( _dblOpacityIncrement > 0 )
			{
				// Fading in stops once the form reaches full opacity.
				if( this.Opacity < 1 )
					this.Opacity += _dblOpacityIncrement;
			}
			else
			{
				// The form fades until fully transparent, then closes, which ends Application.Run
				// and the thread.
				if( this.Opacity > 0 )
					this.Opacity += _dblOpacityIncrement;
				else
					this.Close();
			}
		}
		/// <summary>
		/// Closes the current SplashScreen on Doubleclick
		/// </summary>
		private void SplashScreen_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click starts the same fade-out as CloseForm.
			SplashScreen.CloseForm();
		}
		#endregion
	}
}
