/*
 * Keeps CutNameList.CutName in SysIni\CutName.ini through one shared IniFile. Both paths are
 * resolved against the current directory once, when the type is first used. ReadFile and WriteFile
 * first create the directory and an empty file if missing, and build the IniFile on first use.
 * They then read or write key CutName in section CUTNAME, and the read passes a default value.
 */
using System.Text;
using System.IO;

namespace MarkEditCtrl
{
    public class CutNameFile
    {
        private static IniFile inifile;
        static string PathDirectory = System.IO.Path.GetFullPath(@".\SysIni");
        static string Path = System.IO.Path.GetFullPath(@".\SysIni\CutName.ini");
        public CutNameFile()
        {

        }

        private static void CreatPath()
        {
            if (!Directory.Exists(PathDirectory)) Directory.CreateDirectory(PathDirectory);
            // The new file is closed at once so its handle is released before IniFile uses the
            // path.
            if (!File.Exists(Path)) { FileStream f = File.Create(Path); f.Close(); }
            if (inifile == null)
            {
                inifile = new IniFile(Path);
            }
        }

        public static void ReadFile()
        {
            CreatPath();
            CutNameList.CutName = inifile.GetString("CUTNAME", "CutName", "CutMachine-");
        }

        public static void WriteFile()
        {
            CreatPath();
            inifile.WriteValue("CUTNAME", "CutName", CutNameList.CutName);
        }
    }
}
