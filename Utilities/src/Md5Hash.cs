using System;
using System.IO;
using System.Security.Cryptography;

namespace Utilities
{
    /// <summary>
    /// Returns a file's MD5 digest as 32 uppercase hex characters.
    /// </summary>
    public static class Md5Hash
    {
        public static String GetMD5HashString(String file)
        {
            using (var stream = new StreamReader(file))
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                // The hash is taken over the raw bytes of BaseStream, not decoded text.
                // BitConverter output such as "AB-CD-..." has its dashes stripped next.
                string strMd5 = BitConverter.ToString(md5.ComputeHash(stream.BaseStream));
                strMd5 = strMd5.Replace("-", "");

                return strMd5;
            }
        }
    }
}
