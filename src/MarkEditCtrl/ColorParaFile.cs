/*
 * Loads and saves the palette indexes kept in the static ColorPen fields, using an ini file in the
 * SysIni folder. Both paths are resolved once, against the current directory at the time the class
 * is initialized. ReadFile and WriteFile each call CreatPath first. CreatPath makes the folder and
 * an empty file if they are missing, and creates the shared IniFile on the first call. ReadColor
 * and WriteColor depend on that object being set. Each ColorPen field maps to the key of the same
 * name in section COLOR.
 */
using System.Globalization;
using System.IO;

namespace MarkEditCtrl
{
    /// <summary>
    /// Reads and writes the ColorPen palette indexes in .\SysIni\ColorPara.ini, section COLOR, key = field name.
    /// </summary>
    public class ColorParaFile
    {
        private static IniFile inifile;
        static string PathDirectory = System.IO.Path.GetFullPath(@".\SysIni");
        static string Path = System.IO.Path.GetFullPath(@".\SysIni\ColorPara.ini");
        private const string Section = "COLOR";
        public ColorParaFile()
        {

        }

        private static void CreatPath()
        {
            if (!Directory.Exists(PathDirectory)) Directory.CreateDirectory(PathDirectory);
            // File.Create returns an open stream, and closing it releases the handle so IniFile
            // can read and rewrite the file afterwards.
            if (!File.Exists(Path)) { FileStream f = File.Create(Path); f.Close(); }
            // The IniFile is built only once, so later calls keep using the path fixed at
            // initialization.
            if (inifile == null)
            {
                inifile = new IniFile(Path);
            }
        }

        public static void ReadFile()
        {
            CreatPath();
            // Each field's current value is passed as the fallback, so a missing or bad key leaves
            // the built-in default from ColorPen unchanged.
            ColorPen.Choosed = ReadColor("Choosed", ColorPen.Choosed);
            ColorPen.NonChoosed = ReadColor("NonChoosed", ColorPen.NonChoosed);
            ColorPen.NonChoosed2 = ReadColor("NonChoosed2", ColorPen.NonChoosed2);
            ColorPen.Knife = ReadColor("Knife", ColorPen.Knife);
            ColorPen.InnerLine = ReadColor("InnerLine", ColorPen.InnerLine);
            ColorPen.NonLocus = ReadColor("NonLocus", ColorPen.NonLocus);
            ColorPen.EmptyRunPath = ReadColor("EmptyRunPath", ColorPen.EmptyRunPath);
            ColorPen.BoundBox = ReadColor("BoundBox", ColorPen.BoundBox);
            ColorPen.Pen_CutBeginPos = ReadColor("Pen_CutBeginPos", ColorPen.Pen_CutBeginPos);
            ColorPen.Pen_Label = ReadColor("Pen_Label", ColorPen.Pen_Label);
            ColorPen.Pen_SerialNum = ReadColor("Pen_SerialNum", ColorPen.Pen_SerialNum);
        }

        public static void WriteFile()
        {
            CreatPath();
            // IniFile reads and rewrites the whole file on every write, so these eleven calls
            // rewrite it eleven times, each time keeping any other lines.
            WriteColor("Choosed", ColorPen.Choosed);
            WriteColor("NonChoosed", ColorPen.NonChoosed);
            WriteColor("NonChoosed2", ColorPen.NonChoosed2);
            WriteColor("Knife", ColorPen.Knife);
            WriteColor("InnerLine", ColorPen.InnerLine);
            WriteColor("NonLocus", ColorPen.NonLocus);
            WriteColor("EmptyRunPath", ColorPen.EmptyRunPath);
            WriteColor("BoundBox", ColorPen.BoundBox);
            WriteColor("Pen_CutBeginPos", ColorPen.Pen_CutBeginPos);
            WriteColor("Pen_Label", ColorPen.Pen_Label);
            WriteColor("Pen_SerialNum", ColorPen.Pen_SerialNum);
        }

        /// <summary>Palette index 0..15 (ShowLocus.GetColor); missing, unparsable or out of range keeps current.</summary>
        private static int ReadColor(string key, int current)
        {
            int value;
            string text = inifile.GetString(Section, key, "");
            // Only an integer in 0..15 is accepted: "12" gives 12, while "16", "-1", "abc" or an
            // empty string return current.
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                && value >= 0 && value < 16)
                return value;
            return current;
        }

        private static void WriteColor(string key, int value)
        {
            inifile.WriteValue(Section, key, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
