namespace MarkEditCtrl
{
    public class MyEnDeStr
    {
        public static string DecryptDES(string decryptString)
        {
            return ApplicationKeyLib.EnDeStr.DecryptDES(decryptString, "YOUR_KEY");
        }

        public static string EncryptDES(string encryptString)
        {
            return ApplicationKeyLib.EnDeStr.EncryptDES(encryptString, "YOUR_KEY");
        }
    }
}
