/*
 * Loads and saves the static MachineParaList settings in one INI section, with one key per field.
 * ReadFile and WriteFile each call CreatPath first. CreatPath makes the folder and an empty file
 * if they are absent, and builds the shared IniFile the first time. The private read and write
 * helpers depend on that static instance already existing. On reading, each field's current value
 * is its own fallback, so a missing key or bad text leaves the field unchanged. Numbers use
 * invariant culture, so a saved value reads back the same whatever the system's decimal separator
 * is.
 */
using System;
using System.Globalization;
using System.IO;

namespace MarkEditCtrl
{
    /// <summary>
    /// Reads and writes MachineParaList in .\SysIni\MachinePara.ini, section MACHINEPARA, key = field name.
    /// Numbers in invariant culture (mm); DataUnit as int; IsOverlapDo as True/False.
    /// </summary>
    public class MachineParaListFile
    {
        private static IniFile inifile;
        /// <summary>
        /// Both relative paths are resolved once, when the class is first used, against the
        /// process's current directory; changing the directory later does not move them.
        /// </summary>
        static string PathDirectory = System.IO.Path.GetFullPath(@".\SysIni");
        static string Path = System.IO.Path.GetFullPath(@".\SysIni\MachinePara.ini");
        private const string Section = "MACHINEPARA";
        public MachineParaListFile()
        {

        }

        private static void CreatPath()
        {
            if (!Directory.Exists(PathDirectory)) Directory.CreateDirectory(PathDirectory);
            // File.Create returns an open stream; it is closed at once so the new empty file is
            // not left held open.
            if (!File.Exists(Path)) { FileStream f = File.Create(Path); f.Close(); }
            // The IniFile is built only while the field is null, so later reads and writes reuse
            // the same instance for the same path.
            if (inifile == null)
            {
                inifile = new IniFile(Path);
            }
        }

        public static void ReadFile()
        {
            CreatPath();
            // Each field is passed as its own fallback, so a field whose key is missing or
            // unreadable keeps whatever value it held before ReadFile.
            MachineParaList.MacBedHeigth_X = ReadDouble("MacBedHeigth_X", MachineParaList.MacBedHeigth_X);
            MachineParaList.MacBedWidth_Y = ReadDouble("MacBedWidth_Y", MachineParaList.MacBedWidth_Y);
            MachineParaList.ObligateDis_ChangeBed = ReadDouble("ObligateDis_ChangeBed", MachineParaList.ObligateDis_ChangeBed);
            MachineParaList.VUCutWidth = ReadDouble("VUCutWidth", MachineParaList.VUCutWidth);
            MachineParaList.VUCutLenth = ReadDouble("VUCutLenth", MachineParaList.VUCutLenth);
            // These four fields go through ReadFloat, and the float overload of WriteNumber is
            // chosen for them when writing, because overloads resolve by the field's static type.
            MachineParaList.VWidthMax = ReadFloat("VWidthMax", MachineParaList.VWidthMax);
            MachineParaList.VWidthMin = ReadFloat("VWidthMin", MachineParaList.VWidthMin);
            MachineParaList.VDepthMax = ReadFloat("VDepthMax", MachineParaList.VDepthMax);
            MachineParaList.VDepthMin = ReadFloat("VDepthMin", MachineParaList.VDepthMin);
            MachineParaList.RepeatCutMinLen = ReadDouble("RepeatCutMinLen", MachineParaList.RepeatCutMinLen);
            MachineParaList.RepeatCutMaxWidth = ReadDouble("RepeatCutMaxWidth", MachineParaList.RepeatCutMaxWidth);
            MachineParaList.JianJiaoCutMaxWidth = ReadDouble("JianJiaoCutMaxWidth", MachineParaList.JianJiaoCutMaxWidth);
            MachineParaList.CutOff_XLenth = ReadDouble("CutOff_XLenth", MachineParaList.CutOff_XLenth);
            MachineParaList.CutOff_YLenth = ReadDouble("CutOff_YLenth", MachineParaList.CutOff_YLenth);
            MachineParaList.Extra_XLength = ReadDouble("Extra_XLength", MachineParaList.Extra_XLength);
            MachineParaList.Extra_YLength = ReadDouble("Extra_YLength", MachineParaList.Extra_YLength);
            MachineParaList.CutOff_MinLenth = ReadDouble("CutOff_MinLenth", MachineParaList.CutOff_MinLenth);
            MachineParaList.OverLapValue = ReadDouble("OverLapValue", MachineParaList.OverLapValue);
            // WriteFile stores "True"/"False", which bool.TryParse accepts without regard to case.
            MachineParaList.IsOverlapDo = ReadBool("IsOverlapDo", MachineParaList.IsOverlapDo);
            // DataUnit is stored as the enum's integer value, and only a value that names a
            // defined member is accepted back.
            MachineParaList.DataUnit = ReadDataUnit("DataUnit", MachineParaList.DataUnit);
        }

