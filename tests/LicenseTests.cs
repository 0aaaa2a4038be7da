/*
 * Drives the Load License Key dialog from the main form in three cases: a missing key file, a key
 * file whose license is refused, and online activation with no server reachable. Each case is
 * checked by the message box the dialog shows. Where it matters, the test also checks the settings
 * and that the form stays in trial mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrabeDor.BulkImageResizer;
using BrabeDor.Utilities;
using ComponentFactory.Krypton.Ribbon;
using Disk_Scrubber;
using Xunit;

namespace DiskScrubber.Tests
{
    public class LicenseTests : IDisposable
    {
        private readonly Disk_Scrubber.DiskScrubber _form;

        public LicenseTests()
        {
            App.Start();
            _form = App.OpenMain();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        /// <summary>Opens Help > Load License Key, acts in it, and gives the message it answered with.</summary>
        private string InLoadLicense(Action<LoadLicense> act)
        {
            // This is set only when the dialog opens; if it never does, message stays null and the
            // call on the last line throws.
            Func<string> message = null;
            App.OnDialog<LoadLicense>(dialog =>
            {
                // It is taken before act runs, so the message box raised by the click inside act
                // is the one captured.
                message = App.NextMessage();
                act(dialog);
                dialog.Close();
            });
            App.Click(_form, "btnLoadKey");
            return message();
        }

        [Fact]
        public void LoadKeyFileSaysWhenTheFileIsMissing()
        {
            var said = InLoadLicense(dialog =>
            {
                App.Field<Control>(dialog, "txtLocation").Text = Path.Combine(App.Root, "none.lic");
                App.Click(dialog, "btnLoadFile");
            });
            Assert.Equal("The file does not exist!", said);
        }

        [Fact]
        public void ARefusedKeyFileLeavesTheTrial()
        {
            var file = Path.Combine(App.Root, "refused.lic");
            // The file holds a License with ID K-2, serialized and encrypted with the program's
            // key and vector, with + written as a space and = as ^.
            File.WriteAllText(file, Security.Encrypt(Serialization.SerializeObject(new License { ID = "K-2" }), Utilities.Key, Utilities.Iv)
                .Replace("+", " ").Replace("=", "^"));

            var said = InLoadLicense(dialog =>
            {
                App.Field<Control>(dialog, "txtLocation").Text = file;
                App.Click(dialog, "btnLoadFile");
            });

            Assert.Equal("License key is not valid!", said);
            Assert.False(Program.Settings.ValidKey);
            Assert.EndsWith(" - Trial Version", _form.Text);
            Assert.True(App.Field<KryptonRibbonGroupButton>(_form, "btnLoadKey").Visible);
        }

        [Fact]
        public void ActivateOnlineAsksTheServerAndCanNotConnect()
        {
            var said = InLoadLicense(dialog =>
            {
                App.Field<Control>(dialog, "txtFileLocation").Text = "KEY-1234";
                App.Click(dialog, "btnLoad");
            });

            Assert.StartsWith("Can not connect to server!", said);
            // Each request sent is also written under App.ServerDir. The latest CheckKey request
            // must decrypt, with the same key and vector, to the key that was typed.
            var request = Directory.GetFiles(App.ServerDir, "*CheckKey*").Select(File.ReadAllText).Last();
            Assert.Equal("KEY-1234", Security.Decrypt(request, Utilities.Key, Utilities.Iv));
            Assert.False(Program.Settings.ValidKey);
        }
    }
}
