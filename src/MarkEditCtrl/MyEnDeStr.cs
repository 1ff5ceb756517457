/*
 * Thin static wrappers that pass a string and one fixed key to DESEncrypt's Decrypt and Encrypt.
 */
namespace MarkEditCtrl
{
    public class MyEnDeStr
    {
        public static string DecryptDES(string decryptString)
        {
            return DESEncrypt.Decrypt(decryptString, "YOUR_KEY");
        }

        public static string EncryptDES(string encryptString)
        {
            return DESEncrypt.Encrypt(encryptString, "YOUR_KEY");
        }
    }
}
