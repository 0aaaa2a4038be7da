/*
 * Holds the user's preferences and licence state, and stores them as encrypted serialized files in
 * the application folder. Load decrypts and deserializes the options file and falls back to a
 * fresh default instance if that yields null. It then reads License.lic the same way into the
 * License field and records in ValidKey whether Security.ValidKey accepts it. Save serializes the
 * whole object, encrypts it with the same key and IV, and writes it back to Options.dat.
 */
using System.Xml.Serialization;
using BrabeDor.BulkImageResizer;
using BrabeDor.Utilities;

namespace Disk_Scrubber
{
    public class UserSettings
    {
        private string _Theme;
        private bool _ValidKey;
        private BrabeDor.BulkImageResizer.License _License;
        private int _TotalImagesConverted;
        /// <summary>
        /// These initial values are what the user gets when Load falls back to a new instance
        /// because no options could be deserialized.
        /// </summary>
        private bool _AutoUpdate = true;
        private bool _SendStats = true;
        private bool _AskForFeedback = true;
        private int _SearchDepth = 5;
        private bool _SearchSubFolders = true;

        #region Properties

        public string Theme
        {
            get { return _Theme; }
            set { _Theme = value; }
        }

        public bool AutoUpdate
        {
            get { return _AutoUpdate; }
            set { _AutoUpdate = value; }
        }

        public bool SendStats
        {
            get { return _SendStats; }
            set { _SendStats = value; }
        }

        public bool AskForFeedback
        {
            get { return _AskForFeedback; }
            set { _AskForFeedback = value; }
        }

        public BrabeDor.BulkImageResizer.License License
        {
            get { return _License; }
            set { _License = value; }
        }

        public bool ValidKey
        {
            get { return _ValidKey; }
            set { _ValidKey = value; }
        }

        public int SearchDepth
        {
            get { return _SearchDepth; }
            set { _SearchDepth = value; }
        }

        public bool SearchSubFolders
        {
            get { return _SearchSubFolders; }
            set { _SearchSubFolders = value; }
        }

        public int TotalImagesConverted
        {
            get { return _TotalImagesConverted; }
            set { _TotalImagesConverted = value; }
        }

        #endregion

        public static UserSettings Load()
        {
            // load options
            UserSettings settings= (UserSettings)Serialization.DeserializeObject(
                Security.Decrypt(
                    FileUtilities.LoadFile(Program.ApplicationLocation + @"Options.dat"), Utilities.Key, Utilities.Iv), typeof(UserSettings));

            // Any null from the deserializer is replaced by a default instance, so the licence
            // steps below never work on a null settings object.
            if (settings == null)
                // if not found, create default settings
                settings = new UserSettings();

            //load license
            string decryptedData = Security.Decrypt(
                FileUtilities.LoadFile(Program.ApplicationLocation + @"License.lic"), Utilities.Key, Utilities.Iv);

            // This runs after the fallback, so the licence is read even when the options were not.
            // It always replaces any licence value that came from the options file.
            settings._License = (BrabeDor.BulkImageResizer.License)Serialization.DeserializeObject(decryptedData, typeof(BrabeDor.BulkImageResizer.License));

            // check license status
            settings.ValidKey = Security.ValidKey(settings.License);

            return settings;

        }

        /// <summary>
        /// Only Options.dat is written here. License.lic is left untouched, so the licence on disk
        /// changes only through whatever writes that file.
        /// </summary>
        public void Save()
        {
            FileUtilities.SaveFile(Program.ApplicationLocation + @"Options.dat",
                Security.Encrypt(Serialization.SerializeObject(this), Utilities.Key, Utilities.Iv));
        }
    }
}
