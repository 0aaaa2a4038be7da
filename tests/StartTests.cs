/*
 * Runs the program's startup and its saving and loading of data, each test in a data folder of its
 * own chosen through XDG_DATA_HOME. Main is run by reflection while background watchers answer the
 * trial notice and close the main window, so that Main returns. Options.dat, Stats.dat and
 * License.lic are read back by decrypting with the shared Key and Iv and then deserializing. Tests
 * run one at a time, because they share the static Program.Settings, Program.Statistic and splash
 * field.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BrabeDor.BulkImageResizer;
using BrabeDor.Utilities;
using Disk_Scrubber;
using Xunit;

namespace DiskScrubber.Tests
{
    public class StartTests
    {
        /// <summary>Runs Main with its data under the given folder; gives the data folder.</summary>
        private static string RunMain(string dataHome)
        {
            // The returned path puts BrabeDor/DiskScrubber under this same folder, so two calls
            // with one name reuse the same files.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(App.Root, dataHome));
            // The watcher is set before Main runs because Main blocks on its window. Clicking
            // kryptonButton3 on the notice arms a second watcher that closes the main window.
            App.OnDialog<DemoNotice>(notice =>
            {
                App.OnDialog<Disk_Scrubber.DiskScrubber>(main => main.Close());
                App.Click(notice, "kryptonButton3");
            });
            // ShowSplashScreen creates a splash only while this static field is null, so a splash
            // left from an earlier test would block a new one.
            App.Splash.SetValue(null, null);
            // Main is non-public and static, so it is invoked by reflection with no arguments.
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            return Path.Combine(App.Root, dataHome, "BrabeDor", "DiskScrubber");
        }

        private static T Decrypted<T>(string path) where T : class
        {
            // The file holds encrypted text: it is decrypted with the Key and Iv used for writing,
            // then deserialized as T.
            return (T)Serialization.DeserializeObject(Security.Decrypt(File.ReadAllText(path), Utilities.Key, Utilities.Iv), typeof(T));
        }

        [Fact]
        public void MainRunsTheWindowThenSavesTheOptionsAndSendsTheStatistics()
        {
            var data = RunMain("sent");

            Assert.True(Decrypted<UserSettings>(Path.Combine(data, "Options.dat")).SendStats);
            // The statistics copied to the server folder carry both Startup and Shutdown audits,
            // while the local Stats.dat is left with no audits.
            var sent = Directory.GetFiles(App.ServerDir, "*Statistics*").Select(Decrypted<Statistic>).Last();
            Assert.Contains(sent.Audits, a => a.EndsWith("|Startup"));
            Assert.Contains(sent.Audits, a => a.EndsWith("|Shutdown"));
            Assert.Empty(Decrypted<Statistic>(Path.Combine(data, "Stats.dat")).Audits);

            // Main registered the audit of unhandled exceptions
            var handlers = (UnhandledExceptionEventHandler)typeof(AppDomain)
                .GetField("UnhandledException", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            // Only the handlers declared on Program are read from AppDomain's private event
            // delegate and raised. The fake exception must show up as an Error audit in the live
            // statistics.
            foreach (var handler in handlers.GetInvocationList().Where(h => h.Method.DeclaringType == typeof(Program)))
                handler.DynamicInvoke(AppDomain.CurrentDomain, new UnhandledExceptionEventArgs(new InvalidOperationException("lost"), false));
            Assert.Contains(Program.Statistic.Audits, a => a.EndsWith("|Error:System.InvalidOperationException: lost"));
        }

        [Fact]
        public void WithoutSendStatsTheAuditsAccumulateInStatsDat()
        {
            App.Start();
            // Writing these values to Options.dat before Main loads them keeps the audits local,
            // so two runs give two Shutdown and two Startup audits.
            Program.Settings.SendStats = false;
            Program.Settings.AutoUpdate = false;
            var options = Path.Combine(App.Root, "kept", "BrabeDor", "DiskScrubber", "Options.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(options));
            File.WriteAllText(options, Security.Encrypt(Serialization.SerializeObject(Program.Settings), Utilities.Key, Utilities.Iv));

            RunMain("kept");
            RunMain("kept");

            Assert.Equal(2, Program.Statistic.Audits.Count(a => a.EndsWith("|Shutdown")));
            Assert.Equal(2, Statistics.Load().Audits.Count(a => a.EndsWith("|Startup")));
        }

        [Fact]
        public void OptionsSavedAreLoadedBackEncrypted()
        {
            var folder = App.Start();
            Program.Settings.SendStats = false;
            Program.Settings.SearchDepth = 9;
            Program.Settings.Theme = "Dark";
            Program.Settings.Save();

            // The property name is absent from the raw file because the serialized settings are
            // written encrypted.
            Assert.DoesNotContain("SearchDepth", File.ReadAllText(Path.Combine(folder, "Options.dat")));
            var loaded = UserSettings.Load();
            Assert.False(loaded.SendStats);
            Assert.Equal(9, loaded.SearchDepth);
            Assert.Equal("Dark", loaded.Theme);
        }

        [Fact]
        public void NoOptionsFileGivesTheDefaultsAndTheTrial()
        {
            // With no Options.dat in the fresh folder, Load gives the defaults checked below, with
            // no License and ValidKey false.
            App.Start();
            var settings = Program.Settings;
            Assert.True(settings.AutoUpdate);
            Assert.True(settings.SendStats);
            Assert.True(settings.AskForFeedback);
            Assert.True(settings.SearchSubFolders);
            Assert.Equal(5, settings.SearchDepth);
            Assert.Null(settings.License);
            Assert.False(settings.ValidKey);
        }

        [Fact]
        public void ALicenceFileIsReadButTheRefusedKeyLeavesTheTrial()
        {
            var folder = App.Start();
            Directory.CreateDirectory(folder);
            // The license is written encrypted with the same Key and Iv, so Load reads its ID, but
            // the key it carries is not accepted.
            File.WriteAllText(Path.Combine(folder, "License.lic"),
                Security.Encrypt(Serialization.SerializeObject(new License { ID = "K-1" }), Utilities.Key, Utilities.Iv));

            var settings = UserSettings.Load();
            Assert.Equal("K-1", settings.License.ID);
            Assert.False(settings.ValidKey);
        }

        [Fact]
        public void AuditsSurviveStatisticsSaveAndLoad()
        {
            App.Start();
            Program.Statistic.AddAudit("Startup");
            Program.Statistic.AddAudit("Shutdown");
            Statistics.Save(Program.Statistic);

            var loaded = Statistics.Load();
            // Each audit ends in "|name"; keeping the text after the last '|' checks that both
            // names and their order survive.
            Assert.Equal(new[] { "Startup", "Shutdown" }, loaded.Audits.Select(a => a.Substring(a.LastIndexOf('|') + 1)));
        }

        [Fact]
        public void TheSplashStaysUntilReadyAndClosesWhenAsked()
        {
            App.Splash.SetValue(null, null);
            SplashForm.ShowSplashScreen();
            // The form may not exist yet when ShowSplashScreen returns, so messages are pumped
            // until the field is set.
            App.Until(() => App.Splash.GetValue(null) != null, "the splash");
            var splash = (SplashForm)App.Splash.GetValue(null);

            SplashForm.CloseForm();

            // After CloseForm, both flags are true and the form is disposed later, hence the wait
            // below.
            Assert.True((bool)typeof(SplashForm).GetField("_ready", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(splash));
            Assert.True((bool)typeof(SplashForm).GetField("_hasBeenShown", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            App.Until(() => splash.IsDisposed, "the splash to close");
        }
    }
}
