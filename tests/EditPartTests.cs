using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MarkEditCtrl;
using Xunit;

// Notches, punches, editing the parts of a piece, inner and outer lines,
// on markers opened through MainCtrl; the clicked tasks driven as the host drives them.
public class EditPartTests : IDisposable
{
    /// <summary>Piece 0: square 100..200 mm with a triangular hole (120,120)-(150,120)-(150,150); piece 1: square 300..400.</summary>
    const string HoleMark =
        "HMark*G71*N1*M15*D2*X1000Y1000*M14*X2000Y1000*X2000Y2000*X1000Y2000*X1000Y1000*" +
        "M15*D2*X1200Y1200*M14*X1500Y1200*X1500Y1500*X1200Y1200*" +
        "N2*M15*D2*X3000Y1000*M14*X4000Y1000*X4000Y2000*X3000Y2000*X3000Y1000*M15*M0*";

    readonly Host host = new Host();
    MainCtrl Ctrl { get { return host.Ctrl; } }

    public void Dispose()
    {
        host.Dispose();
        MainCtrl.ResidualLines = null;
        MainCtrl.curOperMode = CurrentOperMode.Space;
        MainCtrl.CurChooseType = MainCtrl.ChooseType.Piece;
        MainCtrl.curInfo = Info.Space;
        MainCtrl.curAddNewPunchTask = AddNewPunchTask.Non;
        MainCtrl.curLineChangeTask = LineChangeTask.Non;
        MainCtrl.curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.Non;
        MainCtrl.curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.Non;
        MainCtrl.curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.Non;
        MainCtrl.curPart_Part_HeBing_Task = Part_HeBing_Task.Non;
        MainCtrl.curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.Non;
        MainCtrl.curPart_Part_FanXiang_Task = Part_FanXiang_Task.Non;
        MainCtrl.curInnerToOuterTask = InnerToOuterTask.Non;
        MainCtrl.curOuterToInnerTask = OuterToInnerTask.Non;
    }

    static int Px(double x) { return MainCtrl.UserToScreen_XPos(x); }
    static int Py(double y) { return MainCtrl.UserToScreen_YPos(y); }

    /// <summary>A click of the host in a task: the choice at the mouse (ChooseClick_Piece), then the task's step.</summary>
    void Click(double x, double y)
    {
        Ctrl.ChooseClick_Piece(Px(x), Py(y), Px(x), Py(y));
        Ctrl.Task_MouseClick(Px(x), Py(y));
    }

    /// <summary>A click of the host with no task running.</summary>
    void ChooseAt(double x, double y) { Ctrl.ChooseClick(Px(x), Py(y), Px(x), Py(y)); }

    static double[] Xy(OnePosList part)
    {
        return part.PosList.SelectMany(p => new[] { p.Pos.X, p.Pos.Y }).ToArray();
    }

    static void AssertXy(OnePosList part, params double[] xy)
    {
        double[] got = Xy(part);
        Assert.Equal(xy.Length, got.Length);
        for (int i = 0; i < xy.Length; i++) Assert.Equal(xy[i], got[i], 6);
    }

