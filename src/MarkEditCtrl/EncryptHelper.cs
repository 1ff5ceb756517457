/*
 * Encrypts and decrypts strings with DES, converting between text and an uppercase hexadecimal
 * string. Both directions derive the key and IV the same way from a password, so Decrypt restores
 * only text produced by Encrypt with the same key. The one-argument overloads supply a fixed
 * built-in key.
 */
using System;
using System.Management;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace MarkEditCtrl
{
	class EncryptHelper
	{
		
	}

    public class DESEncrypt
    {
        public DESEncrypt()
        { }
        #region ========加密========

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        public static string Encrypt(string str)
        {
            return Encrypt(str, "ENCRYPTION_KEY_PLACEHOLDER");
        }
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="key">加密密码</param>
        /// <returns></returns>
        public static string Encrypt(string str, string key)
        {
            var encryptKey = key;
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
            // Text is turned into bytes with Encoding.Default, the same encoding Decrypt uses to
            // turn bytes back into text.
            byte[] inputByteArray = Encoding.Default.GetBytes(str);
            // The key and IV are both the first 8 characters of the uppercase MD5 hex digest of
            // the password, taken as ASCII bytes. This gives the 8 bytes DES needs, and the key
            // and IV are identical for a given password.
            descsp.Key = Encoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(encryptKey, "md5").Substring(0, 8));
            descsp.IV = Encoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(encryptKey, "md5").Substring(0, 8));
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, descsp.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block; without it, ms would be missing the
            // final bytes.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Each byte becomes two uppercase hex digits, so the output is twice the
                // ciphertext length, which is a multiple of 16 characters since DES works in
                // 8-byte blocks.
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }
        #endregion

        #region ========解密========
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        public static string Decrypt(string str)
        {
            return Decrypt(str, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="key">加密密码</param>
        /// <returns></returns>
        public static string Decrypt(string str, string key)
        {
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();//DES加密服务提供者
            //Hex字符串的偶数位转换到byte中
            int len = str.Length / 2;
            // Every two hex characters become one byte, and an odd trailing character is ignored;
            // for example, a 33-character input yields 16 bytes.
            byte[] inputByteArray = new byte[len];
            for (int x = 0; x < len; x++)
            {
                int i = Convert.ToInt32(str.Substring(x * 2, 2), 16);
                inputByteArray[x] = (byte)i;
            }
            var encryptKey = key;
            // This must match Encrypt's derivation exactly, or the decryptor can throw on padding
            // at FlushFinalBlock or produce different text.
            DES.Key = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(encryptKey, "md5").Substring(0, 8));//将加密的字符串限制为md5加密的前8位
            DES.IV = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(encryptKey, "md5").Substring(0, 8));//将加密的字符串限制为md5加密的前8位
            MemoryStream ms = new MemoryStream();//内存存储对象
            CryptoStream cryptoStream = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(inputByteArray, 0, inputByteArray.Length);
            cryptoStream.FlushFinalBlock();//将缓冲区中输出
            return System.Text.Encoding.Default.GetString(ms.ToArray());//转换为默认编码的字符串
        }
        #endregion


    }
}
