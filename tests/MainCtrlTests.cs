using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MarkEditCtrl;
using Xunit;
using ChooseType = MarkEditCtrl.MainCtrl.ChooseType;

// Opening, saving, drawing, choosing, information, undo, the move task and copying, through MainCtrl as the host uses it.
public class MainCtrlTests
{
    // piece 1: 100..200 square with a cut-down start (P1), a raise (P2), a no-raise (P3), an I notch (M19),
    // a small round and a median square punch and a repeat line; piece 2: triangle over 300..400 x 100..200.
    const string MarkText =
        "HMark*G71*N1*M15*D2*X1000Y1000P1*M14*X2000Y1000P2*X2000Y2000P3*X1000Y2000*M19*X1050Y1950*X1000Y1000*" +
        "X1500Y1500M43*X1600Y1600M47*X1000Y1000M50*X2000Y1000M51*" +
        "N2*M15*D2*X3000Y1000*M14*X4000Y1000*X4000Y2000*X3000Y1000*M0*";

    const string GerberText = "H1*N1*D2*X1000Y1000*M14*X1500Y1000*M19*X1500Y1050*X2000Y1000*" +
                              "X2000Y2000*X1000Y2000*X1000Y1000*M15*M43*X1500Y1500*M0*";

    static string Dxf()
    {
        Func<double, double, string> v = (x, y) => string.Format(CultureInfo.InvariantCulture, "0\nVERTEX\n8\n0\n10\n{0}\n20\n{1}\n", x, y);
        return ("0\nSECTION\n2\nENTITIES\n" +
            "0\nPOLYLINE\n8\n0\n66\n1\n" + v(0, 0) + v(50, 0) + v(50, 50) + v(0, 50) + v(0, 0) + "0\nSEQEND\n" +
            "0\nPOLYLINE\n8\n0\n66\n1\n" + v(60, 0) + v(60, 30) + v(90, 0) + v(60, 0) + "0\nSEQEND\n" +
            "0\nENDSEC\n0\nEOF\n").Replace("\n", "\r\n");
    }

    static int X(double mm) { return MainCtrl.UserToScreen_XPos(mm); }
    static int Y(double mm) { return MainCtrl.UserToScreen_YPos(mm); }

    static double[] Points(OneFileData fd)
    {
        return fd.LocusList.SelectMany(l => l.PosList).SelectMany(p => p.PosList).SelectMany(p => new[] { p.Pos.X, p.Pos.Y }).ToArray();
    }

    static string Flags(OneFileData fd)
    {
        return string.Join(" ", fd.LocusList.SelectMany(l => l.PosList).SelectMany(p => p.PosList)
            .Select(p => (p.CutDown ? "D" : "") + p.RaiseCut + (p.Pointtype == PointType.ICutpos ? "I" + p.IVUCutPos.Pos.X + "," + p.IVUCutPos.Pos.Y : "")));
    }

    static string Poles(OneFileData fd)
    {
        return string.Join(" ", fd.LocusList.SelectMany(l => l.PolePosList).Select(p => p.PoleType + "" + p.PoleSize + p.Pos.X + "," + p.Pos.Y)) + "|" +
               string.Join(" ", fd.LocusList.SelectMany(l => l.RLine).Select(r => r.StartPos.X + "," + r.StartPos.Y + "-" + r.EndPos.X + "," + r.EndPos.Y));
    }

    // The Jsmg coding of a coordinate (0.1 mm, plus 1265 for X or 2131 for Y, each non-zero digit d to 10 - d); its own inverse.
    static int Digits(int v)
    {
        // Each non-zero digit d becomes 10 - d and zeros stay, so applying it twice gives back v.
        // v must be non-negative, because a minus sign is not a digit. A leading digit never
        // becomes 0, so int.Parse loses nothing.
        string t = new string(v.ToString().Select(c => c == '0' ? '0' : (char)('0' + 10 - (c - '0'))).ToArray());
        return int.Parse(t);
    }
    /// <summary>
    /// Worked example: 105 mm gives 1050 + 1265 = 2315, which codes to 8795, or 879.5. Decode turns
    /// 8795 back into 2315, and 2315 - 1265 = 1050, or 105.0. Rounding keeps mm * 10 from landing
    /// just below a whole number.
    /// </summary>
    static double Jsmg(double mm, int add) { return Digits((int)Math.Round(mm * 10) + add) / 10.0; }
    static double Decode(double coded, int add) { return (Digits((int)Math.Round(coded * 10)) - add) / 10.0; }

