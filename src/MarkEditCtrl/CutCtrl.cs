/*
 * Holds one process-wide cut name string, loaded and saved by CutNameFile.
 */
namespace MarkEditCtrl
{
    public class CutNameList
    {
        public CutNameList()
        { }
        public static string CutName ="";
    }

}
