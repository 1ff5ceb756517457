using System;
using System.Linq;
using System.Windows.Forms;
using MarkEditCtrl;
using Xunit;

// Deleting, moving, copying, rotating, reversing, start points,
// table beds, overlap marks and the short message, through MainCtrl as the host calls it.
public class EditPieceTests
{
    static int X(double mm) { return MainCtrl.UserToScreen_XPos(mm); }
    static int Y(double mm) { return MainCtrl.UserToScreen_YPos(mm); }

    static OneLocus P(int i) { return Host.Data.LocusList[i]; }

    static double[] Xy(OnePosList part)
    {
        return part.PosList.SelectMany(p => new[] { Math.Round(p.Pos.X, 6), Math.Round(p.Pos.Y, 6) }).ToArray();
    }

    // A click in the idle state (the host's ChooseClick), with CurChooseType as given.
    static void Click(MainCtrl c, MainCtrl.ChooseType type, double x, double y)
    {
        MainCtrl.CurChooseType = type;
        c.ChooseClick(X(x), Y(y), X(x), Y(y));
    }

    [Fact]
    public void DelPiece_ByIndexAndChosen_RemovesAndRenumbers()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            Assert.Equal(new[] { 1, 2 }, Host.Data.LocusList.Select(l => l.SerialNum).ToArray());
            host.Ctrl.DelPiece(0);
            Assert.Single(Host.Data.LocusList);
            Assert.Equal(300, P(0).B_Rect.MinX);
            Assert.Equal(1, P(0).SerialNum);
            Assert.Equal(300, Host.Data.B_Rect.MinX);