    // Each kind opens through MainCtrl, with the overlap pairs and the choice state of a fresh marker.
    [Fact]
    public void Open_EachFileKind()
    {
        using (Host host = new Host())
        {
            // two overlapping squares: loading marks the pair
            Assert.True(host.OpenPlt("IN;PD0,0,0,0;PU;PA4000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000;PD0,0,0,0;" +
                                     "PU;PA6000,6000;PD10000,6000;PD10000,10000;PD6000,10000;PD6000,6000;PD0,0,0,0;PU;SP0;"));
            // In PLT units, 4000 is 100 mm, so these squares cover 100..200 and 150..250 and
            // overlap.
            Assert.Equal(2, Host.Data.LocusList.Count);
            var pair = Assert.Single(MainCtrl.OverLapNumPair);
            Assert.Equal(new[] { 0, 1 }, new[] { pair.LocusIndex1, pair.LocusIndex2 });

            // Choosing everything first shows that the next load drops the choice (LocusChoosedNum
            // 0).
            host.Ctrl.AllChoose();
            Assert.True(host.Ctrl.GetGBRData(host.Write("a.gbr", GerberText), "a.gbr", 0));
            OneLocus g = Assert.Single(Host.Data.LocusList);
            Assert.Equal(PointType.ICutpos, g.PosList[0].PosList[1].Pointtype);
            Assert.Single(g.PolePosList);
            // The overlap pair from the PLT load does not survive the next load.
            Assert.Empty(MainCtrl.OverLapNumPair);
            Assert.Equal(0, host.Ctrl.LocusChoosedNum);
            Assert.Equal(ChooseType.Piece, MainCtrl.CurChooseType);

            Assert.True(host.Ctrl.GetMarkData(host.Write("a.mark", MarkText), "a.mark"));
            Assert.Equal(2, Host.Data.LocusList.Count);
            Assert.Equal("autoI105,195", Flags(Host.Data).Split(' ')[3]);
            Assert.True(host.Ctrl.IsResidualClothEmpty);

            Assert.True(host.Ctrl.GetDxfData(host.Write("a.dxf", Dxf())));
            Assert.Equal(2, Host.Data.LocusList.Count);
            // The first polyline is a 50 x 50 square, so its area is 2500.
            Assert.Equal(2500, Host.Data.LocusList[0].Area, 6);

            Assert.True(host.Ctrl.GetTacData(host.Write("a.cut", "H1*N1*D2*X0Y0*M14*X1000Y0*X1000Y500*X0Y0*M15*" +
                                                                  "N2*D2*X2000Y0*M14*X2000Y500*X3000Y500*X2000Y0*M15*M0*")));
            Assert.Equal(2, Host.Data.LocusList.Count);
            // X3000 in this file is 300 mm.
            Assert.Equal(300, Host.Data.B_Rect.MaxX, 6);
            Assert.False(host.Ctrl.CanUndo);
            // the view fits the marker after loading
            Assert.InRange(X(0), 0, 800);
            Assert.InRange(X(300), 0, 800);
        }
    }

