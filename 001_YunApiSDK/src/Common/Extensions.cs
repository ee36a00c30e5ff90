/*
 * Hash, encoding and time helpers that return strings or numbers. YunApiClient signs its requests
 * with DateTimeToUnixTimestamp and SHA256Encrypt. The other two helpers turn text into a
 * 16-character lowercase MD5 slice or into uppercase hex of DES ciphertext.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace YunApiSDK.Common
{
    public class Extensions
    {
        public static long DateTimeToUnixTimestamp(DateTime time)
        {
            // Subtraction ignores DateTimeKind, so the input is converted to UTC first. The cast
            // truncates: 90.9 seconds after the epoch gives 90.
            DateTime dateTimeStart = new DateTime(1970, 1, 1);
            TimeSpan toNow = time.ToUniversalTime() - dateTimeStart;
            return (long)toNow.TotalSeconds;
        }


        public static string Md5(string msg)
        {
            StringBuilder sb = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                byte[] buffer = Encoding.UTF8.GetBytes(msg);
                byte[] md5Buffer = md5.ComputeHash(buffer);
                foreach (byte md5item in md5Buffer)
                {
                    sb.Append(md5item.ToString("x2"));
                }
            }

            string md5String = sb.ToString();

            // An MD5 hex string is always 32 characters, so this returns characters 8 to 23, the
            // middle 16 of the digest.
            if (md5String.Trim().Length > 16)
            {
                return md5String.ToLower().Trim().Substring(8, 16);
            }
            else
            {
                return md5String.ToLower().Trim();
            }
        }

        public static string EIPEncrypt(string pToEncrypt)
        {
            // Empty input is returned as is, without any cipher call.
            if (pToEncrypt.Length == 0) return pToEncrypt;
            string key = "CHANGEME";

            using DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);
            des.Key = Encoding.ASCII.GetBytes(key);
            des.IV = Encoding.ASCII.GetBytes(key);
            MemoryStream ms = new MemoryStream();
            using ICryptoTransform encryptor = des.CreateEncryptor();
            using CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // This writes the padded final block into ms; without it ToArray would lack the last
            // 8-byte block. With the default PKCS7 padding, 5 input bytes become 8 cipher bytes,
            // which is 16 hex characters.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            byte[] b = ms.ToArray();

            foreach (byte bb in b)
            {
                ret.AppendFormat("{0:X2}", bb);
            }

            return ret.ToString();
        }

        /// <summary>
        /// 生成数据的SHA256摘要。
        /// </summary>
        /// <param name="data">传入要生成摘要的数据。</param>
        /// <returns>生成后的摘要</returns>
        public static string SHA256Encrypt(string data)
        {
            byte[] sha256Data = Encoding.UTF8.GetBytes(data);
            byte[] result = SHA256.Create().ComputeHash(sha256Data);
            var sb = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                // Each byte becomes two uppercase characters, so the result is always 64
                // characters.
                sb.Append(result[i].ToString("X2"));
            }
            return sb.ToString();
        }

    }

}
