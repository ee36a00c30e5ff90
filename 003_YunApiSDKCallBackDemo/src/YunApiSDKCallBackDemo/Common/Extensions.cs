/*
 * Static helpers that hash UTF-8 text: SHA-256 returned as Base64, and MD5 returned as lowercase
 * hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace YunApiSDKCallBackDemo.Common
{
    public static class Extensions
    {

        public static string SHA256Encrypt(string data)
        {
            SHA256 sha256 = SHA256.Create();
            byte[] dataBytes = Encoding.UTF8.GetBytes(data);

            byte[] bytes = sha256.ComputeHash(dataBytes);
            // The 32-byte digest always encodes to a 44-character string ending in "=".
            return Convert.ToBase64String(bytes);
        }

        public static string EIPEncryptMd5(string msg)
        {
            MD5 md5 = MD5.Create();
            byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(msg));
            string str = "";
            foreach (var item in bytes)
            {
                // "x2" gives two lowercase hex digits per byte, such as 10 → "0a", so the 16-byte
                // MD5 yields 32 characters.
                str += item.ToString("x2");
            }

            return str;
        }
    }
}
