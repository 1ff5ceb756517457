// The host's part and no more: a window with a PictureBox that MarkEditCtrl draws on,
// the file named on the command line opened by its kind, and the mouse and keys handed on.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MarkEditCtrl;

/// <summary>
/// Hosts MainCtrl in a WinForms window: Main loads language data, builds a form holding a docked
/// PictureBox, and wires its events to MainCtrl. Each repaint hands the paint Graphics to MainCtrl
/// through the static Canvas before RefreshShow draws. The canvas size is copied into static
/// MainCtrl fields on first show and on every resize, and the command-line file opens only after
/// that size is set. Each handled mouse or key event invalidates the box to repaint it.
/// </summary>
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Language.ReadFile();
        MainCtrl ctrl = new MainCtrl();
        Form form = new Form { Text = "MarkEditCtrl", Width = 1000, Height = 700 };
        PictureBox box = new PictureBox { Dock = DockStyle.Fill, BackColor = Color.Black };
        form.Controls.Add(box);

        // A null path means nothing is opened and Ctrl+S does nothing.
        string path = args.Length > 0 ? Path.GetFullPath(args[0]) : null;
        form.Shown += (s, e) =>
        {
            SetCanvasSize(box);
            if (path != null) Open(ctrl, path);
            box.Invalidate();
        };
        box.Resize += (s, e) => { SetCanvasSize(box); box.Invalidate(); };
        box.Paint += (s, e) =>
        {
            MainCtrl.Canvas = e.Graphics;
            ctrl.RefreshShow();
        };

        // down is reset to the current point on every right-drag move, so MouseTrans gets the step
        // since the last move, not the total: press at (100,50) then move to (110,45) translates
        // by (10,-5).
        System.Drawing.Point down = System.Drawing.Point.Empty;
        box.MouseWheel += (s, e) =>
        {
            if (e.Delta > 0) ctrl.MouseZoomIn(e.X, e.Y); else ctrl.MouseZoomOut(e.X, e.Y);
            box.Invalidate();
        };
        box.MouseEnter += (s, e) => box.Focus();
        box.MouseDown += (s, e) => { down = e.Location; box.Focus(); };
        box.MouseMove += (s, e) =>
        {
            // The pointer position is recorded on every move, whatever button is held.
            MainCtrl.MouseNowPosX = e.X;
            MainCtrl.MouseNowPosY = e.Y;
            if (e.Button != MouseButtons.Right) return;
            ctrl.MouseTrans(e.X - down.X, e.Y - down.Y);
            down = e.Location;
            box.Invalidate();
        };
        box.MouseUp += (s, e) =>
        {
            if (e.Button != MouseButtons.Left) return;
            // In Space mode the press and release points both go to ChooseClick; otherwise only
            // the release point counts.
            if (ctrl.CurOperMode != CurrentOperMode.Space) ctrl.Task_MouseClick(e.X, e.Y);
            else ctrl.ChooseClick(down.X, down.Y, e.X, e.Y);
            box.Invalidate();
        };

        // KeyPreview lets the form receive keys even while the PictureBox has focus.
        form.KeyPreview = true;
        form.KeyDown += (s, e) =>
        {
            if (e.KeyCode == Keys.Delete) ctrl.Del();
            else if (e.Control && e.KeyCode == Keys.Z) ctrl.UnDo();
            else if (e.Control && e.KeyCode == Keys.Y) ctrl.ReDo();
            else if (e.KeyCode == Keys.Escape) ctrl.CancelCurOper();
            else if (e.Control && e.KeyCode == Keys.S && path != null) ctrl.SaveFile(path + ".mark");
            else return;
            box.Invalidate();
        };
        Application.Run(form);
    }

    static void SetCanvasSize(PictureBox box)
    {
        MainCtrl.PicBoxWidth = box.Width;
        MainCtrl.PicBoxHeight = box.Height;
    }

    static void Open(MainCtrl ctrl, string path)
    {
        string name = Path.GetFileName(path);
        // The extension is matched case-insensitively, and unknown extensions open nothing.
        switch (Path.GetExtension(path).ToLowerInvariant())
        {
            case ".plt": ctrl.GetPLTData(path, name); break;
            case ".gbr": ctrl.GetGBRData(path, name, 0); break;
            case ".mark": ctrl.GetMarkData(path, name); break;
            case ".dxf": ctrl.GetDxfData(path); break;
            case ".tac": ctrl.GetTacData(path); break;
        }
    }
}
