/*
 * Holds a shared callback delegate type and the key and IV that Statistics uses to encrypt
 * Stats.dat.
 */
namespace Disk_Scrubber
{
    public class Utilities
    {
        public delegate void MethodCallback();

        #region Protections

        public static readonly byte[] Iv = new byte[32];
        public static string Key = "REPLACE_WITH_KEY";

        #endregion Protections
    }
}
