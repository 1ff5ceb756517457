/*
 * Tests that drive the marker-editing control through a Host wrapper, feeding it markers written
 * as PLT text built from square outlines in millimetres. Each test opens a marker with OpenPlt,
 * calls Reset to clear the static mode fields on MainCtrl, chooses pieces by screen clicks or
 * rectangles, runs one tool and then checks Host.Data.LocusList, CanUndo and the message texts
 * collected by a DialogCloser. MainCtrl modes, Language texts and MachineParaList values are
 * static and shared between tests, so tests that change them set and restore them around the call.
 * Tools that run on a worker thread are awaited with WaitFor, which keeps pumping the message
 * queue.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MarkEditCtrl;
using Xunit;
using SortOrder = MarkEditCtrl.SortOrder;

/// <summary>
/// Cutting order and path, repeated cuts, residual-cloth lines, new pieces
/// from shapes, spline, measuring, simulation and empty-run pieces.
/// </summary>
public class MarkerToolTests
{
    // ---- marker building: squares in mm, written as PLT (40 units a mm) ----

    private static string Ring(double x0, double y0, double x1, double y1)
    {
        // Converts mm to PLT units by multiplying by 40 and rounding, so 100 mm becomes 4000 and
        // 12.5 mm becomes 500.
        Func<double, int> u = v => (int)Math.Round(v * 40);
        // Pen up, an absolute move to the first corner, then four pen-down moves round the corners
        // back to the start, so each ring is a closed outline of five points;
        // Ring(100,100,300,300) gives
        // PA4000,4000;PD12000,4000;PD12000,12000;PD4000,12000;PD4000,4000.
        return string.Format("PU;PA{0},{1};PD{2},{1};PD{2},{3};PD{0},{3};PD{0},{1};",
            u(x0), u(y0), u(x1), u(y1));
    }

    /// <summary>One piece a ring list: pieces separated as the PLT reader separates them.</summary>
    private static string Plt(params string[] pieces)
    {
        // A zero-length pen-down at the origin opens the marker and follows every argument, so
        // each argument becomes one piece; rings joined into a single argument become several
        // lines of one piece, as the two-line tests rely on.
        StringBuilder sb = new StringBuilder("IN;PD0,0,0,0;");
        foreach (string p in pieces) sb.Append(p).Append("PD0,0,0,0;");
        return sb.Append("PU;SP0;").ToString();
    }

    /// <summary>
    /// Truncates the screen position to whole pixels, so a click can miss the mm point by up to one
    /// pixel in each direction.
    /// </summary>
    private static int Sx(double mm) { return (int)MainCtrl.UserToScreen_XPos(mm); }
    private static int Sy(double mm) { return (int)MainCtrl.UserToScreen_YPos(mm); }

    /// <summary>Clicks a screen point while the control is idle, as the host does (ChooseClick).</summary>
    private static void Choose(Host host, double x, double y)
    {
        // The same point is given as both corners of the choosing rectangle, so the call acts as a
        // single click rather than a drag.
        host.Ctrl.ChooseClick(Sx(x), Sy(y), Sx(x), Sy(y));
    }

    /// <summary>
    /// Polls every 20 ms until done is true or the timeout (10 s by default) runs out, calling
    /// Application.DoEvents so that work the control posts back to the UI thread can finish. The
    /// final call to done decides the result, so a late success still counts.
    /// </summary>
    private static bool WaitFor(Func<bool> done, int ms = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
        return done();
    }

    /// <summary>Gives the message texts the tests compare a value (they are null until a language is read).</summary>
    private sealed class Texts : IDisposable
    {
        /// <summary>
        /// The current texts are kept when the object is built, so Dispose can put them back and
        /// the static Language state does not leak into other tests.
        /// </summary>
        private readonly string a = Language.SelectPiece, b = Language.CloseManually,
            c = Language.OperationMeaningless, d = Language.DeleteRepeatLine;
        public Texts()
        {
            // Sets non-null texts so that assertions comparing closer.Texts with Language fields
            // compare real strings.
            Language.SelectPiece = "select a piece"; Language.CloseManually = "close manually";
            Language.OperationMeaningless = "meaningless"; Language.DeleteRepeatLine = "no repeat line";
        }
        public void Dispose()
        {
            Language.SelectPiece = a; Language.CloseManually = b;
            Language.OperationMeaningless = c; Language.DeleteRepeatLine = d;
        }
    }

    /// <summary>
    /// Clears the static operation mode, the progress and the choose type. A previous test can
    /// leave these set, which would change how later clicks are read, so call this after OpenPlt
    /// and before any choosing.
    /// </summary>
    private static void Reset()
    {
        MainCtrl.curOperMode = CurrentOperMode.Space;
        MainCtrl.curOperProgress = CurrentOperProgress.Space;
        MainCtrl.CurChooseType = MainCtrl.ChooseType.Piece;
    }

    // ---- cutting order and path ----

    [Fact]
    public void PieceSort_OrdersTheChosenPiecesByArea()
    {
        using (Host host = new Host())
        {
            // piece 1 (big, 200 x 200) before piece 2 (small, 50 x 50)
            Assert.True(host.OpenPlt(Plt(Ring(100, 100, 300, 300), Ring(400, 100, 450, 150))));
            Reset();
            host.Ctrl.AllChoose();
            // SmallToBig puts the 50 x 50 piece (MinX 400) first. SerialNum still reads 1, 2
            // afterwards, so serial numbers follow the new position and not the piece.
            host.Ctrl.PieceSort(SortOrder.SmallToBig);
            Assert.Equal(400, Host.Data.LocusList[0].B_Rect.MinX, 3);
            Assert.Equal(new[] { 1, 2 }, Host.Data.LocusList.Select(l => l.SerialNum));
            Assert.True(host.Ctrl.CanUndo);

            host.Ctrl.AllChoose();
            host.Ctrl.PieceSort(SortOrder.BigToSmall);
            Assert.Equal(100, Host.Data.LocusList[0].B_Rect.MinX, 3);

            // the least-empty-run order with no piece chosen leaves the order as it is
            host.Ctrl.CancelChoose();
            // With nothing chosen, the least-empty-run order leaves the big piece (MinX 100)
            // first.
            host.Ctrl.PieceSort(SortOrder.MoveCutLeastDis);
            Assert.Equal(100, Host.Data.LocusList[0].B_Rect.MinX, 3);
        }
    }

    [Fact]
    public void ManualSort_ClickedOrderBecomesTheCuttingOrder()
    {
        using (Host host = new Host())
        {
            // The default marker holds two squares, 100..200 and 300..400 in x, so (150,150) hits
            // piece 1 and (350,150) hits piece 2.
            Assert.True(host.OpenPlt());
            Reset();
            host.Ctrl.PieceSort(SortOrder.ManualSort);
            Assert.Equal(CurrentOperMode.Mode_ManualSort, host.Ctrl.CurOperMode);
            host.Ctrl.Task_MouseClick(Sx(350), Sy(150));   // piece 2 first
            host.Ctrl.Task_MouseClick(Sx(150), Sy(150));   // then piece 1
            // Enter applies the clicked order: piece 2 (MinX 300) moves to index 0, serial numbers
            // are renumbered 1, 2, the mode returns to Space and the choice is cleared.
            host.Ctrl.ManualSortTask_Enter();
            Assert.Equal(300, Host.Data.LocusList[0].B_Rect.MinX, 3);
            Assert.Equal(100, Host.Data.LocusList[1].B_Rect.MinX, 3);
            Assert.Equal(new[] { 1, 2 }, Host.Data.LocusList.Select(l => l.SerialNum));
            Assert.Equal(CurrentOperMode.Space, host.Ctrl.CurOperMode);
            Assert.Equal(0, host.Ctrl.LocusChoosedNum);
        }
    }

    [Fact]
    public void PartManualSort_ClickedPartsAreCutInThatOrder()
    {
        using (Host host = new Host())
        {
            // one piece of two lines: 100..300 and 350..400
            Assert.True(host.OpenPlt(Plt(Ring(100, 100, 300, 300) + Ring(350, 150, 400, 200))));
            // The two rings passed in one argument form one piece with two lines, the outline
            // first.
            Assert.Equal(2, Host.Data.LocusList[0].PosList.Count);
            Reset();
            host.Ctrl.Part_ManualSortTask_Start();
            Assert.Equal(CurrentOperMode.Part_PartSort, host.Ctrl.CurOperMode);
            // the host chooses the piece with a drawn rectangle (clicking into a piece of two
            // lines needs a GDI+ region union that libgdiplus refuses)
            host.Ctrl.ChooseClick(Sx(90), Sy(90), Sx(410), Sy(310));
            // After this click inside the chosen piece the choose type is PartLine, so the
            // following clicks pick lines, not pieces.
            host.Ctrl.Task_MouseClick(Sx(250), Sy(250));
            Assert.Equal(MainCtrl.ChooseType.PartLine, MainCtrl.CurChooseType);
            // (375,200) lies on the top edge of the small ring and (200,300) on the top edge of
            // the outline.
            host.Ctrl.Task_MouseClick(Sx(375), Sy(200));   // the second line first
            host.Ctrl.Task_MouseClick(Sx(200), Sy(300));   // then the outline
            host.Ctrl.Part_ManualSortTask_Enter();
            Assert.Equal(350, Host.Data.LocusList[0].PosList[0].PosList[0].Pos.X, 3);
            Assert.Equal(100, Host.Data.LocusList[0].PosList[1].PosList[0].Pos.X, 3);
            Assert.Equal(CurrentOperMode.Space, host.Ctrl.CurOperMode);
        }
    }

    [Fact]
    public void PathPlanning_CutsFromStartThroughMidToEnd()
    {
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            Assert.True(host.OpenPlt());
            Reset();
            Choose(host, 150, 150);
            // With exactly one piece chosen, the first call switches to choosing points, beginning
            // with the start point.
            host.Ctrl.PathPlanning();
            Assert.Equal(PathPlanningTask.StartPos, MainCtrl.curPathPlanningTask);
            Assert.Equal(MainCtrl.ChooseType.Point, MainCtrl.CurChooseType);
            // The three points are corners of square 1 (100..200), clicked in the order start,
            // end, through.
            Choose(host, 200, 100);   // start
            Choose(host, 200, 200);   // end
            Choose(host, 100, 200);   // through
            // The second call moves on to the OK/Cancel prompt, and PathPlanningExcute then
            // carries out the planning.
            host.Ctrl.PathPlanning();
            Assert.Equal(Info.PutIn_PathPlanningOKCancel, MainCtrl.curInfo);
            host.Ctrl.CutOrder = 1;
            host.Ctrl.PathPlanningExcute();

            var parts = Host.Data.LocusList[0].PosList;
            Assert.Equal(2, parts.Count);
            var path = parts[0].PosList;
            Assert.Equal(new[] { 200.0, 100.0 }, new[] { path[0].Pos.X, path[0].Pos.Y });
            Assert.Equal(new[] { 200.0, 200.0 }, new[] { path.Last().Pos.X, path.Last().Pos.Y });
            Assert.Contains(path, q => q.Pos.X == 100 && q.Pos.Y == 200);
            Assert.Equal(new[] { 200.0, 100.0, 200.0, 200.0 },
                parts[1].PosList.SelectMany(q => new[] { q.Pos.X, q.Pos.Y }));
            Assert.Equal(CurrentOperMode.Space, host.Ctrl.CurOperMode);
            Assert.Empty(closer.Texts);
        }
    }

    [Fact]
    public void PathPlanning_WithoutOnePieceChosen_AsksForAPiece()
    {
        using (new Texts())
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            Assert.True(host.OpenPlt());
            Reset();
            // With nothing chosen, the call only asks for a piece and shows no message.
            host.Ctrl.PathPlanning();                       // nothing chosen: asks for the piece
            Assert.Equal(Info.PutIn_PathPlanningPiece, MainCtrl.curInfo);
            Choose(host, 150, 150);
            Choose(host, 350, 150);
            // With two pieces chosen, the call shows SelectPiece, clears the choice and leaves the
            // task at ChooseNum.
            host.Ctrl.PathPlanning();                       // two pieces: refused
            Assert.Equal(new[] { Language.SelectPiece }, closer.Texts);
            Assert.Equal(0, host.Ctrl.LocusChoosedNum);
            Assert.Equal(PathPlanningTask.ChooseNum, MainCtrl.curPathPlanningTask);
            // Cancelling while a planning is still open shows CloseManually as the last message.
            host.Ctrl.CancelCurOper();                      // a planning left open says so
            Assert.Equal(Language.CloseManually, closer.Texts.Last());
        }
    }

    [Fact]
    public void PartOrderChange_MarksTheChosenLineAsOuterLine()
    {
        using (new Texts())
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            // Piece 1 has two lines (the outline and the small ring); piece 2 is a single square
            // at 500..600.
            Assert.True(host.OpenPlt(Plt(Ring(100, 100, 300, 300) + Ring(350, 150, 400, 200), Ring(500, 100, 600, 200))));
            Reset();
            host.Ctrl.ChooseClick(Sx(90), Sy(90), Sx(410), Sy(310));
            // The first call with a piece chosen switches to choosing a point.
            host.Ctrl.PartOrderChange();
            Assert.Equal(MainCtrl.ChooseType.Point, MainCtrl.CurChooseType);
            Choose(host, 400, 200);                          // a point of the second line
            host.Ctrl.PartOrderChange();
            // The second call marks only the line holding that point as ManualOuterLine, and the
            // change can be undone.
            Assert.Equal(ManualInnerOuterLine.ManualOuterLine, Host.Data.LocusList[0].PosList[1].ManualIOLine);
            Assert.NotEqual(ManualInnerOuterLine.ManualOuterLine, Host.Data.LocusList[0].PosList[0].ManualIOLine);
            Assert.True(host.Ctrl.CanUndo);
            Assert.Empty(closer.Texts);

            // a piece of one line: nothing to order
            host.Ctrl.CancelChoose();
            Choose(host, 550, 150);
            host.Ctrl.PartOrderChange();
            // A single-line piece gives OperationMeaningless and the mode goes back to Space.
            Assert.Equal(new[] { Language.OperationMeaningless }, closer.Texts);
            Assert.Equal(CurrentOperMode.Space, host.Ctrl.CurOperMode);
        }
    }

    [Fact]
    public void AutoYouHua_SortsAndRemovesTheSharedEdgeOnItsThread()
    {
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            // the right piece first in the file, the two share the edge x = 200
            Assert.True(host.OpenPlt(Plt(Ring(200, 100, 300, 200), Ring(100, 100, 200, 200))));
            Reset();
            var progress = new System.Collections.Concurrent.ConcurrentQueue<int>();
            // The progress callback may be called from the worker thread, so the values go into a
            // thread-safe queue.
            host.Ctrl.jindutiao = v => progress.Enqueue(v);
            // The call returns before the work ends, so the test waits until undo is available and
            // Dealing is false.
            host.Ctrl.AutoYouHua();
            Assert.True(WaitFor(() => host.Ctrl.CanUndo && !ShowMsg_DealDataClass.Dealing));
            Assert.Equal(100, Host.Data.LocusList[0].B_Rect.MinX, 3);   // sorted left to right
            // the shared edge is cut once: the second piece keeps no segment on x = 200 from y 100 to 200
            var second = Host.Data.LocusList[1].PosList.SelectMany(pl => pl.PosList.Zip(pl.PosList.Skip(1), (a, b) => new[] { a, b }));
            Assert.DoesNotContain(second, e => e[0].Pos.X == 200 && e[1].Pos.X == 200);
            Assert.NotEmpty(progress);
            Assert.Empty(closer.Texts);
        }
    }

    // ---- repeated and close cuts ----

    private static string TwoNeighbours = Plt(Ring(100, 100, 200, 200), Ring(200, 100, 300, 200));

    private static bool HasEdgeOn200(OneLocus l)
    {
        // True only when some line has two consecutive points both on x = 200 with different y,
        // that is a vertical segment on that line; a single point touching x = 200 does not count.
        return l.PosList.Any(pl => pl.PosList.Zip(pl.PosList.Skip(1), (a, b) => a.Pos.X == 200 && b.Pos.X == 200 && a.Pos.Y != b.Pos.Y).Any(x => x));
    }

    [Fact]
    public void CalAvoidRepeatCut_RemovesTheSharedEdgeFromOnePiece()
    {
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            Assert.True(host.OpenPlt(TwoNeighbours));
            Reset();
            host.Ctrl.AllChoose();
            // The first piece keeps the shared edge. The second loses it and is left with 4
            // points, the five-point ring minus the closing edge, as an open run.
            host.Ctrl.CalAvoidRepeatCut(true, false);
            Assert.True(HasEdgeOn200(Host.Data.LocusList[0]));
            Assert.False(HasEdgeOn200(Host.Data.LocusList[1]));
            Assert.Equal(4, Host.Data.LocusList[1].PosList[0].PosList.Count);
            Assert.True(host.Ctrl.CanUndo);

            // on its thread, merged: the two pieces become one, the shared edge a line of its own
            host.Ctrl.UnDo();
            host.Ctrl.AllChoose();
            host.Ctrl.CalAvoidRepeatCut_HeBing(true, true);
            Assert.True(WaitFor(() => Host.Data.LocusList.Count == 1 && !ShowMsg_DealDataClass.Dealing));
            var lines = Host.Data.LocusList[0].PosList;
            Assert.Equal(2, lines.Count);
            Assert.Equal(300, Host.Data.LocusList[0].B_Rect.MaxX, 3);
            Assert.Equal(new[] { 200.0, 100.0, 200.0, 200.0 }, lines[1].PosList.SelectMany(q => new[] { q.Pos.X, q.Pos.Y }));

            // off its thread, merged the same way
            host.Ctrl.UnDo();
            host.Ctrl.AllChoose();
            host.Ctrl.CalAvoidRepeatCut_HeBing(true, false);
            // Run off its thread, the merge has finished when the call returns, so the result can
            // be checked straight away.
            Assert.Single(Host.Data.LocusList);
            Assert.Equal(new[] { 200.0, 100.0, 200.0, 200.0 }, Host.Data.LocusList[0].PosList[1].PosList.SelectMany(q => new[] { q.Pos.X, q.Pos.Y }));

            Assert.Empty(closer.Texts);
        }
    }

    [Fact]
    public void CalAvoidRepeatCut_All_MergesThreeNeighbours_EachEdgeCutOnce()
    {
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            // Three 40 mm squares side by side that share the edges x = 50 and x = 90.
            Assert.True(host.OpenPlt(Plt(Ring(10, 10, 50, 50), Ring(50, 10, 90, 50), Ring(90, 10, 130, 50))));
            Reset();
            host.Ctrl.AllChoose();
            host.Ctrl.CalAvoidRepeatCut_All();
            // one piece whose lines cut each of the ten distinct edges once: x=50 and x=90 are no longer cut twice
            OneLocus merged = Assert.Single(Host.Data.LocusList);
            // Each segment becomes a string of its two endpoints sorted, so direction does not
            // matter. The whole list is then sorted, so a segment cut twice would show up as a
            // duplicate and fail the comparison.
            var cut = merged.PosList.SelectMany(pl => pl.PosList.Zip(pl.PosList.Skip(1), (a, b) =>
                string.Join(" ", new[] { a.Pos.X + "," + a.Pos.Y, b.Pos.X + "," + b.Pos.Y }.OrderBy(e => e)))).OrderBy(e => e);
            var edges = new[] { "10,10 50,10", "50,10 90,10", "130,10 90,10", "10,50 50,50", "50,50 90,50", "130,50 90,50",
                "10,10 10,50", "50,10 50,50", "90,10 90,50", "130,10 130,50" }.OrderBy(e => e);
            Assert.Equal(edges, cut);
            Assert.Empty(closer.Texts);
            host.Ctrl.UnDo();
            // Undo brings back three single-line squares of five points each.
            Assert.Equal(new[] { 5, 5, 5 }, Host.Data.LocusList.Select(l => l.PosList.Single().PosList.Count));
        }
    }

    [Fact]
    public void CalAvoidRepeatCut_BranchesThatChangeNothing()
    {
        using (new Texts())
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            Assert.True(host.OpenPlt());     // the two squares are 100 mm apart
            Reset();
            Choose(host, 150, 150);
            host.Ctrl.CalAvoidRepeatCut(true, false);       // one piece chosen: nothing to do, no message
            Assert.Empty(closer.Texts);
            host.Ctrl.AllChoose();
            host.Ctrl.CalAvoidRepeatCut(true, false);       // nothing shared: says so
            Assert.Equal(new[] { Language.DeleteRepeatLine }, closer.Texts);
            Assert.False(host.Ctrl.CanUndo);
            // The second square still has all five points of its ring.
            Assert.Equal(5, Host.Data.LocusList[1].PosList[0].PosList.Count);
        }
    }

    [Fact]
    public void CalJianJiao_CutsTheCloseEdgesOfNeighbours()
    {
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            // 1 mm apart, closer than MachineParaList.JianJiaoCutMaxWidth
            Assert.True(host.OpenPlt(Plt(Ring(100, 100, 200, 200), Ring(201, 100, 301, 200))));
            Reset();
            host.Ctrl.AllChoose();
            // The call has finished on return: DealStop is already true and the change can be
            // undone.
            host.Ctrl.CalJianJiao(true);
            Assert.True(ShowMsg_DealDataClass.DealStop);
            Assert.True(host.Ctrl.CanUndo);
            // The second piece now has three lines, one of them lying wholly on x = 201, its edge
            // next to the first piece.
            var lines = Host.Data.LocusList[1].PosList;
            Assert.Equal(3, lines.Count);
            Assert.Contains(lines, pl => pl.PosList.All(q => q.Pos.X == 201));
            Assert.Empty(closer.Texts);
        }
    }

    [Fact]
    public void DeleteRepeatArea_CutsTheSecondPieceWhereItLiesInTheFirst()
    {
        using (var closer = new DialogCloser(DialogResult.Yes))
        using (Host host = new Host())
        {
            // The second piece (150..250 by 120..180) overlaps the first piece on x 150..200.
            Assert.True(host.OpenPlt(Plt(Ring(100, 100, 200, 200), Ring(150, 120, 250, 180))));
            Reset();
            host.Ctrl.DeleteRepeatArea();       // each call takes the next step, with the pieces chosen so far
            Choose(host, 120, 150);
            host.Ctrl.DeleteRepeatArea();
            Choose(host, 230, 150);
            host.Ctrl.DeleteRepeatArea();
            Assert.Equal(CurrentOperProgress.Space, MainCtrl.curOperProgress);
            Assert.True(host.Ctrl.CanUndo);
            var cut = Host.Data.LocusList[1].PosList.SelectMany(pl => pl.PosList).ToList();
            // No point of the second piece is left inside the first piece's x range within y
            // 100..200. The 199.999 bound lets points on the shared border x = 200 pass.
            Assert.DoesNotContain(cut, q => q.Pos.X < 199.999 && q.Pos.Y > 100 && q.Pos.Y < 200);
            // The right edge at x 250, outside the first piece, is kept.
            Assert.Contains(cut, q => q.Pos.X == 250);
            Assert.Empty(closer.Texts);
        }
    }

    // ---- spline ----

    [Fact]
    public void Spline_DropsPointsOnAStraightRun_AndKeepsTheCorners()
    {
        using (Host host = new Host())
        {
            // A 100 mm square (4000 units per 100 mm) whose bottom edge has two extra points, at
            // 150 and 175 mm, on the straight run, making 7 points in all.
            Assert.True(host.OpenPlt(Plt("PU;PA4000,4000;PD6000,4000;PD7000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000;")));
            // The result goes into MainCtrl.SplineFileData; the opened marker keeps its 7 points.
            host.Ctrl.Spline();
            // The two points on the straight bottom run are dropped, and the five corner points of
            // the closed ring remain.
            Assert.Equal(new[] { 100.0, 100, 200, 100, 200, 200, 100, 200, 100, 100 },
                MainCtrl.SplineFileData.LocusList[0].PosList[0].PosList.SelectMany(q => new[] { q.Pos.X, q.Pos.Y }));
            Assert.Equal(7, Host.Data.LocusList[0].PosList[0].PosList.Count);

            // a New_Yuan circle (all its point IDs 0) loses only the points found on its own runs
            host.Ctrl.New_Yuan(20);
            host.Ctrl.Spline();
            Assert.Equal(31, MainCtrl.SplineFileData.LocusList[1].PosList[0].PosList.Count);
            Assert.Equal(5, MainCtrl.SplineFileData.LocusList[0].PosList[0].PosList.Count);
        }
    }

    // ---- residual-cloth cut lines ----

    [Fact]
    public void ResidualClothCutOff_AddsLinesAtTheSetSpacing_AndBlocksRotating()
    {
        // The static cut-off spacings are saved here and restored in finally, so other tests see
        // the original values even if the call throws.
        double sx = MachineParaList.CutOff_XLenth, sy = MachineParaList.CutOff_YLenth;
        using (Host host = new Host())
        {
            Assert.True(host.OpenPlt());        // 100..400 x 100..200
            Reset();
            // Lines every 50 mm across x and every 40 mm across y over the 100..400 by 100..200
            // marker.
            MachineParaList.CutOff_XLenth = 50;
            MachineParaList.CutOff_YLenth = 40;
            try { host.Ctrl.ResidualClothCutOff(ResidualLineType.All); }
            finally { MachineParaList.CutOff_XLenth = sx; MachineParaList.CutOff_YLenth = sy; }

            var all = MainCtrl.ResidualLines.AllResidualClothLines;
            Assert.Equal(5 + 2, all.Count);     // x = 150, 200, 250, 300, 350; y = 140, 180
            var segs = all.SelectMany(l => l.ADirResidualClothLine.Select(p => new { l.Direction, p })).ToList();
            // short ends (10 mm < CutOff_MinLenth) and the parts inside pieces are left out
            Assert.Equal(new[] { 200.0, 250.0 }, segs.Where(s => s.Direction == "X").Select(s => s.p.StartPoint.X));
            // Every X-direction segment is vertical, with the same x at both ends.
            Assert.True(segs.Where(s => s.Direction == "X").All(s => s.p.StartPoint.X == s.p.EndPoint.X));
            Assert.Equal(new[] { 140.0, 180.0 }, segs.Where(s => s.Direction == "Y").Select(s => s.p.StartPoint.Y));
            // The Y-direction segments run only between x 200 and 300, the gap between the two
            // pieces.
            Assert.Equal(new[] { 200.0, 300.0 }, segs.Where(s => s.Direction == "Y").SelectMany(s => new[] { s.p.StartPoint.X, s.p.EndPoint.X }).Distinct().OrderBy(v => v));
            Assert.False(host.Ctrl.IsResidualClothEmpty);

            // residual lines present: rotating is refused
            host.Ctrl.AllChoose();
            // While residual lines exist, rotating returns false, sets ClearResidualClothFirst and
            // leaves the pieces where they were.
            Assert.False(host.Ctrl.PieceRotate(Rotate_FoldMothed.Rotate_90));
            Assert.Equal(ShowMsgEnum.ClearResidualClothFirst, MainCtrl.CurShowMsg);
            Assert.Equal(100, Host.Data.LocusList[0].B_Rect.MinX, 3);

            // Clearing the lines empties the residual cloth, which lifts that block.
            host.Ctrl.ClearResidualLines();
            Assert.True(host.Ctrl.IsResidualClothEmpty);
        }
    }

    // ---- new pieces from shapes ----

    [Fact]
    public void NewShapes_HaveTheGivenSizes()
    {
        using (Host host = new Host())
        {
            Assert.True(host.OpenPlt());
            Reset();
            // The 80 x 30 rectangle is placed with its left side on the marker's right edge at x
            // 400.
            host.Ctrl.New_Rect(80, 30);
            OneLocus rect = Host.Data.LocusList.Last();
            Assert.Equal(3, Host.Data.LocusList.Count);
            Assert.Equal(400, rect.B_Rect.MinX, 3);          // set to the right of the marker
            Assert.Equal(80, rect.B_Rect.Width, 3);
            Assert.Equal(30, rect.B_Rect.Height, 3);
            Assert.True(host.Ctrl.CanUndo);

            // Radius 20 gives a 40 x 40 box, placed at x 480, which is 400 plus the 80 mm
            // rectangle.
            host.Ctrl.New_Yuan(20);
            Assert.Equal(40, Host.Data.LocusList.Last().B_Rect.Width, 1);
            Assert.Equal(40, Host.Data.LocusList.Last().B_Rect.Height, 1);
            Assert.Equal(480, Host.Data.LocusList.Last().B_Rect.MinX, 1);    // placed like New_Rect: from the marker's right edge,
            Assert.Equal(100, Host.Data.LocusList.Last().B_Rect.MinY, 1);    // on its bottom line

            // Placed at 520, which is 480 plus the 40 mm circle; the 5 mm corners leave the 80 x
            // 30 box unchanged.
            host.Ctrl.New_DaoJiaoRect(80, 30, 5);
            Assert.Equal(80, Host.Data.LocusList.Last().B_Rect.Width, 1);
            Assert.Equal(30, Host.Data.LocusList.Last().B_Rect.Height, 1);
            Assert.Equal(520, Host.Data.LocusList.Last().B_Rect.MinX, 1);
            Assert.Equal(100, Host.Data.LocusList.Last().B_Rect.MinY, 1);

            host.Ctrl.New_Excel(2, 3, 10, 20, true);         // 2 rows of 3 cells, 10 wide, 20 high
            OneLocus grid = Host.Data.LocusList.Last();
            Assert.Equal(6, Host.Data.LocusList.Count);
            // 2 rows give 3 horizontal lines and 3 columns give 4 vertical lines; the width is 3 x
            // 10 = 30 and the height is 2 x 20 = 40.
            Assert.Equal(3 + 4, grid.PosList.Count);        // rows + 1 and columns + 1 lines
            Assert.Equal(30, grid.B_Rect.Width, 3);
            Assert.Equal(40, grid.B_Rect.Height, 3);

            // Undo removes only the last new piece, the grid, and leaves 5 pieces.
            host.Ctrl.UnDo();
            Assert.Equal(5, Host.Data.LocusList.Count);
        }
    }

    // ---- measure a distance ----

    [Fact]
    public void MeasureDis_TwoClicksGiveTheMeasuredPoints()
    {
        using (Host host = new Host())
        {
            Assert.True(host.OpenPlt());
            Reset();
            // Entering measure mode asks for the start point; the first click moves the task to
            // EndPos.
            host.Ctrl.MeasureDis();
            Assert.Equal(CurrentOperMode.Mode_MeasureDis, host.Ctrl.CurOperMode);
            Assert.Equal(Info.PutIn_MeasureSizeStartPos, MainCtrl.curInfo);
            host.Ctrl.Task_MouseClick(Sx(100), Sy(100));
            Assert.Equal(MeatureDisTask.EndPos, MainCtrl.curMeatureDisTask);   // drawn from here to the mouse
            host.Ctrl.Task_MouseClick(Sx(400), Sy(200));
            TaskPos t = MainCtrl.curTaskPos;
            // The allowed error is two pixels, one for each truncated click; the expected length
            // is sqrt(300² + 100²) = sqrt(100000), about 316.23 mm.
            double px = MainCtrl.ScreenToUser_Len(1);                            // one pixel in mm
            Assert.InRange(Math.Sqrt(Math.Pow(t.EPosX - t.SPosX, 2) + Math.Pow(t.EPosY - t.SPosY, 2)),
                Math.Sqrt(300 * 300 + 100 * 100) - 2 * px, Math.Sqrt(300 * 300 + 100 * 100) + 2 * px);
            // ready for the next measure; the marker is untouched
            Assert.Equal(MeatureDisTask.StartPos, MainCtrl.curMeatureDisTask);
            // Measuring changes nothing in the marker, so there is nothing to undo.
            Assert.False(host.Ctrl.CanUndo);
        }
    }

    // ---- simulation and empty-run pieces ----

    [Fact]
    public void MoNiAndNonLocus_ClickedPieceIsMarked()
    {
        using (Host host = new Host())
        {
            Assert.True(host.OpenPlt());
            Reset();
            host.Ctrl.MoNi();
            Assert.Equal(CurrentOperMode.Mode_MoNi, host.Ctrl.CurOperMode);
            host.Ctrl.Task_MouseClick(Sx(150), Sy(150));      // plain lines only: cannot be simulated
            Assert.Equal(ShowMsgEnum.CannotMoNi, MainCtrl.CurShowMsg);
            Assert.False(Host.Data.LocusList[0].IsMoNiLocus);

            // a piece with a notch point can; only one piece is the simulated one
            Host.Data.LocusList[0].PosList[0].PosList[1].Pointtype = PointType.ICutpos;
            Host.Data.LocusList[1].PosList[0].PosList[1].Pointtype = PointType.ICutpos;
            host.Ctrl.Task_MouseClick(Sx(150), Sy(150));
            Assert.True(Host.Data.LocusList[0].IsMoNiLocus);
            // Clicking the second piece moves the simulated mark to it and clears the mark on the
            // first piece.
            host.Ctrl.Task_MouseClick(Sx(350), Sy(150));
            Assert.True(Host.Data.LocusList[1].IsMoNiLocus);
            Assert.False(Host.Data.LocusList[0].IsMoNiLocus);
            // The simulation mode is cancelled before the empty-run mode is started.
            host.Ctrl.CancelCurOper();

            // In empty-run mode, a click marks only the piece under the point.
            host.Ctrl.NonLocus_Start();
            Assert.Equal(CurrentOperMode.Mode_NonLocus, host.Ctrl.CurOperMode);
            host.Ctrl.Task_MouseClick(Sx(350), Sy(150));
            Assert.True(Host.Data.LocusList[1].IsNonLocus);
            Assert.False(Host.Data.LocusList[0].IsNonLocus);
            // Undo clears the empty-run flag again, so marking a piece this way can be undone.
            host.Ctrl.UnDo();
            Assert.False(Host.Data.LocusList[1].IsNonLocus);
        }
    }
}
