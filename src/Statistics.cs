/*
 * Loads and saves the application's usage statistics as an encrypted, serialized object in
 * Stats.dat beside the program. Both directions use the key and IV held by Utilities.
 */
using BrabeDor.Utilities;

namespace Disk_Scrubber
{
    public class Statistics : BrabeDor.BulkImageResizer.Statistic
    {
        /// <summary>
        /// Reads the file, decrypts it and deserializes the result; a null result becomes a fresh,
        /// empty statistics object.
        /// </summary>
        public static BrabeDor.BulkImageResizer.Statistic Load()
        {
            var Stat = (BrabeDor.BulkImageResizer.Statistic)Serialization.DeserializeObject(Security.Decrypt(FileUtilities.LoadFile(Program.ApplicationLocation + "Stats.dat"), Utilities.Key, Utilities.Iv), typeof(BrabeDor.BulkImageResizer.Statistic));

            if (Stat == null)
                Stat = new BrabeDor.BulkImageResizer.Statistic();

            return Stat;
        }

        /// <summary>
        /// Serializes, encrypts and writes the file in the reverse order of Load, so both must use
        /// the same key and IV.
        /// </summary>
        public static void Save(BrabeDor.BulkImageResizer.Statistic StatToSave)
        {
            FileUtilities.SaveFile(Program.ApplicationLocation + "Stats.dat", Security.Encrypt(Serialization.SerializeObject(StatToSave), Utilities.Key, Utilities.Iv));
        }
    }
}
