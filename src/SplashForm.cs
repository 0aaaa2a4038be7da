/*
 * Shows a borderless splash window on its own UI thread. It draws the version onto a 32-bit alpha
 * bitmap and hands that bitmap to UpdateLayeredWindow for per-pixel transparency. ShowSplashScreen
 * starts a thread that builds the form and runs a message loop for it. A 3000 ms timer sets
 * _ready, and CloseForm marshals onto the splash thread and waits for _ready before closing, so
 * the splash stays up at least that long. The static _splashForm is shared across threads, so
 * CloseForm needs ShowSplashScreen to have created the form first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Disk_Scrubber.Properties;

namespace Disk_Scrubber
{
    /// <summary>
    /// Displays a splash screen on a secondary thread
    /// </summary>
    internal class SplashForm : Form
    {
        /// <summary>
        /// Show must come before SelectBitmap. It creates the window handle and centres the form,
        /// and UpdateLayeredWindow uses that handle plus Left and Top as the destination.
        /// </summary>
        public SplashForm(Bitmap bitmap)
        {
            InitializeComponent();

            // set the form to be part of the top most windows
            // that appear at the top of the Z-order
            TopMost = true;
            // don't appear in the Windows Taskbar
            ShowInTaskbar = false;
            // set the size of the form to that of the bitmap
            Size = bitmap.Size;
            // set the startup location in the center of the screen
            StartPosition = FormStartPosition.CenterScreen;

            // first make ourselves visible
            this.Show();

            // then feed the bitmap to win32 so that alpha combining 
            // can be done automatically
            SelectBitmap(bitmap);
        }
        // create our own form instance
        private static SplashForm _splashForm = null;

        /// <summary>
        /// Displays the splash form on its own thread
        /// </summary>
        public static void ShowSplashScreen()
        {
            // make sure it's only launched once (or wait til its ready)
            if (_splashForm != null)
                return;

            // create and start the thread
            Thread thread = new Thread(ShowForm);
            // A thread created this way is a foreground thread by default, so it keeps the process
            // alive until its message loop and the wait after it finish.
            thread.Start();
            // Under Mono, libgdiplus draws text on one thread at a time: the caller builds the main
            // window only once the splash has drawn its version text. The form is stored after its
            // constructor has drawn it, so waiting for the form also lets CloseForm find it.
            while (_splashForm == null)
            {
                Thread.Sleep(50);
            }
        }
        /// <summary>
        /// Set in SelectBitmap's finally block once rendering has been attempted. ShowForm polls it
        /// after its message loop returns.
        /// </summary>
        private static bool _hasBeenShown = false;
        /// <summary>
        /// Displays the splash on its own message pump
        /// </summary>
        private static void ShowForm()
        {
            // Building the form on this thread makes the splash thread own the window, so other
            // threads must reach it through Invoke, as CloseForm does.
            _splashForm = new SplashForm(Resources.Splash);
            _splashForm.timer1.Start();

            // just run - no need to do anything else here
            Application.Run(_splashForm);
            // Application.Run returns only when the form closes. This loop then waits, checking
            // every 400 ms, until _hasBeenShown is true.
            while (!_hasBeenShown)
            {
                Thread.Sleep(400);
            }
        }

        /// <summary>
        /// Close the instance
        /// </summary>
        public static void CloseForm()
        {
            // Invoke runs CloseFormInternal on the splash thread and blocks the caller until it
            // returns, including the wait for _ready.
            _splashForm.Invoke(new Utilities.MethodCallback(CloseFormInternal));
        }
        private static void CloseFormInternal()
        {
            // DoEvents keeps the splash thread's message queue pumping during the wait, so
            // timer1's Tick can still fire and set _ready. Without it the loop would block the
            // very message that ends it.
            while (!_splashForm._ready)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }

            _splashForm.Close();
        }

        /// <summary>
        /// Render our information and balahnce onto the per-pixel alpha
        /// bitmap
        /// </summary>
        /// <param name="bitmap">handle to the device context</param>
        public void SelectBitmap(Bitmap bitmap)
        {
            // make sure the bitmap is 32-bit
            if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
                throw new ApplicationException("The bitmap must be 32bpp with alpha-channel.");

            // Using it's device context, create a new GDI+ graphics context
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                string versionText = "Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                // Opaque white text is placed at (330, 185) in bitmap pixels, since the form is
                // sized to the bitmap.
                using (FontFamily family = new FontFamily("Microsoft Sans Serif"))
                using (Font font = new Font(family, 9, FontStyle.Bold | FontStyle.Italic))
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 255, 255, 255)))
                    g.DrawString(versionText, font, brush, 330, 185);

                // Get the current screen device context
                IntPtr screenDc = APIHelp.GetDC(IntPtr.Zero);
                // Create a device context we can copy to
                IntPtr memDc = APIHelp.CreateCompatibleDC(screenDc);

                // IntPtr HBitmap to hold the temporary bitmap we create from our image (which is only loaded _after_ we call SelectObject
                IntPtr hBitmap = IntPtr.Zero;
                // Both handles start at zero so the finally block can tell whether GetHbitmap
                // succeeded before restoring the old bitmap and deleting the new one.
                IntPtr hOldBitmap = IntPtr.Zero;

                // use a try/finally to make sure we clean up
                try
                {
                    // Get a GDI object handle for our Bitmap image
                    hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                    // Select our image into the memory DC, and save a handle to the old bitmap
                    hOldBitmap = APIHelp.SelectObject(memDc, hBitmap);

                    #region Fill in Struct Information
                    // Decide on the size of our image
                    APIHelp.Size size = new APIHelp.Size(bitmap.Width, bitmap.Height);
                    // Decide where the source pixels are located in the DC
                    APIHelp.Point pointSource = new APIHelp.Point(0, 0);
                    // Decide where the resulting image will get drawn in the DC
                    APIHelp.Point pointDest;
                    // Backup trick to make sure we're centered even if the owner didn't cal CenterToScreen
                    pointDest = new APIHelp.Point(this.Left, this.Top); 

                    // Setup our blend definition
                    APIHelp.BLENDFUNCTION blend = new APIHelp.BLENDFUNCTION();
                    // Useful for animating the display, we don't use it
                    blend.BlendOp = 0; 
                    // Has to be 0
                    blend.BlendFlags = 0;
                    // we're using per-pixel alpha - so set to 255 (0 to 255) 
                    blend.SourceConstantAlpha = 255;
                    // Tells win32 to look at the *source* image and look at its alpha channel (which we loaded in our gfx program)
                    blend.AlphaFormat = 1;
                    #endregion
                    // Now setup our application and call it
                    APIHelp.UpdateLayeredWindow(this.Handle, screenDc, ref pointDest, ref size, 
                        memDc, ref pointSource, 0, ref blend, 2);
                    
                }
                finally
                {
                    // Release the DC we got at the beginning of this routines
                    APIHelp.ReleaseDC(IntPtr.Zero, screenDc);
                    // Cleanup bitmap resources
                    if (hBitmap != IntPtr.Zero)
                    {
                        // Select the oldBmp handle to rid us of our image handle
                        APIHelp.SelectObject(memDc, hOldBitmap);
                        // Delete the GDI handle of our image to reclaim resources
                        APIHelp.DeleteObject(hBitmap);
                    }
                    // Delete the GDI handle we created to rid us of the GDI handles
                    APIHelp.DeleteDC(memDc);

                    // we're in the new bitmap no matter what has happpened
                    // release it for display
                    _hasBeenShown = true;
                }
            }
        }
        // Make the form a layered window so the per-pixel alpha bitmap can be shown
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The bit is ORed into the base extended styles, so the other styles Windows Forms
                // sets are kept. Without it UpdateLayeredWindow has no layered window to draw on.
                cp.ExStyle |= 0x00080000;
                return cp;
            }
        }

        private IContainer components;
        private Timer timer1;
        /// <summary>
        /// Becomes true on the first timer tick, 3000 ms after the timer starts. CloseFormInternal
        /// will not close the form until then.
        /// </summary>
        private bool _ready;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is enabled here as soon as it is created, so the later Start calls leave it
        /// running. The ClientSize set here is replaced by the bitmap's size in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashForm));
            timer1 = new Timer(components);
            SuspendLayout();
            // 
            // timer1
            // 
            timer1.Enabled = true;
            timer1.Interval = 3000;
            timer1.Tick += timer1_Tick_1;
            // 
            // SplashForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(434, 284);
            DoubleBuffered = true;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "SplashForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BrabeDor Disk Scrubber";
            TopMost = true;
            Load += Splash_Load;
            ResumeLayout(false);
        }

        /// <summary>
        /// The timer keeps ticking every 3000 ms, but only the first tick changes anything.
        /// </summary>
        private void timer1_Tick_1(object sender, EventArgs e)
        {
            _ready = true;
        }

        private void Splash_Load(object sender, EventArgs e)
        {
            timer1.Start();
        }
    }
}
