/*
 * Hashes a string with MD5 and returns the digest as lowercase hexadecimal text.
 */
using System.Text;
using System.Security.Cryptography;

namespace WebMonitor.Method
{
    class CharacterHandle
    {
        public static string GetMD5(string myString)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
                // The UTF-16 little-endian bytes are hashed, so the result differs from an MD5 of
                // the same text's UTF-8 bytes.
                byte[] fromData = System.Text.Encoding.Unicode.GetBytes(myString); 
                byte[] targetData = md5.ComputeHash(fromData);
                 // Concatenating onto null gives plain text, so the 16-byte digest always yields a
                 // string.
                 string   byte2String = null;
                for (int i = 0; i < targetData.Length; i++)
                {
                    byte2String += targetData[i].ToString("x");
                }
                return byte2String;
            
        }
    }
}