            host.Ctrl.UnDo();
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 350, 150);
            host.Ctrl.DelPiece();
            Assert.Single(Host.Data.LocusList);
            Assert.Equal(100, P(0).B_Rect.MinX);
        }
    }

    // Piece 0: an outer square 100..200 with an inner square 130..170 (two parts); piece 1 as in Host.
    const string WithInner =
        "IN;PD0,0,0,0;PU;PA4000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000;" +
        "PU;PA5200,5200;PD6800,5200;PD6800,6800;PD5200,6800;PD5200,5200;PD0,0,0,0;" +
        "PU;PA12000,4000;PD12000,8000;PD16000,8000;PD16000,4000;PD12000,4000;PD0,0,0,0;PU;SP0;";

    [Fact]
    public void PieceDel_Del_DeletesChosenPieceOrPoint()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            host.Ctrl.PieceDel();
            Assert.Equal(CurrentOperMode.Mode_DelPiece, host.Ctrl.CurOperMode);
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 150, 150);
            host.Ctrl.Del();
            Assert.Single(Host.Data.LocusList);
            Assert.Equal(1, P(0).SerialNum);
            host.Ctrl.CancelCurOper();

            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 350, 150);
            Click(host.Ctrl, MainCtrl.ChooseType.Point, 400, 200);
            host.Ctrl.Del();
            Assert.Equal(new double[] { 300, 100, 300, 200, 400, 100, 300, 100 }, Xy(P(0).PosList[0]));
            MainCtrl.CurChooseType = MainCtrl.ChooseType.Piece;
        }
    }

    [Fact]
    public void DelPart_DelNeiBuXian_RemoveTheInnerPart()
    {
        using (Host host = new Host())
        {
            host.OpenPlt(WithInner);
            Assert.Equal(2, P(0).PosList.Count);
            host.Ctrl.Del_Part();
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 115, 150);
            host.Ctrl.Task_MouseClick(X(115), Y(150));
            MainCtrl.CurChooseType = MainCtrl.ChooseType.PartLine;
            host.Ctrl.Task_MouseClick(X(150), Y(130));
            host.Ctrl.Del();
            Assert.Single(P(0).PosList);
            Assert.Equal(100, P(0).PosList[0].PosList[0].Pos.X);
            host.Ctrl.CancelCurOper();
            MainCtrl.CurChooseType = MainCtrl.ChooseType.Piece;

            host.Ctrl.UnDo();
            Assert.Equal(2, P(0).PosList.Count);
            host.Ctrl.DelNeiBuXian();
            Assert.Single(P(0).PosList);
            Assert.Equal(100, P(0).PosList[0].PosList[0].Pos.X);
        }
    }

    [Fact]
    public void DelJianKou_DelPunch_DeleteAllPole()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            LocusPos notch = P(0).PosList[0].PosList[1];   // (200,100)
            notch.Pointtype = PointType.ICutpos;
            notch.IVUCutPos.Pos.X = 200; notch.IVUCutPos.Pos.Y = 105; notch.IVUCutPos.CutLen = 5;
            foreach (int i in new[] { 0, 1 })
                P(i).PolePosList.Add(new PolePos { Pos = new MarkEditCtrl.Point { X = P(i).B_Rect.MinX + 50, Y = 150 }, PosID = 1 });
            P(1).PolePosList.Add(new PolePos { Pos = new MarkEditCtrl.Point { X = 320, Y = 150 }, PosID = 1 });   // a second punch of the same ID

            host.Ctrl.DelJianKou();
            Assert.Equal(CurrentOperMode.DelI, host.Ctrl.CurOperMode);
            host.Ctrl.Task_MouseClick(X(150), Y(150));
            Assert.True(P(0).Choosed);
            Click(host.Ctrl, MainCtrl.ChooseType.I_Knife, 200, 103);
            host.Ctrl.Del();
            Assert.Equal(PointType.Locuspos, P(0).PosList[0].PosList[1].Pointtype);
            host.Ctrl.CancelCurOper();

            host.Ctrl.DelPunch();
            Assert.Equal(CurrentOperMode.DelPunch, host.Ctrl.CurOperMode);
            host.Ctrl.Task_MouseClick(X(350), Y(150));
            Click(host.Ctrl, MainCtrl.ChooseType.Pole_Knife, 350, 150);
            host.Ctrl.Del();
            Assert.Equal(320, Assert.Single(P(1).PolePosList).Pos.X);   // only the clicked punch
            Assert.Single(P(0).PolePosList);
            host.Ctrl.CancelCurOper();
            MainCtrl.CurChooseType = MainCtrl.ChooseType.Piece;

            host.Ctrl.UnDo();
            host.Ctrl.DeleteAllPole();
            Assert.Empty(P(0).PolePosList);
            Assert.Empty(P(1).PolePosList);
        }
    }

    [Fact]
    public void DeleteTasks_ResidualLinesPresent_AskToClearFirst()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            MainCtrl.ResidualLines = new AllResidualCloth();
            MainCtrl.ResidualLines.AllResidualClothLines.Add(new OneResidualClothLine());
            try
            {
                using (var closer = new DialogCloser(DialogResult.Yes))
                {
                    host.Ctrl.PieceDel();
                    host.Ctrl.Del_Part();
                    host.Ctrl.DelJianKou();
                    host.Ctrl.DelPunch();
                    host.Ctrl.DelPiece(0);
                    Assert.False(host.Ctrl.PieceMove(PieceMoveType.Non));
                    Assert.Equal(6, closer.Texts.Count);
                    Assert.All(closer.Texts, t => Assert.Equal(Language.ClearResidualCloth ?? "", t));
                }
                Assert.Equal(CurrentOperMode.Space, host.Ctrl.CurOperMode);
                Assert.Equal(2, Host.Data.LocusList.Count);
            }
            finally { MainCtrl.ResidualLines = null; }
        }
    }

    [Fact]
    public void PieceMove_ChooseClickTransPiece_CopyPieceRight()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            Assert.True(host.Ctrl.ChooseClick_TransPiece(X(150), Y(150), X(150), Y(150), false));
            Assert.True(host.Ctrl.ChooseClick_TransPiece(X(350), Y(150), X(350), Y(150), true));
            Assert.True(P(0).Choosed && P(1).Choosed);
            host.Ctrl.ChooseClick_TransPiece(X(350), Y(150), X(350), Y(150), true);
            Assert.False(P(1).Choosed);

            MainCtrl.curTaskPos = new TaskPos { SPosX = 0, SPosY = 0, EPosX = 10, EPosY = -20 };
            Assert.True(host.Ctrl.PieceMove(PieceMoveType.Non));
            Assert.Equal(new double[] { 110, 80, 210, 80, 210, 180, 110, 180, 110, 80 }, Xy(P(0).PosList[0]));
            Assert.Equal(110, P(0).B_Rect.MinX);
            Assert.Equal(300, P(1).B_Rect.MinX);
            MainCtrl.curTaskPos = new TaskPos();

            host.Ctrl.Copy_Dis = 5;
            host.Ctrl.CopyPiece_Right();
            Assert.Equal(3, Host.Data.LocusList.Count);
            Assert.Equal(400 - 110 + 5 + 110, P(2).B_Rect.MinX);
            Assert.Equal(80, P(2).B_Rect.MinY);
            Assert.Equal(new[] { 1, 2, 3 }, Host.Data.LocusList.Select(l => l.SerialNum).ToArray());
            host.Ctrl.Copy_Dis = -1;
            Assert.Equal(0, host.Ctrl.Copy_Dis);
        }
    }

    [Fact]
    public void PieceRotate_Angle_TurnsAboutTheFirstPoint()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 150, 150);
            host.Ctrl.PieceRotate(90);
            Assert.Equal(new double[] { 100, 100, 100, 200, 0, 200, 0, 100, 100, 100 }, Xy(P(0).PosList[0]));
            Assert.Equal(0, P(0).B_Rect.MinX);
            Assert.Equal(300, P(1).B_Rect.MinX);
        }
    }

    [Fact]
    public void PieceRotate_MethodsAndWholeRotate_MoveThePoints()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 150, 150);
            P(0).PosList[0].PosList[1].Pos.X = 250;   // a trapezoid, so folds show
            MainCtrl.ReCalBRect(P(0));
            Assert.True(host.Ctrl.PieceRotate(Rotate_FoldMothed.Fold_X));
            Assert.Equal(new double[] { 250, 100, 100, 100, 150, 200, 250, 200, 250, 100 }, Xy(P(0).PosList[0]));
            host.Ctrl.PieceRotate(Rotate_FoldMothed.Fold_Y);
            Assert.Equal(new double[] { 250, 200, 100, 200, 150, 100, 250, 100, 250, 200 }, Xy(P(0).PosList[0]));
            host.Ctrl.PieceRotate(Rotate_FoldMothed.Rotate_180);
            Assert.Equal(new double[] { 100, 100, 250, 100, 200, 200, 100, 200, 100, 100 }, Xy(P(0).PosList[0]));
            host.Ctrl.PieceRotate(Rotate_FoldMothed.Rotate_90);
            Assert.Equal(new double[] { 225, 75, 225, 225, 125, 175, 125, 75, 225, 75 }, Xy(P(0).PosList[0]));

            host.Ctrl.CancelChoose();
            host.Ctrl.WholeRotate(Rotate_FoldMothed.Fold_X);
            Assert.Equal(new double[] { 225, 100, 225, 200, 125, 200, 125, 100, 225, 100 }, Xy(P(1).PosList[0]));
            host.Ctrl.WholeRotate(Rotate_FoldMothed.Rotate_90);
            Assert.Equal(new double[] { 312.5, 112.5, 212.5, 112.5, 212.5, 12.5, 312.5, 12.5, 312.5, 112.5 }, Xy(P(1).PosList[0]));
        }
    }

    [Fact]
    public void ReverseDir_ChosenPiece_ReversesItsPoints()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 150, 150);
            host.Ctrl.ReverseDir();
            Assert.Equal(new double[] { 100, 100, 100, 200, 200, 200, 200, 100, 100, 100 }, Xy(P(0).PosList[0]));
            Assert.Equal(Direction.CW, P(0).PosList[0].CutDir);
            Assert.Equal(new double[] { 300, 100, 300, 200, 400, 200, 400, 100, 300, 100 }, Xy(P(1).PosList[0]));
        }
    }

    [Fact]
    public void ReverseDir_PieceOfTwoParts_AsksForAPointThenReversesItsPart()
    {
        using (Host host = new Host())
        {
            host.OpenPlt(WithInner);
            double[] outer = Xy(P(0).PosList[0]);
            Direction outerDir = P(0).PosList[0].CutDir, innerDir = P(0).PosList[1].CutDir;
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 115, 150);
            host.Ctrl.ReverseDir();
            Assert.Equal(MainCtrl.ChooseType.Point, MainCtrl.CurChooseType);
            Click(host.Ctrl, MainCtrl.ChooseType.Point, 130, 130);
            using (var closer = new DialogCloser(DialogResult.Yes))
            {
                host.Ctrl.ReverseDir();
                Assert.Single(closer.Texts);
            }
            Assert.Equal(new double[] { 130, 130, 130, 170, 170, 170, 170, 130, 130, 130 }, Xy(P(0).PosList[1]));
            Assert.NotEqual(innerDir, P(0).PosList[1].CutDir);
            Assert.Equal(outer, Xy(P(0).PosList[0]));
            Assert.Equal(MainCtrl.ChooseType.Piece, MainCtrl.CurChooseType);

            // the same piece again, every line (No): asks for its point again, then reverses both lines
            using (var closer = new DialogCloser(DialogResult.No))
            {
                Click(host.Ctrl, MainCtrl.ChooseType.Piece, 115, 150);
                host.Ctrl.ReverseDir();
                Assert.Equal(MainCtrl.ChooseType.Point, MainCtrl.CurChooseType);
                Click(host.Ctrl, MainCtrl.ChooseType.Point, 130, 130);
                host.Ctrl.ReverseDir();
                Assert.Single(closer.Texts);
            }
            Assert.Equal(new double[] { 130, 130, 170, 130, 170, 170, 130, 170, 130, 130 }, Xy(P(0).PosList[1]));
            Assert.Equal(innerDir, P(0).PosList[1].CutDir);
            Assert.Equal(new double[] { 100, 100, 100, 200, 200, 200, 200, 100, 100, 100 }, Xy(P(0).PosList[0]));
            Assert.NotEqual(outerDir, P(0).PosList[0].CutDir);
        }
    }

    [Fact]
    public void PieceRotate_AnyAngleAndAnyLine_FollowTheClicks()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            Action<double, double> click = (x, y) =>
            {
                MainCtrl.MouseNowPosX = X(x); MainCtrl.MouseNowPosY = Y(y);
                host.Ctrl.Task_MouseClick(X(x), Y(y));
            };
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 150, 150);
            host.Ctrl.PieceRotate(Rotate_FoldMothed.Rotate_AnyAngle);
            Assert.Equal(CurrentOperMode.Rotate, host.Ctrl.CurOperMode);
            click(100, 100); click(200, 100); click(100, 200);   // centre, then a quarter turn
            Assert.Equal(CurrentOperMode.Space, host.Ctrl.CurOperMode);
            double[] want = { 100, 100, 100, 200, 0, 200, 0, 100, 100, 100 };
            double[] got = Xy(P(0).PosList[0]);
            for (int k = 0; k < want.Length; k++) Assert.InRange(got[k], want[k] - 1, want[k] + 1);

            host.Ctrl.PieceRotate(Rotate_FoldMothed.Fold_AnyLine);
            Assert.Equal(CurrentOperMode.Fold, host.Ctrl.CurOperMode);
            click(250, 0); click(250, 300);                        // a vertical fold line at x = 250
            double line = MainCtrl.ScreenToUser_XPos(X(250));
            Assert.Equal(2 * line - 100, P(0).B_Rect.MinX, 6);
            Assert.Equal(2 * line, P(0).B_Rect.MaxX, 6);
            Assert.Equal(300, P(1).B_Rect.MinX);
        }
    }

    [Fact]
    public void StartPosChange_ClickedPoint_BecomesTheStart()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            host.Ctrl.StartPosChange();
            Assert.Equal(CurrentOperMode.Mode_ChangeStartPos, host.Ctrl.CurOperMode);
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 150, 150);
            host.Ctrl.Task_MouseClick(X(150), Y(150));
            Assert.Equal(MainCtrl.ChooseType.Point, MainCtrl.CurChooseType);
            Click(host.Ctrl, MainCtrl.ChooseType.Point, 200, 200);
            host.Ctrl.Task_MouseClick(X(200), Y(200));
            Assert.Equal(new double[] { 200, 200, 100, 200, 100, 100, 200, 100, 200, 200 }, Xy(P(0).PosList[0]));
            host.Ctrl.CancelCurOper();

            // two points chosen on one part: asks to choose again and changes nothing
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 150, 150);
            Click(host.Ctrl, MainCtrl.ChooseType.Point, 100, 200);
            Click(host.Ctrl, MainCtrl.ChooseType.Point, 100, 100);
            using (var closer = new DialogCloser(DialogResult.Yes))
            {
                host.Ctrl.ChangeStartPos();
                Assert.Equal(new[] { Language.ReselectPos ?? "" }, closer.Texts.ToArray());
            }
            Assert.Equal(200, P(0).PosList[0].PosList[0].Pos.X);
            MainCtrl.CurChooseType = MainCtrl.ChooseType.Piece;
        }
    }

    [Fact]
    public void RaiseAndCutDownFlags_ToggleOnChosenPoints()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            Func<LocusPos> pt = () => P(0).PosList[0].PosList[2];
            Action choose = () => { Click(host.Ctrl, MainCtrl.ChooseType.Point, 200, 200); };
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 150, 150);
            choose(); host.Ctrl.ChangeRaiseCutPos();
            Assert.Equal(KnifeRaise.raise, pt().RaiseCut);
            Assert.False(pt().Choosed);
            choose(); host.Ctrl.ChangeDisRaiseCutPos();
            Assert.Equal(KnifeRaise.notraise, pt().RaiseCut);
            choose(); host.Ctrl.ChangeDisRaiseCutPos();
            Assert.Equal(KnifeRaise.auto, pt().RaiseCut);
            choose(); host.Ctrl.ChangeCutDownPos();
            Assert.True(pt().CutDown);
            Assert.Equal(KnifeRaise.auto, P(0).PosList[0].PosList[1].RaiseCut);   // points not chosen stay
            MainCtrl.CurChooseType = MainCtrl.ChooseType.Piece;
        }
    }

    [Fact]
    public void ChangeAllStartPos_MovesAMidEdgeStartToACorner()
    {
        using (Host host = new Host())
        {
            // piece 0 starts in the middle of its bottom edge
            host.OpenPlt("IN;PD0,0,0,0;PU;PA6000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000;PD6000,4000;PD0,0,0,0;PU;SP0;");
            host.Ctrl.ChangeAllStartPos(true, false);
            Assert.Equal(new double[] { 200, 100, 200, 200, 100, 200, 100, 100, 150, 100, 200, 100 }, Xy(P(0).PosList[0]));
            host.Ctrl.UnDo();
            Assert.Equal(150, P(0).PosList[0].PosList[0].Pos.X);

            MainCtrl.GetStartPos(Host.Data);
            Assert.Equal(new[] { 3 }, P(0).PosList[0].PosList.Select((p, k) => p.IsNewStartPos ? k : -1).Where(k => k >= 0).ToArray());
        }
    }

    // a second run picks the starts afresh: a piece moved over the run-out of a start moves that start on
    [Fact]
    public void ChangeAllStartPos_SecondRunAfterAMove_PicksTheStartsAfresh()
    {
        using (Host host = new Host())
        {
            host.OpenPlt("IN;PD0,0,0,0;PU;PA6000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000;PD6000,4000;PD0,0,0,0;" +
                         "PU;PA12000,4000;PD16000,4000;PD16000,8000;PD12000,8000;PD12000,4000;PD0,0,0,0;PU;SP0;");
            host.Ctrl.ChangeAllStartPos(true, false);
            Assert.Equal(new double[] { 200, 100, 200, 200, 100, 200, 100, 100, 150, 100, 200, 100 }, Xy(P(0).PosList[0]));

            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 350, 150);
            MainCtrl.curTaskPos = new TaskPos { SPosX = 0, SPosY = 0, EPosX = -95, EPosY = -50 };
            using (new DialogCloser(DialogResult.Yes))
                Assert.True(host.Ctrl.PieceMove(PieceMoveType.Non));   // piece 1 on 205..305 x 50..150, over (210,100)
            MainCtrl.curTaskPos = new TaskPos();
            host.Ctrl.ChangeAllStartPos(true, false);
            Assert.Equal(new double[] { 200, 200, 100, 200, 100, 100, 150, 100, 200, 100, 200, 200 }, Xy(P(0).PosList[0]));
        }
    }

    [Fact]
    public void FenChuang_SplitsIntoBeds()
    {
        using (Host host = new Host())
        {
            host.OpenPlt();
            double bed = MachineParaList.MacBedHeigth_X;
            MachineParaList.MacBedHeigth_X = 250;
            try
            {
                Assert.True(host.Ctrl.FenChuang());
                Assert.Equal(2, Global.BedList.Count);
                Assert.Equal(new[] { 0 }, Global.BedList[0].LocusList.ToArray());
                Assert.Equal(new[] { 1 }, Global.BedList[1].LocusList.ToArray());
                Assert.Equal(new[] { 0, 1 }, Host.Data.LocusList.Select(l => l.BedNum).ToArray());
                MachineParaList.MacBedHeigth_X = 100;
                Assert.False(host.Ctrl.FenChuang());
            }
            finally { MachineParaList.MacBedHeigth_X = bed; }
        }
    }

    [Fact]
    public void Overlap_MarksKeptAndRotateAsks()
    {
        using (Host host = new Host())
        {
            host.OpenPlt("IN;PD0,0,0,0;PU;PA4000,4000;PD8000,4000;PD8000,8000;PD4000,8000;PD4000,4000;PD0,0,0,0;" +
                         "PU;PA6000,6000;PD10000,6000;PD10000,10000;PD6000,10000;PD6000,6000;PD0,0,0,0;" +
                         "PU;PA12000,4000;PD16000,4000;PD16000,8000;PD12000,8000;PD12000,4000;PD0,0,0,0;PU;SP0;");
            Assert.True(host.Ctrl.IsOverlap(P(1), P(0)));
            Assert.False(host.Ctrl.IsOverlap(P(2), P(0)));
            Assert.Single(MainCtrl.OverLapNumPair);
            Assert.Equal(0, MainCtrl.OverLapNumPair[0].LocusIndex1);
            Assert.Equal(1, MainCtrl.OverLapNumPair[0].LocusIndex2);

            // turning piece 2 (300..400) by 90 degrees about its first point puts it on 200..300, over piece 1
            Click(host.Ctrl, MainCtrl.ChooseType.Piece, 350, 150);
            using (var closer = new DialogCloser(DialogResult.No))
            {
                host.Ctrl.PieceRotate(90);
                Assert.Equal(new[] { Language.DetectingOverlap ?? "" }, closer.Texts.ToArray());
            }
            Assert.Equal(300, Math.Round(P(2).B_Rect.MinX, 6));
            Assert.Single(MainCtrl.OverLapNumPair);
            using (var closer = new DialogCloser(DialogResult.Yes))
            {
                host.Ctrl.PieceRotate(90);
                Assert.Single(closer.Texts);
            }
            Assert.Equal(200, Math.Round(P(2).B_Rect.MinX, 6));
            Assert.Equal(2, MainCtrl.OverLapNumPair.Count);

            host.Ctrl.DelPiece(0);
            Assert.Single(MainCtrl.OverLapNumPair);
            Assert.Equal(0, MainCtrl.OverLapNumPair[0].LocusIndex1);
            Assert.Equal(1, MainCtrl.OverLapNumPair[0].LocusIndex2);
        }
    }

    // A piece drawn clockwise is inside where a counter-clockwise one is: overlap, a click, DeleteRepeatArea.
    [Fact]
    public void Overlap_ClockwisePieceAsCounterClockwise()
    {
        // piece 0: square 100..200.075 x 100..200, counter-clockwise then clockwise; piece 1: a line (250,150)-(170,150)-(170,120)
        foreach (string square in new[] { "PD8003,4000;PD8003,8000;PD4000,8000;", "PD4000,8000;PD8003,8000;PD8003,4000;" })
            using (new DialogCloser(DialogResult.Yes))
            using (Host host = new Host())
            {
                host.OpenPlt("IN;PD0,0,0,0;PU;PA4000,4000;" + square + "PD4000,4000;PD0,0,0,0;" +
                             "PU;PA10000,6000;PD6800,6000;PD6800,4800;PD0,0,0,0;PU;SP0;");
                Assert.Single(MainCtrl.OverLapNumPair);
                Click(host.Ctrl, MainCtrl.ChooseType.Piece, 200, 110);   // past the region's edge (kept to 0.1 mm), inside by the crossing sum
                Assert.True(P(0).Choosed);
                host.Ctrl.CancelChoose();

                host.Ctrl.DeleteRepeatArea();
                Click(host.Ctrl, MainCtrl.ChooseType.Piece, 120, 110);
                host.Ctrl.DeleteRepeatArea();
                Click(host.Ctrl, MainCtrl.ChooseType.Piece, 230, 150);
                host.Ctrl.DeleteRepeatArea();
                Assert.Equal(new[] { 250, 150, 200.075, 150 }, Xy(P(1).PosList[0]));
            }
    }

    [Fact]
    public void ShowMsg_ShowsANonModalNoteCentredOnThePoint()
    {
        MainCtrl.ShowMsg("hello", 300, 200);
        MsgShowOnly msg = Application.OpenForms.OfType<MsgShowOnly>().Single();
        try
        {
            Assert.False(msg.Modal);
            Assert.Contains(msg.Controls.OfType<Label>(), l => l.Text == "hello");
            Assert.Equal(300, msg.Left + msg.Width / 2);
            Assert.Equal(200, msg.Top + msg.Height / 2);
        }
        finally { msg.Close(); }
        Assert.Empty(Application.OpenForms.OfType<MsgShowOnly>());
    }
}
