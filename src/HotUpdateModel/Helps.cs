/*
 * Computes a file's MD5 hash as a hex string, which the update routine compares with the value
 * listed in the server's verification file.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace HotUpdateModel
{
    public static class Helps
    {
        public static string GetMD5Values(string filePath)
        {
            Debug.Assert(!string.IsNullOrEmpty(filePath));

            StringBuilder sb = new StringBuilder();
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] bytes = md5.ComputeHash(fs);
                md5.Dispose();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // "x2" gives two lowercase hex digits per byte, so the 16-byte hash yields 32
                    // characters.
                    sb.Append(bytes[i].ToString("x2"));
                }
            }
            return sb.ToString();
        }
    }
}