    // ---------- 16 notches ----------
    [Fact]
    public void Notch_IDepth_ItoV_RecognizedAsV_AndBackToI()
    {
        // unit 0.1 mm; M19 ends the I notch of (150,100) at (150,105)
        Assert.True(Ctrl.GetGBRData(host.Write("n.gbr", "H1*N1*D2*X1000Y1000*M14*X1500Y1000*M19*X1500Y1050*X2000Y1000*" +
            "X2000Y2000*X1000Y2000*X1000Y1000*M15*M0*"), "n.gbr", 0));
        OnePosList part = Host.Data.LocusList[0].PosList[0];
        ChooseAt(170, 170);                                   // the piece
        MainCtrl.CurChooseType = MainCtrl.ChooseType.I_Knife;
        ChooseAt(150, 101);                                   // its notch
        Assert.True(part.PosList[1].Choosed);

        Ctrl.IDepthChange(4);                                 // the I knife goes 4 mm into the piece
        Assert.Equal(new[] { 150.0, 104 }, new[] { part.PosList[1].IVUCutPos.Pos.X, part.PosList[1].IVUCutPos.Pos.Y });

        Ctrl.KnifeChange(I_V_UCutPoint.ItoV);                 // V of VUCutWidth 2 mm, VUCutLenth 3 mm deep
        AssertXy(part, 100, 100, 149, 100, 150, 103, 151, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        Assert.True(Ctrl.CanUndo);

        Ctrl.RecognizeVKnife(MachineParaList.VWidthMax, MachineParaList.VWidthMin, MachineParaList.VDepthMax, MachineParaList.VDepthMin);
        Assert.Equal(new[] { PointType.Locuspos, PointType.VCutpos_S, PointType.VCutpos_M, PointType.VCutpos_E, PointType.Locuspos },
                     part.PosList.Take(5).Select(p => p.Pointtype).ToArray());

        Ctrl.KnifeChange_I_to_V();                            // the V goes back to an I knife at its middle
        LocusPos i = part.PosList[2];
        Assert.Equal(PointType.ICutpos, i.Pointtype);
        Assert.Equal(new[] { 150.0, 100, 150, 103 }, new[] { i.Pos.X, i.Pos.Y, i.IVUCutPos.Pos.X, i.IVUCutPos.Pos.Y });
        Assert.Equal(PointType.Locuspos, part.PosList[1].Pointtype);

        // KnifeChange VtoI turns the chosen V back into the I notch it came from
        Ctrl.UnDo();
        part = Host.Data.LocusList[0].PosList[0];
        ChooseAt(150, 102);                                   // the V
        Ctrl.KnifeChange(I_V_UCutPoint.VtoI);
        AssertXy(part, 100, 100, 150, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        i = part.PosList[1];
        Assert.Equal(PointType.ICutpos, i.Pointtype);
        Assert.Equal(new[] { 150.0, 103, 3 }, new[] { i.IVUCutPos.Pos.X, i.IVUCutPos.Pos.Y, i.IVUCutPos.CutLen });
    }

    [Fact]
    public void ClickingANotch_ChoosesTheVUnderTheClick_NotAnotherPiecesV()
    {
        // piece 0 with an I notch at (50,20) into it, piece 1 with one at (125,60); each becomes a V 3 mm deep
        Assert.True(Ctrl.GetGBRData(host.Write("v.gbr", "H1*N1*D2*X200Y200*M14*X500Y200*M19*X500Y250*X800Y200*X800Y600*X200Y600*X200Y200*M15*" +
            "N2*D2*X1000Y200*M14*X1500Y200*X1500Y600*X1250Y600*M19*X1250Y550*X1000Y600*X1000Y200*M15*M0*"), "v.gbr", 0));
        Ctrl.AllChoose();
        MainCtrl.CurChooseType = MainCtrl.ChooseType.I_Knife;
        ChooseAt(50, 21);
        ChooseAt(125, 59);
        Ctrl.KnifeChange(I_V_UCutPoint.ItoV);
        Ctrl.RecognizeVKnife(MachineParaList.VWidthMax, MachineParaList.VWidthMin, MachineParaList.VDepthMax, MachineParaList.VDepthMin);

        // piece 1's V has no knife line: the one to (0,0) its points carry passes 0.3 mm from the click
        ChooseAt(50, 22.5);                                   // beside piece 0's apex (50,23)
        Ctrl.KnifeChange(I_V_UCutPoint.VtoI);
        Assert.Equal(PointType.ICutpos, Host.Data.LocusList[0].PosList[0].PosList[1].Pointtype);
        Assert.Equal(3, Host.Data.LocusList[1].PosList[0].PosList.Count(p => p.Pointtype != PointType.Locuspos));
    }

    // ---------- 17 punches ----------
    [Fact]
    public void AddNewPunch_AsksForAPiece_ThenPunchesWhereClicked()
    {
        host.OpenPlt();
        Ctrl.AddNewPunch();
        Assert.Equal(CurrentOperMode.AddNewPunch, Ctrl.CurOperMode);
        Assert.Equal(Info.PutIn_AddNewPunch_ChoosePiece, MainCtrl.curInfo);

        Ctrl.Task_MouseClick(Px(50), Py(50));                 // outside every piece: still asks for one
        Assert.Equal(Info.PutIn_AddNewPunch_ChoosePiece, MainCtrl.curInfo);
        Ctrl.Task_MouseClick(Px(150), Py(150));               // piece 0
        Assert.Equal(Info.PutIn_AddNewPunch_Location, MainCtrl.curInfo);
        Ctrl.Task_MouseClick(Px(120), Py(130));               // the punch
        PolePos pole = Assert.Single(Host.Data.LocusList[0].PolePosList);
        Assert.Equal(MainCtrl.ScreenToUser_XPos(Px(120)), pole.Pos.X, 6);
        Assert.Equal(MainCtrl.ScreenToUser_YPos(Py(130)), pole.Pos.Y, 6);
        Assert.Empty(Host.Data.LocusList[1].PolePosList);
        Assert.True(Ctrl.CanUndo);
    }
    // ---------- 18 edit the parts of a piece ----------
    [Fact]
    public void PartFanXiang_ReversesTheClickedPart()
    {
        host.OpenPlt();
        Ctrl.PartMode_FanXiang();
        Assert.Equal(Info.PartMode_FanXiang_ChoosePiece, MainCtrl.curInfo);
        Click(150, 150);                                      // piece 0
        Assert.Equal(Info.PartMode_FanXiang_ChoosePart, MainCtrl.curInfo);
        Click(150, 100);                                      // its line
        OnePosList part = Host.Data.LocusList[0].PosList[0];
        AssertXy(part, 100, 100, 100, 200, 200, 200, 200, 100, 100, 100);
        Assert.Equal(Direction.CW, part.CutDir);
        AssertXy(Host.Data.LocusList[1].PosList[0], 300, 100, 300, 200, 400, 200, 400, 100, 300, 100);
        Assert.Equal(Info.PartMode_FanXiang_ChoosePiece, MainCtrl.curInfo);   // ready for the next piece
        Ctrl.UnDo();
        AssertXy(Host.Data.LocusList[0].PosList[0], 100, 100, 200, 100, 200, 200, 100, 200, 100, 100);
    }

    [Fact]
    public void PartChaiFen_SplitsAtTwoPoints_AndHeBingAllAuto_JoinsThemAgain()
    {
        host.OpenPlt();
        Ctrl.PartMode_ChaiFen();
        Click(150, 150);                                      // piece 0
        Click(150, 100);                                      // its line
        Assert.Equal(Info.PartMode_ChaiFen_ChoosePosS, MainCtrl.curInfo);
        Click(200, 100);                                      // start
        Assert.Equal(Info.PartMode_ChaiFen_ChoosePosE, MainCtrl.curInfo);
        Click(100, 200);                                      // end
        List<OnePosList> parts = Host.Data.LocusList[0].PosList;
        Assert.Equal(3, parts.Count);
        AssertXy(parts[0], 100, 100, 200, 100);
        AssertXy(parts[1], 200, 100, 200, 200, 100, 200);
        AssertXy(parts[2], 100, 200, 100, 100);

        // the merge of every part that ends where the next begins runs on a thread
        Ctrl.PartMode_HeBing_AllAuto();
        for (int t = 0; t < 100 && (Host.Data.LocusList[0].PosList.Count > 1 || ShowMsg_DealDataClass.Dealing); t++) Thread.Sleep(50);
        AssertXy(Assert.Single(Host.Data.LocusList[0].PosList), 100, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        Ctrl.UnDo();                                          // the merge is one step back
        Assert.Equal(3, Host.Data.LocusList[0].PosList.Count);
    }

    [Fact]
    public void PartTarChaiFen_SplitsAtOnePoint_AndHeBing_MergesTheTwoParts()
    {
        host.OpenPlt();
        Ctrl.PartMode_TarChaiFen();
        Click(150, 150);
        Click(150, 100);
        Assert.Equal(Info.PartMode_TarChaiFen_ChoosePosS, MainCtrl.curInfo);
        Click(200, 200);
        List<OnePosList> parts = Host.Data.LocusList[0].PosList;
        Assert.Equal(2, parts.Count);
        AssertXy(parts[0], 100, 100, 200, 100, 200, 200);
        AssertXy(parts[1], 100, 100, 100, 200, 200, 200);
        Assert.Equal(Info.PartMode_TarChaiFen_ChoosePiece, MainCtrl.curInfo);
        Ctrl.CancelCurOper();

        Ctrl.PartMode_HeBing();
        Assert.Equal(Info.PartMode_HeBing_ChoosePiece, MainCtrl.curInfo);
        Click(170, 130);                                      // the piece (inside its first part)
        Assert.Equal(Info.PartMode_HeBing_ChooseFirPart, MainCtrl.curInfo);
        Click(200, 150);                                      // part 0
        Assert.Equal(Info.PartMode_HeBing_ChooseSecPart, MainCtrl.curInfo);
        Click(100, 150);                                      // part 1
        AssertXy(Assert.Single(Host.Data.LocusList[0].PosList), 200, 200, 200, 100, 100, 100, 100, 200, 200, 200);
    }

    [Fact]
    public void PartZhongFen_PutsAPointBetweenTwoNeighbours()
    {
        host.OpenPlt();
        Ctrl.PartMode_ZhongFen();
        Click(150, 150);
        Click(150, 100);
        Assert.Equal(Info.PartMode_ZhongFen_ChoosePosS, MainCtrl.curInfo);
        Click(200, 100);
        Click(200, 200);
        AssertXy(Host.Data.LocusList[0].PosList[0], 100, 100, 200, 100, 200, 150, 200, 200, 100, 200, 100, 100);
        Assert.True(Ctrl.CanUndo);

        // both points chosen at once (a dragged rectangle): the next step splits at once
        StartAgain();
        Ctrl.ChooseClick(Px(190), Py(90), Px(210), Py(210));
        Ctrl.Task_MouseClick(Px(200), Py(200));
        AssertXy(Host.Data.LocusList[0].PosList[0], 100, 100, 200, 100, 200, 150, 200, 200, 100, 200, 100, 100);

        // the two points clicked in the other order: the new point still goes between them
        StartAgain();
        Click(200, 200);
        Click(200, 100);
        AssertXy(Host.Data.LocusList[0].PosList[0], 100, 100, 200, 100, 200, 150, 200, 200, 100, 200, 100, 100);

        // undo, and the task again up to its first point
        void StartAgain()
        {
            Ctrl.UnDo();
            Ctrl.CancelCurOper();
            MainCtrl.curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.Non;
            Ctrl.PartMode_ZhongFen();
            Click(150, 150);
            Click(150, 100);
        }
    }

    [Fact]
    public void PartChangePartLine_MovesTheClickedPartToTheNextClickedPiece()
    {
        Assert.True(Ctrl.GetMarkData(host.Write("hole.mark", HoleMark), "hole.mark"));
        Ctrl.PartMode_ChangePartLine();
        Assert.Equal(Info.PartMode_ChangeLine_ChoosePiece, MainCtrl.curInfo);
        Click(170, 170);                                      // piece 0
        Click(135, 120);                                      // its hole
        Assert.Equal(Info.PartMode_ChangeLine_ChooseNewPiece, MainCtrl.curInfo);
        Click(350, 150);                                      // piece 1 takes it
        AssertXy(Assert.Single(Host.Data.LocusList[0].PosList), 100, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        Assert.Equal(2, Host.Data.LocusList[1].PosList.Count);
        AssertXy(Host.Data.LocusList[1].PosList[1], 120, 120, 150, 120, 150, 150, 120, 120);
    }

    // a piece left without lines goes in the same step: one UnDo brings both pieces back
    [Fact]
    public void PartChangePartLine_MovingAPiecesOnlyLine_IsOneStepBack()
    {
        host.OpenPlt();
        Ctrl.PartMode_ChangePartLine();
        Click(150, 150);                                      // piece 0
        Click(150, 100);                                      // its only line
        Click(350, 150);                                      // piece 1 takes it
        Assert.Equal(2, Assert.Single(Host.Data.LocusList).PosList.Count);
        Ctrl.UnDo();
        Assert.Equal(2, Host.Data.LocusList.Count);
        AssertXy(Assert.Single(Host.Data.LocusList[0].PosList), 100, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        AssertXy(Assert.Single(Host.Data.LocusList[1].PosList), 300, 100, 300, 200, 400, 200, 400, 100, 300, 100);
    }

    [Fact]
    public void LineChange_MovesTheStretchFromStartOverMiddleToEnd_ToAnotherPiece()
    {
        host.OpenPlt();
        Ctrl.LineChange();
        Assert.Equal(CurrentOperMode.Mode_LineChange, Ctrl.CurOperMode);
        Assert.Equal(Info.PutIn_ChangePiece, MainCtrl.curInfo);
        Click(150, 150);                                      // piece 0
        Assert.Equal(Info.PutIn_ChangeStartPos, MainCtrl.curInfo);
        Click(200, 100);                                      // start
        Click(100, 200);                                      // end
        Click(200, 200);                                      // middle
        Assert.Equal(Info.PutIn_ChangeToNum, MainCtrl.curInfo);
        Click(350, 150);                                      // piece 1
        Assert.Equal(CurrentOperMode.Space, Ctrl.CurOperMode);
        AssertXy(Assert.Single(Host.Data.LocusList[0].PosList), 100, 200, 100, 100, 200, 100);
        Assert.Equal(2, Host.Data.LocusList[1].PosList.Count);
        AssertXy(Host.Data.LocusList[1].PosList[1], 200, 100, 200, 200, 100, 200);
        Assert.True(Ctrl.CanUndo);
    }
    // ---------- 20 inner and outer lines ----------
    [Fact]
    public void InnerOuterLines_HoleFoundOnOpening_ManualOuterToInnerAndInnerToOuter()
    {
        Assert.True(Ctrl.GetMarkData(host.Write("hole.mark", HoleMark), "hole.mark"));   // runs IsInnerOuterline
        List<OnePosList> parts = Host.Data.LocusList[0].PosList;
        Assert.Equal(AutoInnerOuterLine.AutoOuterLine, parts[0].AutoIOLine);
        Assert.Equal(AutoInnerOuterLine.AutoInnerLine, parts[1].AutoIOLine);
        Assert.True(Ctrl.InnerOrOuterline(Host.Data.LocusList[0]));
        Assert.False(Ctrl.InnerOrOuterline(Host.Data.LocusList[1]));

        // each call of the task takes its next step; between them the host's clicks choose
        Ctrl.OuterToInner();
        Assert.Equal(Info.PutIn_ConversePiece, MainCtrl.curInfo);
        ChooseAt(170, 170);                                   // piece 0
        Ctrl.OuterToInner();
        Assert.Equal(Info.PutIn_InnerToOuterSelectPos, MainCtrl.curInfo);
        ChooseAt(200, 100);                                   // a point of its outline
        Ctrl.OuterToInner();
        Assert.Equal(ManualInnerOuterLine.ManualInnerLine, parts[0].ManualIOLine);
        Assert.Equal(ManualInnerOuterLine.Non, parts[1].ManualIOLine);
        Assert.Equal(Info.Space, MainCtrl.curInfo);

        Ctrl.InnerToOuter();
        ChooseAt(170, 170);
        Ctrl.InnerToOuter();
        ChooseAt(150, 150);                                   // a point of the hole
        Ctrl.InnerToOuter();
        parts = Host.Data.LocusList[0].PosList;
        Assert.Equal(ManualInnerOuterLine.ManualOuterLine, parts[1].ManualIOLine);
        Assert.Equal(ManualInnerOuterLine.ManualInnerLine, parts[0].ManualIOLine);
        Ctrl.UnDo();
        Assert.Equal(ManualInnerOuterLine.Non, Host.Data.LocusList[0].PosList[1].ManualIOLine);

        // a piece of one line has nothing to turn
        Ctrl.InnerToOuter();
        ChooseAt(350, 150);
        using (var closer = new DialogCloser(DialogResult.Yes))
        {
            Ctrl.InnerToOuter();
            Assert.Single(closer.Texts);                      // OperationMeaningless
        }
        Assert.Equal(ManualInnerOuterLine.Non, Host.Data.LocusList[1].PosList[0].ManualIOLine);
    }

    [Fact]
    public void ShiBieNeiBuXian_PutsTheOutlineOfAChosenPieceLast()
    {
        Assert.True(Ctrl.GetMarkData(host.Write("hole.mark", HoleMark), "hole.mark"));
        Ctrl.ShiBieNeiBuXian(true);                           // nothing chosen: nothing done
        Assert.Equal(120, Host.Data.LocusList[0].PosList[1].PosList[0].Pos.X, 6);
        ChooseAt(170, 170);
        Ctrl.ShiBieNeiBuXian(true);
        List<OnePosList> parts = Host.Data.LocusList[0].PosList;
        AssertXy(parts[0], 120, 120, 150, 120, 150, 150, 120, 120);
        AssertXy(parts[1], 100, 100, 200, 100, 200, 200, 100, 200, 100, 100);
        Assert.True(Ctrl.CanUndo);
    }

    // ---------- the branches the tasks rest on ----------
    [Fact]
    public void ResidualLines_BlockTheTasks_UntilCleared()
    {
        host.OpenPlt();
        double step = MachineParaList.CutOff_XLenth;
        MachineParaList.CutOff_XLenth = 150;                  // one cut line across the 300 mm marker
        try { Ctrl.ResidualClothCutOff(ResidualLineType.All); }
        finally { MachineParaList.CutOff_XLenth = step; }
        Assert.False(Ctrl.IsResidualClothEmpty);
        var starts = new Action[] { Ctrl.AddNewPunch, Ctrl.LineChange, Ctrl.PartMode_ChaiFen, Ctrl.PartMode_TarChaiFen,
            Ctrl.PartMode_ZhongFen, Ctrl.PartMode_HeBing, Ctrl.PartMode_FanXiang, Ctrl.PartMode_ChangePartLine,
            Ctrl.InnerToOuter, Ctrl.OuterToInner };
        string text = Language.ClearResidualCloth;
        Language.ClearResidualCloth = "Clear the residual cloth first";
        try
        {
            using (var closer = new DialogCloser(DialogResult.Yes))
            {
                foreach (Action start in starts) start();
                Assert.Equal(Enumerable.Repeat("Clear the residual cloth first", starts.Length), closer.Texts);
            }
        }
        finally { Language.ClearResidualCloth = text; }
        Assert.Equal(CurrentOperMode.Space, Ctrl.CurOperMode);
        Assert.Equal(Info.Space, MainCtrl.curInfo);

        Ctrl.ClearResidualLines();
        Ctrl.PartMode_FanXiang();
        Assert.Equal(CurrentOperMode.Part_FanXiang, Ctrl.CurOperMode);
    }
}
