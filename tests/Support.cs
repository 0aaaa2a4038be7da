using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Disk_Scrubber;
using Disk_Scrubber.DriveSpace;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiskScrubber.Tests
{
    /// <summary>
    /// Sets the program up as Program.Main does, in a data folder of its own, and drives its forms.
    /// </summary>
    internal static class App
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "ds-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string ServerDir = Path.Combine(Root, "server");

        /// <summary>The splash form, which ShowSplashScreen creates only while it is null.</summary>
        public static readonly FieldInfo Splash = typeof(SplashForm).GetField("_splashForm", BindingFlags.NonPublic | BindingFlags.Static);

        static App()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("BRABEDOR_SERVER_DIR", ServerDir);
            Environment.SetEnvironmentVariable("BRABEDOR_UPDATE_URL", "http://localhost:1/");
            Environment.SetEnvironmentVariable("CIPHER_STANDIN_BYTES", (6 * 1024 * 1024).ToString());
        }

        /// <summary>A fresh data folder with Settings and Statistic loaded from it, as Main loads them.</summary>
        public static string Start()
        {
            var appdata = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Program.ApplicationLocation = Path.Combine(appdata, "BrabeDor\\DiskScrubber\\");
            Program.Settings = UserSettings.Load();
            Program.Statistic = Statistics.Load();
            return Path.Combine(appdata, "BrabeDor", "DiskScrubber");
        }

        /// <summary>Shows the splash and the main window as Main does, answering the trial notice.</summary>
        public static Disk_Scrubber.DiskScrubber OpenMain()
        {
            Splash.SetValue(null, null);
            SplashForm.ShowSplashScreen();
            var form = new Disk_Scrubber.DiskScrubber();
            if (!Program.Settings.ValidKey)
                OnDialog<DemoNotice>(notice => Click(notice, "kryptonButton3"));
            form.Show();
            Until(() => Field<System.Windows.Forms.Timer>(form, "redrawTimer").Enabled, "the end of Load");
            return form;
        }

        /// <summary>The drive "/" with a row of its own in a fresh data folder, as LoadDrives makes it.</summary>
        public static Drive NewDrive()
        {
            Start();
            var row = new Drives1().Tables[0].Rows.Add(null, "/", "", "", "", "", "", "Ready to scrub");
            return new Drive(new DriveInfo("/"), row);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Raises a control's or menu item's Click handler as a click does.</summary>
        public static void Click(object form, string field)
        {
            var sender = form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // a control's OnClick, as its click raises it (PerformClick ignores a control that is not
            // yet selectable); a menu item's or ribbon button's PerformClick
            var control = sender as Control;
            if (control != null)
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            else
                sender.GetType().GetMethod("PerformClick", Type.EmptyTypes).Invoke(sender, null);
        }

        /// <summary>Pumps this thread's messages until the condition holds; fails after two minutes.</summary>
        public static void Until(Func<bool> condition, string what)
        {
            var end = DateTime.UtcNow.AddMinutes(2);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>When a form of type T opens (a modal dialog), acts on it once, on its own thread.</summary>
        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            new Thread(() =>
            {
                for (var tries = 0; tries < 1200; tries++)
                {
                    Thread.Sleep(100);
                    T dialog;
                    try
                    {
                        dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.IsHandleCreated);
                    }
                    catch (InvalidOperationException)
                    {
                        continue; // the open forms changed while they were read
                    }
                    if (dialog != null)
                    {
                        dialog.BeginInvoke(act, dialog);
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Closes the next Message box and gives its text.</summary>
        public static Func<string> NextMessage()
        {
            string text = null;
            OnDialog<Disk_Scrubber.Message>(m =>
            {
                text = Field<Control>(m, "txtMessage").Text;
                m.Close();
            });
            return () => text;
        }
    }
}