        public static void WriteFile()
        {
            CreatPath();
            WriteNumber("MacBedHeigth_X", MachineParaList.MacBedHeigth_X);
            WriteNumber("MacBedWidth_Y", MachineParaList.MacBedWidth_Y);
            WriteNumber("ObligateDis_ChangeBed", MachineParaList.ObligateDis_ChangeBed);
            WriteNumber("VUCutWidth", MachineParaList.VUCutWidth);
            WriteNumber("VUCutLenth", MachineParaList.VUCutLenth);
            WriteNumber("VWidthMax", MachineParaList.VWidthMax);
            WriteNumber("VWidthMin", MachineParaList.VWidthMin);
            WriteNumber("VDepthMax", MachineParaList.VDepthMax);
            WriteNumber("VDepthMin", MachineParaList.VDepthMin);
            WriteNumber("RepeatCutMinLen", MachineParaList.RepeatCutMinLen);
            WriteNumber("RepeatCutMaxWidth", MachineParaList.RepeatCutMaxWidth);
            WriteNumber("JianJiaoCutMaxWidth", MachineParaList.JianJiaoCutMaxWidth);
            WriteNumber("CutOff_XLenth", MachineParaList.CutOff_XLenth);
            WriteNumber("CutOff_YLenth", MachineParaList.CutOff_YLenth);
            WriteNumber("Extra_XLength", MachineParaList.Extra_XLength);
            WriteNumber("Extra_YLength", MachineParaList.Extra_YLength);
            WriteNumber("CutOff_MinLenth", MachineParaList.CutOff_MinLenth);
            WriteNumber("OverLapValue", MachineParaList.OverLapValue);
            // Written directly rather than through WriteNumber because the value is text, not a
            // number.
            inifile.WriteValue(Section, "IsOverlapDo", MachineParaList.IsOverlapDo ? "True" : "False");
            inifile.WriteValue(Section, "DataUnit", ((int)MachineParaList.DataUnit).ToString(CultureInfo.InvariantCulture));
        }

        // Missing or unparsable values keep the current one.
        private static double ReadDouble(string key, double current)
        {
            double value;
            // The "" default makes a missing key fail the parse below, so the current value is
            // returned.
            string text = inifile.GetString(Section, key, "");
            // NumberStyles.Float accepts a sign, a decimal point and an exponent but no thousands
            // separator. For example, "2.5e3" gives 2500, while "1,5" fails and keeps the current
            // value. "NaN" and "Infinity" parse in invariant culture, so they are rejected
            // explicitly.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                && !double.IsNaN(value) && !double.IsInfinity(value))
                return value;
            return current;
        }

        private static float ReadFloat(string key, float current)
        {
            float value;
            string text = inifile.GetString(Section, key, "");
            // Same rules as ReadDouble, at float precision.
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                && !float.IsNaN(value) && !float.IsInfinity(value))
                return value;
            return current;
        }

        private static bool ReadBool(string key, bool current)
        {
            bool value;
            string text = inifile.GetString(Section, key, "");
            if (bool.TryParse(text, out value)) return value;
            return current;
        }

        private static CutDataUnit_Enum ReadDataUnit(string key, CutDataUnit_Enum current)
        {
            int value;
            // For example, text "7" with no enum member valued 7 fails IsDefined and keeps the
            // current unit, even though the integer parse succeeded.
            string text = inifile.GetString(Section, key, "");
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                && Enum.IsDefined(typeof(CutDataUnit_Enum), value))
                return (CutDataUnit_Enum)value;
            return current;
        }

        private static void WriteNumber(string key, double value)
        {
            // "R" writes enough digits for double.TryParse to rebuild the exact same value, so a
            // save followed by a read does not drift.
            inifile.WriteValue(Section, key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static void WriteNumber(string key, float value)
        {
            // Float round-trip formatting, so 0.1f is written as "0.1" and reads back as the same
            // float.
            inifile.WriteValue(Section, key, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
