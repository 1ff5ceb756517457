/*
 * Checks that MachineParaListFile and ColorParaFile take values edited in their ini files under
 * .\SysIni, and that they write a complete file when none exists. Both tests run in a temporary
 * working directory. The read test keeps unparsable or out-of-palette values unchanged and
 * restores the static settings it changed. The written files are checked with a small
 * section-aware key reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MarkEditCtrl;
using Xunit;

/// <summary>
/// MachinePara.ini and ColorPara.ini (MachineParaListFile, ColorParaFile).
/// Runs in TempWorkDir (SettingsTextTests.cs): the classes write relative to the working directory.
/// </summary>
public class SettingsFileTests
{
    private const string MachineIni = @".\SysIni\MachinePara.ini";
    private const string ColorIni = @".\SysIni\ColorPara.ini";

    [Fact]
    public void ReadFile_GivesBackValuesChangedInTheIniFiles()
    {
        // These settings are static and shared by all tests, so their values are saved before the
        // files can change them.
        double savedBed = MachineParaList.MacBedHeigth_X;
        double savedGap = MachineParaList.RepeatCutMaxWidth;
        int savedChoosed = ColorPen.Choosed;
        int savedKnife = ColorPen.Knife;
        try
        {
            using (new TempWorkDir())
            {
                // The classes find the files relative to the working directory, so SysIni must
                // exist inside the temporary folder.
                Directory.CreateDirectory(Path.GetFullPath(@".\SysIni"));
                File.WriteAllText(Path.GetFullPath(MachineIni),
                    "[MACHINEPARA]\r\nMacBedHeigth_X=1234.5\r\nRepeatCutMaxWidth=abc\r\n");
                // Knife=99 is not a palette index, so only Choosed=2 should be taken.
                File.WriteAllText(Path.GetFullPath(ColorIni),
                    "[COLOR]\r\nChoosed=2\r\nKnife=99\r\n");

                MachineParaListFile.ReadFile();
                ColorParaFile.ReadFile();

                Assert.Equal(1234.5, MachineParaList.MacBedHeigth_X);
                Assert.Equal(savedGap, MachineParaList.RepeatCutMaxWidth);   // unparsable: kept
                Assert.Equal(2, ColorPen.Choosed);
                Assert.Equal(System.Drawing.Color.Blue, ShowLocus.GetColor(ColorPen.Choosed));   // palette 2
                Assert.Equal(savedKnife, ColorPen.Knife);                    // not a palette index: kept
            }
        }
        finally
        {
            // Only these two are restored, because the other two are expected to stay unchanged by
            // ReadFile.
            MachineParaList.MacBedHeigth_X = savedBed;
            ColorPen.Choosed = savedChoosed;
        }
    }

    [Fact]
    public void WriteFile_CreatesAMissingFileWithEverySetting()
    {
        using (new TempWorkDir())
        {
            // A fresh TempWorkDir holds neither file.
            Assert.False(File.Exists(Path.GetFullPath(MachineIni)));
            Assert.False(File.Exists(Path.GetFullPath(ColorIni)));

            MachineParaListFile.WriteFile();
            ColorParaFile.WriteFile();

            Dictionary<string, string> machine = Keys(MachineIni, "MACHINEPARA");
            // Reflection makes every public static field of MachineParaList a key that the file
            // must contain.
            foreach (FieldInfo f in typeof(MachineParaList).GetFields(BindingFlags.Public | BindingFlags.Static))
                Assert.True(machine.ContainsKey(f.Name), "MachinePara.ini lacks " + f.Name);
            // The written double is parsed with the invariant culture, so the file must use a dot
            // as the decimal sign.
            Assert.Equal(MachineParaList.MacBedHeigth_X, double.Parse(machine["MacBedHeigth_X"],
                System.Globalization.CultureInfo.InvariantCulture));

            Dictionary<string, string> color = Keys(ColorIni, "COLOR");
            foreach (FieldInfo f in typeof(ColorPen).GetFields(BindingFlags.Public | BindingFlags.Static))
                Assert.Equal(((int)f.GetValue(null)).ToString(), color[f.Name]);
        }
    }

    /// <summary>key=value lines of one section, keys case-insensitive.</summary>
    private static Dictionary<string, string> Keys(string file, string section)
    {
        var keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        string current = null;
        // Lines before the first section header have a null section and are skipped.
        foreach (string raw in File.ReadAllLines(Path.GetFullPath(file)))
        {
            string line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]")) { current = line.Substring(1, line.Length - 2).Trim(); continue; }
            int eq = line.IndexOf('=');
            // eq > 0 skips lines with no '=' and lines whose key is empty; a repeated key keeps
            // its last value.
            if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                keys[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
        return keys;
    }
}
