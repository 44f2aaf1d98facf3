/*
 * Hashes a string with MD5 over its UTF-16 bytes and returns the uppercase hex digest, using one
 * MD5 instance held by the class.
 */
namespace RceBrokerUtils
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    internal static class MD5Utils
    {
        /// <summary>
        /// 原始MD5加密算法
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns>MD5值</returns>
        public static string Encode(string str)
        {
            if (str == null)
            {
                throw new ArgumentNullException("str");
            }
            // UTF-16 little-endian, so "a" hashes bytes 61 00 and differs from a UTF-8 MD5.
            byte[] bytes = Encoding.Unicode.GetBytes(str);
            byte[] data = Md5.ComputeHash(bytes);
            // Removing the dashes from "AB-CD-…" leaves 32 hex characters.
            return BitConverter.ToString(data).Replace("-", String.Empty);
        }

        /// <summary>
        /// MD5实例
        /// </summary>
        private static MD5 Md5 { get; } = MD5.Create();
    }

}