    // SaveFile, SaveFile_Old and SaveFile_Jsmg write mark files that GetMarkData reads back.
    [Fact]
    public void Save_ThenOpenAgain_GivesTheSameMarker()
    {
        using (Host host = new Host())
        {
            Assert.True(host.Ctrl.GetMarkData(host.Write("a.mark", MarkText), "a.mark"));
            double[] points = Points(Host.Data);
            string flags = Flags(Host.Data), poles = Poles(Host.Data);
            // The five points of piece 1 and the four of piece 2. Only the first point is
            // cut-down, and P2/P3 set raise/notraise.
            Assert.Equal("Dauto raise notraise autoI105,195 auto auto auto auto auto", flags);

            foreach (string name in new[] { "s.mark", "old.mark" })
            {
                string path = Path.GetFullPath(name);
                if (name == "s.mark") host.Ctrl.SaveFile(path); else host.Ctrl.SaveFile_Old(path);
                Assert.True(host.Ctrl.GetMarkData(path, name));
                Assert.Equal(points, Points(Host.Data));
                Assert.Equal(flags, Flags(Host.Data));
                Assert.Equal(poles, Poles(Host.Data));
            }

            // Jsmg writes the same marker with its coordinates coded
            host.Ctrl.SaveFile_Jsmg(Path.GetFullPath("j.mark"));
            string jsmg = File.ReadAllText("j.mark");
            host.Ctrl.SaveFile_JsmgThread(Path.GetFullPath("t.mark"));
            // The threaded save is polled for up to 100 x 50 ms for both the file and DealStop.
            for (int i = 0; i < 100 && !(File.Exists("t.mark") && ShowMsg_DealDataClass.DealStop); i++) Thread.Sleep(50);
            Assert.True(ShowMsg_DealDataClass.DealStop);            // drawing (RefreshShow) runs again
            Assert.Equal(jsmg, File.ReadAllText("t.mark"));
            Assert.True(host.Ctrl.GetMarkData(Path.GetFullPath("j.mark"), "j.mark"));
            // Points alternates x, y, so even indexes decode with 1265 and odd ones with 2131.
            Assert.Equal(points, Points(Host.Data).Select((v, i) => Decode(v, i % 2 == 0 ? 1265 : 2131)).ToArray());
            Assert.Equal(flags.Replace("I105,195", "I" + Jsmg(105, 1265) + "," + Jsmg(195, 2131)), Flags(Host.Data));

            // a path that can't be written (its folder is a file): the save says so
            using (var closer = new DialogCloser())
            {
                // Write makes "notafolder" a file, so a path beneath it cannot be written; the
                // closer answers the one dialog.
                host.Ctrl.SaveFile(Path.Combine(host.Write("notafolder", ""), "x.mark"));
                Assert.Single(closer.Texts);
            }
        }
    }

    // The outline is drawn where the mapping says; zoom keeps the point under the mouse, pan moves by
    // the pixel delta, WholeShow fits again; the print figure draws on the Graphics it is given.
    [Fact]
    public void Draw_ZoomPanFit_AndPrint()
    {
        using (Host host = new Host())
        using (Bitmap bmp = new Bitmap(800, 600))
        using (Graphics g = Graphics.FromImage(bmp))
        {
            host.OpenPlt();
            // Canvas is static, so it is reset in finally; otherwise later tests would draw on a
            // disposed Graphics.
            MainCtrl.Canvas = g;
            try
            {
                Color outline = ShowLocus.GetColor(ColorPen.NonChoosed);
                Action<double, double> assertOutlineAt = (xmm, ymm) =>
                {
                    // Clearing to black means the outline colour at the pixel can only come from
                    // this drawing.
                    g.Clear(Color.Black);
                    host.Ctrl.RefreshShow();
                    Assert.Equal(outline.ToArgb(), bmp.GetPixel(X(xmm), Y(ymm)).ToArgb());
                };
                assertOutlineAt(150, 100);      // bottom edge of piece 1
                // 250,150 mm lies between the two pieces.
                Assert.NotEqual(outline.ToArgb(), bmp.GetPixel(X(250), Y(150)).ToArgb());

                // The fitted positions are kept to compare after WholeShow.
                int fitX = X(150), fitY = Y(100), mx = X(150), my = Y(150), width = X(200) - X(100);
                double atX = MainCtrl.ScreenToUser_XPos(mx), atY = MainCtrl.ScreenToUser_YPos(my);
                host.Ctrl.MouseZoomIn(mx, my);
                Assert.Equal(atX, MainCtrl.ScreenToUser_XPos(mx), 6);
                Assert.Equal(atY, MainCtrl.ScreenToUser_YPos(my), 6);
                // One zoom step scales by 1.5; a pixel either way allows for rounding.
                Assert.InRange(X(200) - X(100), width * 1.5 - 1, width * 1.5 + 1);
                assertOutlineAt(150, 100);

                int x0 = X(150), y0 = Y(100);
                host.Ctrl.MouseTrans(30, -20);
                // Panning moves the mapping by exactly the pixel delta, with the same sign on both
                // axes.
                Assert.Equal(new[] { x0 + 30, y0 - 20 }, new[] { X(150), Y(100) });
                assertOutlineAt(150, 100);

                host.Ctrl.WholeShow();
                Assert.Equal(new[] { fitX, fitY }, new[] { X(150), Y(100) });
            }
            finally { MainCtrl.Canvas = null; }

            // print: scale min(700/400, 500/200) = 1.75, x = X*1.75 + 20, y = 550 - (500-200*1.75)/2 - Y*1.75
            g.Clear(Color.White);
            host.Ctrl.Print_RefreshShow(g, 20, 0, 700, 500, 550);
            // x = 150 * 1.75 = 262.5 and y = 550 - (500 - 350) / 2 - 100 * 1.75 = 475 - 175.
            Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(20 + 262, 475 - 175).ToArgb());   // bottom edge of piece 1 at x 150
            // 250 * 1.75 = 437.5 and 150 * 1.75 = 262.5.
            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(20 + 437, 475 - 262).ToArgb());   // between the pieces

