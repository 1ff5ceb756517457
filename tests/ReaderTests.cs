/*
 * Writes small PLT, Gerber, cut, mark and DXF files into a temporary folder and checks that each
 * reader turns them into a OneFileData of pieces with the expected points, bounding boxes, areas,
 * cut directions and markings. The constructor fixes the thread culture and the Gerber data unit
 * before any reader runs, so the decimal text and the coordinate scaling are the same on every
 * machine. Dispose removes the folder again. Two cases drive a reader into showing a message and
 * check the text it shows.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MarkEditCtrl;
using Xunit;

// Each file kind opens into a OneFileData (small files written to a temp folder).
public class ReaderTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the GUID gives every test its own folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "readers-" + Guid.NewGuid().ToString("N"));

    public ReaderTests()
    {
        Directory.CreateDirectory(dir);
        // With the invariant culture, numbers such as 30.5 are read and written with a dot on any
        // machine.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // At 0.1 mm per unit, Gerber X1000 reads as 100, which the Gerber, cut and mark
        // expectations below depend on.
        MachineParaList.DataUnit = CutDataUnit_Enum.MM_10;   // Gerber unit 0.1 mm
    }

    public void Dispose() { Directory.Delete(dir, true); }

    string Write(string name, string text)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    static void AssertPoints(OnePosList part, params double[] xy)
    {
        // xy holds flat x,y pairs, so five points need ten numbers; the count is checked first so
        // a short list fails on the count instead of indexing out of range.
        Assert.Equal(xy.Length / 2, part.PosList.Count);
        for (int k = 0; k < part.PosList.Count; k++)
        {
            Assert.Equal(xy[2 * k], part.PosList[k].Pos.X, 6);
            Assert.Equal(xy[2 * k + 1], part.PosList[k].Pos.Y, 6);
        }
    }

    static void AssertRect(bound_Rect r, double minX, double maxX, double minY, double maxY)
    {
        // Width and Height are compared with maxX-minX and maxY-minY, so the box's derived sides
        // must agree with its edges.
        Assert.Equal(new[] { minX, maxX, minY, maxY, maxX - minX, maxY - minY },
                     new[] { r.MinX, r.MaxX, r.MinY, r.MaxY, r.Width, r.Height });
    }

    [Fact]
    public void Plt_TwoPieces_InMm_WithBoxAreaAndDirection()
    {
        // 40 plotter units per mm; a multi-point PD stroke ends a piece. Piece 1 counter-clockwise, piece 2 clockwise.
        string path = Write("two.plt", "IN;PD0,0,0,0;PU;PA4000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000;PD0,0,0,0;" +
                                       "PU;PA12000,4000;PD12000,6000;PD16000,6000;PD16000,4000;PD12000,4000;PD0,0,0,0;PU;SP0;");
        // At 40 units per mm, PA4000,4000 becomes (100,100) and PA16000,6000 becomes (400,150).
        OneFileData fd = PLTReader.ReadPLTFile(path, "two.plt");

        Assert.Equal(2, fd.LocusList.Count);
        Assert.Equal("two.plt", fd.FileNameOnly);
        OneLocus a = fd.LocusList[0], b = fd.LocusList[1];
        // The PD0,0,0,0 strokes add no points: each outline starts at its PA position and closes
        // back on it.
        AssertPoints(a.PosList[0], 100, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        AssertPoints(b.PosList[0], 300, 100, 300, 150, 400, 150, 400, 100, 300, 100);
        AssertRect(fd.B_Rect, 100, 400, 100, 200);
        AssertRect(b.B_Rect, 300, 400, 100, 150);
        // The centre X is the middle of the box, (300+400)/2 = 350.
        Assert.Equal(350, b.CenterPos.X, 6);
        // 700 is not the box's 2*(300+100) = 800; it equals the outline of piece 1 (4*100) plus
        // that of piece 2 (2*(100+50)).
        Assert.Equal(700, fd.B_Rect.Circumference, 6);
        // The areas are 100 x 100 = 10000 for the square and 100 x 50 = 5000 for the rectangle.
        Assert.Equal(10000, a.Area, 6);
        Assert.Equal(5000, b.Area, 6);
        // With y pointing up, piece 1 runs right, up, left, down (counter-clockwise) and piece 2
        // runs up, right, down, left (clockwise).
        Assert.Equal(Direction.CCW, a.PosList[0].CutDir);
        Assert.Equal(Direction.CW, b.PosList[0].CutDir);
        // corners: a square turns 90° left at every point, the closing point included
        Assert.Equal(100, a.PosList[0].PosList[0].LineDis, 6);
        Assert.Equal(90, a.PosList[0].PosList[1].AbsCorner, 6);
        Assert.All(a.PosList[0].PosList, p => Assert.Equal(90, p.RelCorner, 6));

        // a file that ends on a pen-down, with no pen-up after it, still opens
        string open = Write("open.plt", "IN;PD0,0,0,0;PU;PA4000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000");
        // ReadOrigionPLTFile takes only the path and is checked on the same unterminated file.
        Assert.Single(PLTReader.ReadPLTFile(open, "open.plt").LocusList);
        Assert.Single(PLTReader.ReadOrigionPLTFile(open).LocusList);
    }

    [Fact]
    public void Gerber_NotchAndPunch_AndCutFileOfTwoPieces()
    {
        // unit 0.1 mm; M19 gives the end of the I notch of the point before it; M43 a punch
        string path = Write("notch.gbr", "H1*N1*D2*X1000Y1000*M14*X1500Y1000*M19*X1500Y1050*X2000Y1000*" +
                                         "X2000Y2000*X1000Y2000*X1000Y1000*M15*M43*X1500Y1500*M0*");
        // The notch end (150,105) is kept on the notch point and not added to the outline, so the
        // outline has six points.
        OneFileData fd = GBRReader.ReadGBRFile(path, "notch.gbr", 0);

        OneLocus piece = Assert.Single(fd.LocusList);
        AssertPoints(piece.PosList[0], 100, 100, 150, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        LocusPos notch = piece.PosList[0].PosList[1];
        Assert.Equal(PointType.ICutpos, notch.Pointtype);
        Assert.Equal(150, notch.IVUCutPos.Pos.X, 6);
        Assert.Equal(105, notch.IVUCutPos.Pos.Y, 6);
        // CutLen 5 is the notch length, 105 - 100.
        Assert.Equal(5, notch.IVUCutPos.CutLen, 6);
        Assert.Equal(PointType.Locuspos, piece.PosList[0].PosList[2].Pointtype);
        PolePos punch = Assert.Single(piece.PolePosList);
        // M43 followed by X1500Y1500 gives one punch at (150,150), inside the square.
        Assert.Equal(new[] { 150.0, 150.0 }, new[] { punch.Pos.X, punch.Pos.Y });
        Assert.Equal(10000, piece.Area, 6);

        // a cut file is the cutter's Gerber data
        string cut = Write("job.cut", "H1*N1*D2*X0Y0*M14*X1000Y0*X1000Y500*X0Y0*M15*" +
                                      "N2*D2*X2000Y0*M14*X2000Y500*X3000Y500*X2000Y0*M15*M0*");
        // ReadCutFile takes only the path and still fills FileNameOnly from it.
        OneFileData cd = CutReader.ReadCutFile(cut);
        Assert.Equal(2, cd.LocusList.Count);
        Assert.Equal("job.cut", cd.FileNameOnly);
        // N2 starts the second piece: (200,0) up to (200,50), right to (300,50) and back to the
        // start is clockwise, while piece 1's right-then-up triangle is counter-clockwise.
        AssertPoints(cd.LocusList[1].PosList[0], 200, 0, 200, 50, 300, 50, 200, 0);
        Assert.Equal(Direction.CCW, cd.LocusList[0].PosList[0].CutDir);
        Assert.Equal(Direction.CW, cd.LocusList[1].PosList[0].CutDir);
        AssertRect(cd.B_Rect, 0, 300, 0, 50);
    }

    [Fact]
    public void MarkFile_PiecesPartsFlagsPunchesRepeatAndResidualLines()
    {
        string path = Write("m.mark",
            "HMark*G71*N1*M15*D2*X1000Y1000P1*M14*X2000Y1000P2*X2000Y2000P3*X1000Y2000*M19*X1050Y1950*X1000Y1000*" +
            "M15*D2*X1200Y1200*M14*X1500Y1200*X1500Y1500*X1200Y1200*" +
            "X1500Y1500M43*X1600Y1600M47*X1000Y1000M50*X2000Y1000M51*" +
            "N2*M15*D2*X3000Y1000*M14*X4000Y1000*X4000Y2000*X3000Y1000*M0*" +
            "OCX*X2500Y0,X2500Y1000*CX*X2500Y1000,X2500Y2000*OCX*X2500Y2000,X2500Y2500*C0");
        AllResidualCloth residual = null;
        // residual goes in as null and is filled by the reader through the ref argument.
        OneFileData fd = MarkReader.ReadMarkFile(path, "m.mark", ref residual);

        Assert.Equal(2, fd.LocusList.Count);
        OneLocus a = fd.LocusList[0];
        // The second M15 D2 group inside N1 adds a second outline to the same piece, not a new
        // piece.
        Assert.Equal(2, a.PosList.Count);
        AssertPoints(a.PosList[0], 100, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        AssertPoints(a.PosList[1], 120, 120, 150, 120, 150, 150, 120, 120);
        var p = a.PosList[0].PosList;
        Assert.True(p[0].CutDown);
        // P1, P2 and P3 after a point give auto, raise and notraise; the fourth point has no P and
        // reads as auto.
        Assert.Equal(new[] { KnifeRaise.auto, KnifeRaise.raise, KnifeRaise.notraise, KnifeRaise.auto },
                     new[] { p[0].RaiseCut, p[1].RaiseCut, p[2].RaiseCut, p[3].RaiseCut });
        // M19 after (100,200) makes that point a notch that ends at X1050Y1950, which is
        // (105,195).
        Assert.Equal(PointType.ICutpos, p[3].Pointtype);
        Assert.Equal(105, p[3].IVUCutPos.Pos.X, 6);
        Assert.Equal(195, p[3].IVUCutPos.Pos.Y, 6);

        Assert.Equal(2, a.PolePosList.Count);
        // M43 gives a Circle of size Small, and M47 a Square of size Median at (160,160).
        Assert.Equal(PoleType.Circle, a.PolePosList[0].PoleType);
        Assert.Equal(PoleSize.Small, a.PolePosList[0].PoleSize);
        Assert.Equal(PoleType.Square, a.PolePosList[1].PoleType);
        Assert.Equal(PoleSize.Median, a.PolePosList[1].PoleSize);
        Assert.Equal(160, a.PolePosList[1].Pos.X, 6);

        // The points marked M50 and M51 make one repeat line from (100,100) to (200,100).
        RepeatLine r = Assert.Single(a.RLine);
        Assert.Equal(new[] { 100.0, 100, 200, 100 }, new[] { r.StartPos.X, r.StartPos.Y, r.EndPos.X, r.EndPos.Y });

        AssertPoints(fd.LocusList[1].PosList[0], 300, 100, 400, 100, 400, 200, 300, 100);
        // N2's triangle is half of 100 x 100, which is 5000.
        Assert.Equal(5000, fd.LocusList[1].Area, 6);
        AssertRect(fd.B_Rect, 100, 400, 100, 200);

        // The OCX, CX and OCX segments after M0 form one X line of three parts, with OCX read as
        // outer and CX as inner; the middle part ends at X2500Y2000, which is Y 200.
        OneResidualClothLine line = Assert.Single(residual.AllResidualClothLines);
        Assert.Equal("X", line.direction);
        Assert.Equal(3, line.ADirResidualClothLine.Count);
        Assert.Equal(new[] { ResidualInnerOuter.outer, ResidualInnerOuter.inner, ResidualInnerOuter.outer },
                     line.ADirResidualClothLine.ConvertAll(s => s.InnerOrOuter).ToArray());
        Assert.Equal(200, line.ADirResidualClothLine[1].EndPoint.Y, 6);
    }

    [Fact]
    public void Dxf_PolylinesBecomePieces()
    {
        // Group codes and values sit on alternating lines, with 10 and 20 carrying x and y; the
        // format always keeps one decimal, so 0 is written as 0.0 and 30.5 stays 30.5.
        string Vertex(double x, double y) => string.Format(CultureInfo.InvariantCulture, "0\nVERTEX\n8\n0\n10\n{0:0.0##}\n20\n{1:0.0##}\n", x, y);
        string text = "0\nSECTION\n2\nENTITIES\n" +
            "0\nPOLYLINE\n8\n0\n66\n1\n" + Vertex(0, 0) + Vertex(50, 0) + Vertex(50, 50) + Vertex(0, 50) + Vertex(0, 0) + "0\nSEQEND\n" +
            "0\nPOLYLINE\n8\n0\n66\n1\n" + Vertex(60, 0) + Vertex(60, 30.5) + Vertex(90, 0) + Vertex(60, 0) + "0\nSEQEND\n" +
            "0\nENDSEC\n0\nEOF\n";
        OneFileData fd = DxfFileReader.ReadDxfFile(Write("a.dxf", text.Replace("\n", "\r\n")));

        Assert.Equal(2, fd.LocusList.Count);
        // SerialNum counts the pieces from 1, in file order.
        Assert.Equal(new[] { 1, 2 }, new[] { fd.LocusList[0].SerialNum, fd.LocusList[1].SerialNum });
        AssertPoints(fd.LocusList[0].PosList[0], 0, 0, 50, 0, 50, 50, 0, 50, 0, 0);
        AssertPoints(fd.LocusList[1].PosList[0], 60, 0, 60, 30.5, 90, 0, 60, 0);
        Assert.Equal(2500, fd.LocusList[0].Area, 6);
        // (60,0) up to (60,30.5) and then down to (90,0) is clockwise.
        Assert.Equal(Direction.CW, fd.LocusList[1].PosList[0].CutDir);
        AssertRect(fd.B_Rect, 0, 90, 0, 50);

        // a file of one line is no DXF file: the reader says so and gives no data
        using (var closer = new DialogCloser())
        {
            // A lone "0" line gives null, and exactly one message text is collected.
            Assert.Null(DxfFileReader.ReadDxfFile(Write("one.dxf", "0")));
            Assert.Single(closer.Texts);
        }
    }

    [Fact]
    public void MalformedMarkFile_ShowsFormatError_AndGivesNull()
    {
        // NotMark stands where the valid mark file has its HMark header.
        string path = Write("bad.mark", "NotMark*N1*D2*X0Y0*");
        // The shared text is set to a known value so the shown text can be compared, and it is
        // restored in finally so later tests see the old one.
        string oldText = Language.FileFormatError, shown = null;
        Language.FileFormatError = "File format error";
        // the reader shows a modal MessageBoxMy: a timer (run by its modal loop) reads and closes it
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // The first MessageBoxMy found is read and closed, and closing it ends its modal loop
            // so the reader can return.
            foreach (Form f in Application.OpenForms)
                if (f is MessageBoxMy box) { shown = box.ShowText; box.Close(); break; }
        };
        timer.Start();
        try
        {
            AllResidualCloth residual = null;
            Assert.Null(MarkReader.ReadMarkFile(path, "bad.mark", ref residual));
        }
        finally
        {
            timer.Dispose();
            Language.FileFormatError = oldText;
        }
        // shown stays null if the timer never found a box, and this check then fails.
        Assert.Equal("File format error", shown);
    }
}
