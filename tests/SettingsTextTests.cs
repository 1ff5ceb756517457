using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using MarkEditCtrl;
using Xunit;

/// <summary>
/// Makes a test run in an empty temporary folder (the working directory) and removes it afterwards.
/// The folder's path is the same for the whole test run, because settings classes such as
/// CutNameFile fix their paths once, when the type is first used.
/// </summary>
internal sealed class TempWorkDir : IDisposable
{
    /// <summary>
    /// The process id keeps this path fixed for the whole run while separating it from other test
    /// processes.
    /// </summary>
    private static readonly string Root =
        Path.Combine(Path.GetTempPath(), "MarkEditCtrl.Tests-" + Process.GetCurrentProcess().Id);
    private readonly string previous = Environment.CurrentDirectory;

    public TempWorkDir()
    {
        // This removes anything left over from an earlier test that used this path.
        if (Directory.Exists(Root)) Directory.Delete(Root, true);
        Directory.CreateDirectory(Root);
        Environment.CurrentDirectory = Root;
    }

    public void Dispose()
    {
        // The old directory is restored first: Windows does not delete a folder that is a
        // process's current directory.
        Environment.CurrentDirectory = previous;
        Directory.Delete(Root, true);
    }
}

public class SettingsTextTests
{
    [Fact]
    public void CutNameFile_WriteThenRead_KeepsCutName_AndReadsEditsOnDisk()
    {
        string saved = CutNameList.CutName;
        using (new TempWorkDir())
        {
            CutNameList.CutName = "Cutter-42";
            CutNameFile.WriteFile();
            // The value is cleared so only the file can bring it back.
            CutNameList.CutName = "";
            CutNameFile.ReadFile();
            Assert.Equal("Cutter-42", CutNameList.CutName);

            string path = Path.GetFullPath(@".\SysIni\CutName.ini");
            File.WriteAllText(path, File.ReadAllText(path).Replace("Cutter-42", "Cutter-7"));
            CutNameFile.ReadFile();
            Assert.Equal("Cutter-7", CutNameList.CutName);
        }
        CutNameList.CutName = saved;
    }

    [Fact]
    public void Language_ReadFile_TakesAnEditedValue_WithLineBreak()
    {
        string saved = Language.New_Text2;
        using (new TempWorkDir())
        {
            Language.Init(LanguageType.English);
            // Settings must be read and written before the file exists on disk to edit.
            Language.ReadFile();                // the new file's defaults
            Language.WriteFile();

            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            string path = Path.GetFullPath(".\\Lang\\engMark.ini");
            string text = File.ReadAllText(path, gb2312);
            Assert.Contains("New_Text2=点击鼠标左键依次选择测量起点和终点\r\n", text);
            // The verbatim string writes a backslash and an n into the file; ReadFile turns them
            // into a line break.
            File.WriteAllText(path, text.Replace("New_Text2=点击鼠标左键依次选择测量起点和终点",
                                                 @"New_Text2=Click the start point,\nthen the end point")
                                        .Replace("Info_TransPiece=直接拖动需要移动的衣片（按下Ctrl可以多选移动）", "Info_TransPiece=Drag the pieces"), gb2312);

            Language.ReadFile();
            Assert.Equal("Click the start point,\nthen the end point", Language.New_Text2);
            // This value was not edited, so it keeps its default, line break included.
            Assert.Equal("当前模式：插入中分点\nEsc：退出", Language.New_Mode20);
            Assert.Equal("Drag the pieces", Language.Info_TransPiece);     // every text read is written, and each prompt keeps its default
            Assert.Equal("请选择好后输入新段的裁剪顺序或解除已选择的段", Language.Info_PathPlanningOkCancel);
        }
        Language.New_Text2 = saved;
        Language.Init(LanguageType.Chinese);
    }
}
