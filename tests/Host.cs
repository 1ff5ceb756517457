using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MarkEditCtrl;

/// <summary>
/// The host's part, shared by the MainCtrl tests: a MainCtrl made in a temporary working folder
/// (TempWorkDir), an 800 x 600 canvas, and a marker opened through MainCtrl as the host opens it.
/// </summary>
internal sealed class Host : IDisposable
{
    /// <summary>Two squares, 100..200 x 100..200 mm (counter-clockwise) and 300..400 x 100..200 mm (clockwise).</summary>
    public const string TwoSquaresPlt =
        "IN;PD0,0,0,0;PU;PA4000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000;PD0,0,0,0;" +
        "PU;PA12000,4000;PD12000,8000;PD16000,8000;PD16000,4000;PD12000,4000;PD0,0,0,0;PU;SP0;";

    public readonly MainCtrl Ctrl;
    private readonly TempWorkDir dir;

    public Host()
    {
        dir = new TempWorkDir();
        // Culture and canvas size are per-thread and static, so each Host sets them before the
        // MainCtrl is made; X(0) and X(300) staying inside 800 after loading depends on this
        // width.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        MainCtrl.PicBoxWidth = 800;
        MainCtrl.PicBoxHeight = 600;
        Ctrl = new MainCtrl();
    }

    /// <summary>
    /// curFileData is static, so Data shows whatever the latest open or load left there, whichever
    /// MainCtrl did it.
    /// </summary>
    public static OneFileData Data { get { return MainCtrl.curFileData; } }

    public string Write(string name, string text)
    {
        // Relative names resolve against the current folder, which is the temporary one while the
        // Host lives.
        string path = Path.GetFullPath(name);
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>Opens a PLT marker through GetPLTData, as the host does.</summary>
    public bool OpenPlt(string text = TwoSquaresPlt)
    {
        return Ctrl.GetPLTData(Write("marker.plt", text), "marker.plt");
    }

    public void Dispose()
    {
        // The running task is ended before the temporary folder goes away.
        Ctrl.CancelCurOper();
        dir.Dispose();
    }
}

/// <summary>
/// Answers every modal dialog a path shows (MessageBoxMy or a message box) with Answer, and
/// keeps the texts it saw. A modal dialog runs a message loop, which runs this timer.
/// </summary>
internal sealed class DialogCloser : IDisposable
{
    public readonly List<string> Texts = new List<string>();
    public DialogResult Answer;
    /// <summary>
    /// A Windows Forms timer ticks on the message loop of the UI thread. A modal dialog keeps that
    /// loop running, so the tick still fires while ShowDialog blocks the test.
    /// </summary>
    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

    public DialogCloser(DialogResult answer = DialogResult.Yes)
    {
        Answer = answer;
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
                if (f.Modal)
                {
                    // One dialog is answered per tick. A dialog opened from inside another gets
                    // the next tick.
                    Texts.Add(f is MessageBoxMy ? ((MessageBoxMy)f).ShowText : f.Text);
                    f.DialogResult = Answer;
                    break;
                }
        };
        timer.Start();
    }

    public void Dispose() { timer.Dispose(); }
}