            // into 600 x 300 above y 360: scale 1.5, centred on ylen, y = 360 - Y*1.5; a residual line goes on g, not the (null) screen canvas
            g.Clear(Color.White);
            // ResidualLines is static and is set back to null in finally.
            MainCtrl.ResidualLines = new AllResidualCloth();
            MainCtrl.ResidualLines.AllResidualClothLines.Add(new OneResidualClothLine());
            MainCtrl.ResidualLines.AllResidualClothLines[0].ADirResidualClothLine.Add(new OnePartResidualLine
                { StartPoint = new MarkEditCtrl.Point { X = 250, Y = 120 }, EndPoint = new MarkEditCtrl.Point { X = 250, Y = 180 } });
            try { host.Ctrl.Print_RefreshShow(g, 20, 0, 600, 300, 360); }
            finally { MainCtrl.ResidualLines = null; }
            // 150 * 1.5 = 225 and 100 * 1.5 = 150.
            Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(20 + 225, 360 - 150).ToArgb());   // bottom edge of piece 1 at x 150
            // 250 * 1.5 = 375 and 150 * 1.5 = 225.
            Assert.Equal(Color.Green.ToArgb(), bmp.GetPixel(20 + 375, 360 - 225).ToArgb());   // residual line at 250,150
        }
    }

    // Choosing pieces by buttons, by a click on the outline, by a rectangle, and choosing points.
    [Fact]
    public void Choose_PiecesAndPoints()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            MainCtrl ctrl = host.Ctrl;
            ctrl.AllChoose();
            Assert.Equal(2, ctrl.LocusChoosedNum);
            ctrl.CancelChoose();
            Assert.Equal(0, ctrl.LocusChoosedNum);

            // Equal start and end points make this a click rather than a rectangle.
            ctrl.ChooseClick(X(300), Y(150), X(300), Y(150));       // left edge of piece 2
            Assert.Equal(1, ctrl.LocusChoosedNum);
            Assert.True(Host.Data.LocusList[1].Choosed);
            ctrl.InvertChoose();
            Assert.True(Host.Data.LocusList[0].Choosed && !Host.Data.LocusList[1].Choosed);

            ctrl.CancelChoose();
            // 250..450 x 90..250 mm surrounds piece 2 (300..400 x 100..200) but not piece 1.
            ctrl.ChooseClick(X(250), Y(90), X(450), Y(250));        // dragged rectangle around piece 2
            Assert.Equal(1, ctrl.LocusChoosedNum);
            Assert.True(Host.Data.LocusList[1].Choosed);
            // Unlike ChooseClick, this passes the values without the X/Y mapping, and the
            // rectangle covers both pieces.
            ctrl.RectChoose(50, 50, 450, 250);
            Assert.Equal(2, ctrl.LocusChoosedNum);

            ctrl.CancelChoose();
            // Piece 1 is chosen before switching to point mode.
            ctrl.ChooseClick(X(150), Y(150), X(150), Y(150));
            MainCtrl.CurChooseType = ChooseType.Point;
            try
            {
                // 3 pixels off the corner must still fall within the pick distance.
                ctrl.ChooseClick(X(200) + 3, Y(200) - 3, X(200) + 3, Y(200) - 3);   // near the corner 200,200 of piece 1
                Assert.Equal(1, ctrl.PointChoosedNum);
                // The square runs 100,100, then 200,100, then 200,200, so index 2 is that corner.
                Assert.True(Host.Data.LocusList[0].PosList[0].PosList[2].Choosed);
                ctrl.CancelChoose();
                Assert.Equal(0, ctrl.PointChoosedNum);
            }
            finally { MainCtrl.CurChooseType = ChooseType.Piece; }
        }
    }

    // Figures of the chosen piece and of the file.
    [Fact]
    public void Info_OfPieceAndFile()
    {
        using (Host host = new Host())
        {
            Assert.True(host.Ctrl.GetMarkData(host.Write("a.mark", MarkText), "a.mark"));
            MainCtrl ctrl = host.Ctrl;
            ctrl.ChooseClick(X(150), Y(150), X(150), Y(150));
            int num = 0, knife = 0, points = 0, poles = 0; double len = 0, wid = 0;
            Assert.True(ctrl.Mode_Show_Piece_Info(ref num, ref len, ref wid, ref knife, ref points, ref poles));
            // Piece 1 has five points counting the closing one; its two punches are M43 and M47.
            Assert.Equal(new[] { 1, 1, 5, 2 }, new[] { num, knife, points, poles });
            Assert.Equal(new[] { 100.0, 100.0 }, new[] { len, wid });

            // file figures in cm: box 300 x 100 mm, cut length 400 + 200 + 141.42 mm; utilization = piece area / box area
            Assert.Equal("a.mark", ctrl.Print_FileName);
            // 300 mm and 100 mm give 30.00 and 10.00 cm. The triangle is 100 + 100 + 141.42 mm,
            // and with the 400 mm square the total is 741.42 mm, or 74.14 cm.
            Assert.Equal(new[] { "30.00", "10.00", "2", "74.14" },
                         new[] { ctrl.Print_Width, ctrl.Print_Height, ctrl.Print_PieceNum, ctrl.Print_Circumference });
            // 10000 + 5000 mm² of pieces over a 300 x 100 mm box gives 50.00.
            Assert.Equal((15000.0 * 100 / 30000).ToString("0.00"), ctrl.Print_Utilization);
            Assert.True(ctrl.IsOpenFile && ctrl.CanSave);
        }
    }

    // An edit, then undo and redo.
    [Fact]
    public void Rotate_UndoRedo()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            MainCtrl ctrl = host.Ctrl;
            double[] before = Points(Host.Data);
            ctrl.ChooseClick(X(150), Y(150), X(150), Y(150));
            ctrl.PieceRotate(90);
            double[] after = Points(Host.Data);
            Assert.NotEqual(before, after);
            // Piece 1 has five points, so its values are the first 10.
            Assert.Equal(before.Skip(10), after.Skip(10));           // piece 2 stays
            Assert.True(ctrl.CanUndo);
            Assert.False(ctrl.CanRedo);

            ctrl.UnDo();
            Assert.Equal(before, Points(Host.Data));
            Assert.False(ctrl.CanUndo);
            Assert.True(ctrl.CanRedo);

            ctrl.ReDo();
            Assert.Equal(after, Points(Host.Data));
            Assert.True(ctrl.CanUndo);
            Assert.False(ctrl.CanRedo);
        }
    }

    // The move task driven by clicks.
    [Fact]
    public void MoveTask_ByClicks()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            MainCtrl ctrl = host.Ctrl;
            double[] before = Points(Host.Data);
            ctrl.AllChoose();
            ctrl.PieceTrans();
            Assert.Equal(CurrentOperMode.Mode_TransPiece, ctrl.CurOperMode);
            Assert.Equal(0, ctrl.LocusChoosedNum);                  // starting the task drops the choice made before
            ctrl.Task_MouseClick(X(150), Y(150));                   // a click with nothing chosen moves nothing
            Assert.Equal(before, Points(Host.Data));
            // in the move task the host chooses the piece with ChooseClick_TransPiece, then clicks
            Assert.True(ctrl.ChooseClick_TransPiece(X(150), Y(150), X(150), Y(150), false));
            ctrl.Task_MouseClick(X(150), Y(150));
            int sx = X(150), sy = Y(150), ex = X(150) + 40, ey = Y(150) - 20;
            // The expected delta is taken in mm before the clicks, while the view is unchanged.
            double dx = MainCtrl.ScreenToUser_XPos(ex) - MainCtrl.ScreenToUser_XPos(sx);
            double dy = MainCtrl.ScreenToUser_YPos(ey) - MainCtrl.ScreenToUser_YPos(sy);
            ctrl.Task_MouseClick(sx, sy);
            ctrl.Task_MouseClick(ex, ey);

            double[] after = Points(Host.Data);
            // Every x of piece 1 moves by dx and every y by dy.
            for (int i = 0; i < 10; i++)
                Assert.Equal(before[i] + (i % 2 == 0 ? dx : dy), after[i], 6);
            Assert.Equal(before.Skip(10), after.Skip(10));
            Assert.Equal(100 + dx, Host.Data.LocusList[0].B_Rect.MinX, 6);
            Assert.True(ctrl.CanUndo);
            ctrl.UnDo();
            Assert.Equal(before, Points(Host.Data));
        }
    }

    // The copy is deep and keeps the file's figures.
    [Fact]
    public void CopyFileData_IsDeep()
    {
        using (Host host = new Host())
        {
            Assert.True(host.Ctrl.GetMarkData(host.Write("a.mark", MarkText), "a.mark"));
            OneFileData copy = null;
            // copy starts null; CopyFileData fills it through the ref.
            MainCtrl.CopyFileData(Host.Data, ref copy);
            Assert.Equal(Points(Host.Data), Points(copy));
            Assert.Equal(Flags(Host.Data), Flags(copy));
            Assert.Equal(Poles(Host.Data), Poles(copy));
            Assert.Equal(new[] { Host.Data.B_Rect.Width, Host.Data.B_Rect.Height, Host.Data.B_Rect.Circumference },
                         new[] { copy.B_Rect.Width, copy.B_Rect.Height, copy.B_Rect.Circumference });

            string flags = Flags(Host.Data), poles = Poles(Host.Data);
            double[] points = Points(Host.Data);
            LocusPos p = copy.LocusList[0].PosList[0].PosList[3];
            // Every kind of nested item in the copy is changed; the source must keep its own.
            p.Pos.X = 7; p.IVUCutPos.Pos.X = 7; p.RaiseCut = KnifeRaise.raise;
            copy.LocusList[0].PolePosList[0].Pos.X = 7;
            copy.LocusList[0].RLine[0].StartPos.X = 7;
            // Removing a point from the copy must leave the source's list as it was.
            copy.LocusList[1].PosList[0].PosList.RemoveAt(1);
            Assert.Equal(points, Points(Host.Data));
            Assert.Equal(flags, Flags(Host.Data));
            Assert.Equal(poles, Poles(Host.Data));

            // copying a piece into one that holds data replaces its repeat lines
            MainCtrl.CopyLocusData(Host.Data.LocusList[0], copy.LocusList[0]);
            // This only matches again if both the changed pole and the changed repeat line were
            // replaced from the source.
            Assert.Equal(poles, Poles(copy));
        }
    }

    // Error path of opening a mark file: a file that isn't a mark file.
    [Fact]
    public void OpenMark_NotAMarkFile_ShowsFormatError()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            bool ok;
            string oldText = Language.FileFormatError;
            // Language.FileFormatError is static, so it is given a known text for the match and
            // restored in finally.
            Language.FileFormatError = "File format error";
            try
            {
                using (var closer = new DialogCloser(DialogResult.Yes))
                {
                    // A PLT body in a .mark file does not parse as a mark file.
                    ok = host.Ctrl.GetMarkData(host.Write("bad.mark", "IN;PU;PA0,0;PD100,0;"), "bad.mark");
                    Assert.Equal(new[] { "File format error" }, closer.Texts.ToArray());
                }
            }
            finally { Language.FileFormatError = oldText; }
            Assert.False(ok);
            Assert.False(host.Ctrl.IsOpenFile);                     // the old marker was let go before reading
            Assert.False(host.Ctrl.CanUndo);
            // After the failed read, the control still chooses and opens a marker normally.
            host.Ctrl.AllChoose();
            Assert.True(host.OpenPlt());
            Assert.Equal(2, Host.Data.LocusList.Count);
        }
    }
}
