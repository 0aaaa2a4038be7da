/*
 * Lets the user activate a license either online, by sending the typed key to a server, or
 * offline, by loading a key file. Both paths end in a License object checked with
 * Security.ValidKey. A valid one is stored in Program.Settings, written encrypted to License.lic
 * under Program.ApplicationLocation, and the form closes. An invalid one only shows an error and
 * leaves the form open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Disk_Scrubber.Properties;
using BrabeDor.BulkImageResizer;
using BrabeDor.Utilities;

namespace Disk_Scrubber
{
    internal partial class LoadLicense : KryptonForm
    {
        public LoadLicense()
        {
            InitializeComponent();
        }
        private void btnLoad_Click(object sender, EventArgs e)
        {
            {
                // The typed key is encrypted with the shared key and IV and sent as a CheckKey
                // request, and the reply is decrypted with the same pair; exceptions from this
                // call or from deserializing are not caught in this method.
                string license = Security.Decrypt(Communication.SendToServerWithResponse("CheckKey", Security.Encrypt(txtFileLocation.Text,Utilities.Key, Utilities.Iv), "DiskScrubber"), 
                    Utilities.Key, Utilities.Iv);
                var _l = (License)Serialization.DeserializeObject(license, typeof(License));
                try
                {
                    //check connection
                    var ping = new Ping();
                    // The ping runs after the server reply is already decoded; a non-success
                    // status or any exception shows the same message and returns before the
                    // license is checked or stored.
                    var pingreply = ping.Send("www.vendor.example");
                    if (pingreply.Status != IPStatus.Success)
                    {
                        new Message("Error",
                                "Can not connect to server! Make sure you are connected to the internet and that no firewalls are blocking the program to activate your license key!")
                                .ShowDialog();
                        return;
                    }
                }
                catch (Exception)
                {
                    new Message("Error", 
                        "Can not connect to server! Make sure you are connected to the internet and that no firewalls are blocking the program to activate your license key!")
                        .ShowDialog();
                    return;
                }
                if (Security.ValidKey(_l))
                {
                    Program.Settings.License = _l;
                    Program.Settings.ValidKey = true;
                    new Message("Success", "Thank you for purchasing a copy!").ShowDialog();
                    // Settings are updated before the save, so if writing the file fails the
                    // license stays active for this run and only the error message is shown.
                    try
                    {
                        if (!Directory.Exists(Program.ApplicationLocation))
                            Directory.CreateDirectory(Program.ApplicationLocation);
                        // ApplicationLocation ends with a separator, so appending the name puts
                        // the file inside that folder; FileMode.Create overwrites any earlier
                        // license file.
                        var outStream = new FileStream(Program.ApplicationLocation+"License.lic", FileMode.Create);
                        var sw = new StreamWriter(outStream);
                        sw.WriteLine(Security.Encrypt(Serialization.SerializeObject(_l), Utilities.Key, Utilities.Iv));
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                        outStream.Dispose();
                    }
                    catch
                    {
                        new Message("Error", 
                            "Unable to save license to disk! You may need to reload the license the next time you run the program.")
                            .ShowDialog();
                    }
                    Close();
                }
                else
                {
                    new Message("Error", "License key is not valid!").ShowDialog();
                }

            }
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor.example/products.aspx?Product=DiskScrubber&Tab=Purchase");
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Only .lic files are offered; the chosen path is copied to the text box and loaded
            // only when Load Key File is clicked.
            var ofd = new OpenFileDialog { Filter = "License (*.lic) |*.lic" };
            if(ofd.ShowDialog() == DialogResult.OK)
                txtLocation.Text = ofd.FileName;
        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            if (!File.Exists(txtLocation.Text))
            {
                new Message("Error", "The file does not exist!").ShowDialog();
                return;
            }
            var inStream = new FileStream(txtLocation.Text, FileMode.Open);
            var sr = new StreamReader(inStream);
            // The whole file is read as one string, and spaces become '+' and '^' becomes '='
            // before decrypting, so a file whose text had those characters swapped still decrypts.
            var license = Security.Decrypt(sr.ReadToEnd().Replace(" ", "+").Replace("^", "="), Utilities.Key, Utilities.Iv);
            sr.Close();
            inStream.Close();
            var _l = (License)Serialization.DeserializeObject(license, typeof(License));
            if (Security.ValidKey(_l))
            {
                Program.Settings.License = _l;
                Program.Settings.ValidKey = true;
                new Message("Success", "Thank you for purchasing a copy!").ShowDialog();
                // Unlike the online path, this save has no try/catch, so a write failure raises
                // out of the click handler after the settings have already been set.
                if (!Directory.Exists(Program.ApplicationLocation))
                    Directory.CreateDirectory(Program.ApplicationLocation);
                var outStream = new FileStream(Program.ApplicationLocation+"License.lic", FileMode.Create);
                var sw = new StreamWriter(outStream);
                sw.WriteLine(Security.Encrypt(Serialization.SerializeObject(_l), Utilities.Key, Utilities.Iv));
                sw.Flush();
                sw.Close();
                sw.Dispose();
                inStream.Dispose();
                Close();
            }
            else
            {
                new Message("Error", "License key is not valid!").ShowDialog();
            }
        }
    }
}
