/*
 * Stand-in for the maker's BrabeDor.Utilities library, which no registry serves. Written from its
 * callers in Program, UserSettings, Statistics and LoadLicense: XML serialization, symmetric
 * encryption as Base64 text, text files, and the maker's server, which is kept as a folder of
 * request files. The licence check refuses every licence; no key can be made for it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using BrabeDor.BulkImageResizer;

namespace BrabeDor.Utilities
{
    public static class Serialization
    {
        public static string SerializeObject(object value)
        {
            var writer = new StringWriter();
            new XmlSerializer(value.GetType()).Serialize(writer, value);
            return writer.ToString();
        }

        /// <summary>Gives null for null, empty or unreadable text.</summary>
        public static object DeserializeObject(string xml, Type type)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            try
            {
                return new XmlSerializer(type).Deserialize(new StringReader(xml));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }

    public static class Security
    {
        public static string Encrypt(string text, string key, byte[] iv)
        {
            using (var cipher = CreateCipher(key, iv))
            using (var encryptor = cipher.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>Gives null for null, empty or undecryptable text.</summary>
        public static string Decrypt(string text, string key, byte[] iv)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            try
            {
                var encrypted = Convert.FromBase64String(text.Trim());
                using (var cipher = CreateCipher(key, iv))
                using (var decryptor = cipher.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length));
            }
            catch (FormatException)
            {
                return null;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        /// <summary>The maker's licence check can't be had here: it accepts no licence.</summary>
        public static bool ValidKey(License license)
        {
            return false;
        }

        // Rijndael with a block as long as the IV (the program's IV is 32 bytes) and a 256-bit
        // key hashed from the key text.
        private static RijndaelManaged CreateCipher(string key, byte[] iv)
        {
            using (var sha = SHA256.Create())
                return new RijndaelManaged
                {
                    BlockSize = iv.Length * 8,
                    Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key)),
                    IV = iv,
                    Padding = PaddingMode.PKCS7
                };
        }
    }

    public static class FileUtilities
    {
        /// <summary>Gives the file's text, or null when there is none.</summary>
        public static string LoadFile(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public static void SaveFile(string path, string text)
        {
            var folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.WriteAllText(path, text);
        }
    }

    /// <summary>
    /// Stands in for the maker's server: each request is kept as a file in the folder that
    /// BRABEDOR_SERVER_DIR names (by default BrabeDor/Server/ beside the program's data), and
    /// the licence server refuses every key.
    /// </summary>
    public static class Communication
    {
        public static void SendToServer(string action, string data, string product)
        {
            var folder = Environment.GetEnvironmentVariable("BRABEDOR_SERVER_DIR");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrabeDor", "Server");
            Directory.CreateDirectory(folder);
            var name = string.Format("{0:yyyyMMddHHmmssfff}-{1}-{2}-{3}.txt", DateTime.Now, product, action, Guid.NewGuid().ToString("N"));
            File.WriteAllText(Path.Combine(folder, name), data);
        }

        public static string SendToServerWithResponse(string action, string data, string product)
        {
            SendToServer(action, data, product);
            return "Refused";
        }
    }
}
