namespace MarkEditCtrl
{
    // ---------- 任务状态（Non 在前） ----------
    public enum TransTask { Non, ChooseNum, StartPos, EndPos }
    /// <summary>
    /// These task enums each start with Non, so a task field that is never assigned (value 0) means
    /// no step is in progress. Their later members name what the user is asked to pick.
    /// </summary>
    public enum ChangeStartPosTask { Non, ChoosePiece, ChoosePos }
    public enum ReverseTask { Non, ChooseNum, ChoosePos }
    public enum ManualSortTask { Non, ChooseNum }
    public enum Part_PartSort_Task { Non, ChoosePiece, ChoosePart }
    public enum LineChangeTask { Non, ChooseNum, StartPos, MidPos, EndPos, PieceNum }
    public enum AddNewPunchTask { Non, ChoosePiece, Location }
    public enum Part_ChangeLine_Task { Non, ChoosePiece, ChooseFirPart, ChooseNewPiece }
    public enum Del_PartTask { Non, ChoosePiece, Del }
    public enum Del_PunchTask { Non, ChoosePiece, Del }
    public enum Del_ITask { Non, ChoosePiece, Del }
    /// <summary>
    /// Del_PointTask has no step besides Non.
    /// </summary>
    public enum Del_PointTask { Non }
    /// <summary>拆分</summary>
    public enum Part_ChaiFen_Task { Non, ChoosePiece, ChoosePart, ChoosePosS, ChoosePosE }
    /// <summary>
    /// Part_TarChaiFen_Task has one point pick fewer than Part_ChaiFen_Task, because it has no
    /// ChoosePosE.
    /// </summary>
    public enum Part_TarChaiFen_Task { Non, ChoosePiece, ChoosePart, ChoosePosS }
    /// <summary>中分</summary>
    public enum Part_ZhongFen_Task { Non, ChoosePiece, ChoosePart, ChoosePosS, ChoosePosE }
    /// <summary>合并</summary>
    public enum Part_HeBing_Task { Non, ChoosePiece, ChooseFirPart, ChooseSecPart }
    /// <summary>反向</summary>
    public enum Part_FanXiang_Task { Non, ChoosePiece, ChoosePart }
    /// <summary>
    /// Like LineChangeTask, path planning asks for a middle point (MidPos) in addition to the start
    /// and end points.
    /// </summary>
    public enum PathPlanningTask { Non, ChooseNum, StartPos, MidPos, EndPos }
    public enum PartOrderChangeTask { Non, ChooseNum, SelectPoint }
    public enum InnerToOuterTask { Non, ChooseNum, SelectPoint }
    public enum OuterToInnerTask { Non, ChooseNum, SelectPoint }
    public enum DeleteRepeatAreaTask { Non, ChooseFirstPiece, ChooseSecondPiece }
    public enum FoldTask { Non, StartPos, EndPos }
    public enum RotateTask { Non, CenterPos, FirPos, SecPos }
    public enum MeatureDisTask { Non, StartPos, EndPos }
    /// <summary>
    /// Unlike the task enums above, CurTask has only the member Space.
    /// </summary>
    public enum CurTask { Space }

    // ---------- 操作模式与进度 ----------
    /// <summary>操作模式，Space = 空闲</summary>
    public enum CurrentOperMode
    {
        /// <summary>
        /// The values are implicit and follow position, with Space = 0 as the idle default.
        /// Inserting a member shifts the numeric value of every member after it.
        /// </summary>
        Space, Mode_Non, Mode_Show, Mode_MoNi, Mode_MeasureDis, Mode_TransPiece, Mode_ManualSort,
        Mode_NonLocus, Mode_LineChange, Mode_ChangeStartPos, Mode_DelPiece, AddNewPunch, DelI, DelPart,
        DelPoint, DelPunch, DeleteRepeatArea, Fold, Rotate, InnerToOuter, OuterToInner, PartOrderChange,
        PathPlanning, Reverse, ZhongFen, Part_ChaiFen, Part_TarChaiFen, Part_ChangeLine, Part_FanXiang,
        Part_HeBing, Part_PartSort
    }

    public enum CurrentOperProgress
    {
        /// <summary>
        /// Space (0) means no operation is in progress.
        /// </summary>
        Space, Trans, ChangeStartPos, Reverse, LineChange, PathPlanning, PartOrderChange, InnerToOuter,
        OuterToInner, DeleteRepeatArea, Rotate_Random, Fold_Random
    }

    /// <summary>
    /// PieceMoveType has only the single member Non.
    /// </summary>
    public enum PieceMoveType { Non }

    /// <summary>操作提示</summary>
    public enum Info
    {
        /// <summary>
        /// Space (0) stands for no prompt; every other member names the input the user is asked
        /// for.
        /// </summary>
        Space, PutIn_MeasureSizeStartPos, PutIn_MeasureSizeEndPos, PutIn_FoldStartPos, PutIn_FoldEndPos,
        PutIn_TransPiece, PutIn_TransStartPos, PutIn_TransEndPos, PutIn_ChangeStartPosPiece,
        PutIn_ChangeStartPosPoint, PutIn_ReversePiece, PutIn_ReversePoint, PutIn_ManualSort,
        PutIn_ManualSortOkCancel, Info_PartMode_PartSort_ChoosePiece, Info_PartMode_PartSort_ChoosePart,
        PutIn_RotateCenterPos, PutIn_RotateFirPos, PutIn_RotateSecPos, PutIn_ChangePiece, PutIn_ChangeStartPos,
        PutIn_ChangeEndPos, PutIn_ChangeMidPos, PutIn_ChangeToNum, PartMode_TarChaiFen_ChoosePiece,
        PartMode_TarChaiFen_ChoosePart, PartMode_TarChaiFen_ChoosePosS, PartMode_ChaiFen_ChoosePiece,
        PartMode_ChaiFen_ChoosePart, PartMode_ChaiFen_ChoosePosS, PartMode_ChaiFen_ChoosePosE,
        PartMode_ZhongFen_ChoosePiece, PartMode_ZhongFen_ChoosePart, PartMode_ZhongFen_ChoosePosS,
        PartMode_ZhongFen_ChoosePosE, PartMode_HeBing_ChoosePiece, PartMode_HeBing_ChooseFirPart,
        PartMode_HeBing_ChooseSecPart, PutIn_Del_ChoosePiece, PutIn_Del_Element,
        PartMode_ChangeLine_ChoosePiece, PartMode_ChangeLine_ChooseFirPart, PartMode_ChangeLine_ChooseNewPiece,
        PartMode_FanXiang_ChoosePiece, PartMode_FanXiang_ChoosePart, PutIn_AddNewPunch_ChoosePiece,
        PutIn_AddNewPunch_Location, PutIn_DelPunch_ChoosePiece, PutIn_DelPunch_ChoosePunch,
        PutIn_DelI_ChoosePiece, PutIn_DelI_ChoosePunch, PutIn_PathPlanningPiece, PutIn_PathPlanningStartPos,
        PutIn_PathPlanningEndPos, PutIn_PathPlanningMidPos, PutIn_PathPlanningOKCancel, PutIn_ConversePiece,
        PutIn_InnerToOuterSelectPos, PutIn_DeleteRepeatAreaFirstPiece, PutIn_DeleteRepeatAreaSecondPiece,
        PutIn_DelPiece
    }

    /// <summary>给宿主的消息</summary>
    public enum ShowMsgEnum
    {
        /// <summary>
        /// There is no neutral first member here, so a ShowMsgEnum field that is never assigned
        /// holds ChangeLineOver.
        /// </summary>
        ChangeLineOver, ChangeStartPosOver, ClearResidualClothFirst, ClearResidualLines, AddResidualLines,
        DelPoles, CannotMoNi, Rotate90, Rotate180, FoldX, FoldY
    }

    // ---------- 命令 ----------
    /// <summary>排序方式</summary>
    public enum SortOrder
    {
        /// <summary>
        /// SmallToBig is the zero value, so it is what an unassigned SortOrder holds.
        /// </summary>
        SmallToBig, BigToSmall, MoveCutLeastDis, ManualSort, ZigzagDownToUp, ZigzagUpToDown, RunLeastDis, Up, Auto
    }

    /// <summary>
    /// Rotate_90 is the zero value of this enum.
    /// </summary>
    public enum Rotate_FoldMothed { Rotate_90, Rotate_180, Rotate_AnyAngle, Fold_AnyLine, Fold_X, Fold_Y }

    /// <summary>刀口转换：ItoV\ItoP\ItoUp\ItoDown\PtoI\VtoI\ItoA</summary>
    public enum I_V_UCutPoint { ItoV, ItoP, ItoUp, ItoDown, PtoI, VtoI, ItoA }

    /// <summary>余布切断：全部、外段（首尾段）、内段（中间段）</summary>
    public enum ResidualLineType { All, Outer, Inner }

    // ---------- 几何与文件 ----------
    /// <summary>点类型</summary>
    public enum PointType { Locuspos, ICutpos, VCutpos_S, VCutpos_M, VCutpos_E, UPCutpos, DownCutpos }

    /// <summary>抬刀：auto=无标志，raise=P2，notraise=P3</summary>
    public enum KnifeRaise { auto, raise, notraise }

    /// <summary>
    /// Circle is the zero value, so it is what an unassigned PoleType holds.
    /// </summary>
    public enum PoleType { Circle, Square }

    /// <summary>
    /// Small is the default pole size, being the zero value.
    /// </summary>
    public enum PoleSize { Small, Median, Big }

    /// <summary>余布线内外：outer=OC，inner=C</summary>
    public enum ResidualInnerOuter { outer, inner }

    /// <summary>
    /// OldPos is the zero value and also the value LocusPos initializes DisToOtherLocus_postype
    /// with.
    /// </summary>
    public enum DisToOtherLocus_PosType { OldPos, XiFenPos }

    /// <summary>切割方向</summary>
    public enum Direction { CW, CCW }

    /// <summary>系统算的内外部线</summary>
    public enum AutoInnerOuterLine { AutoOuterLine, AutoInnerLine }

    /// <summary>人工设置的内外部线</summary>
    public enum ManualInnerOuterLine { Non, ManualOuterLine, ManualInnerLine }

    /// <summary>内部线类型</summary>
    public enum NeiBuXianType { Space }

    /// <summary>切割数据单位（Gerber）：0.1mm, 0.01inch, 0.01mm, 0.001inch</summary>
    public enum CutDataUnit_Enum { MM_10 = 0, Inch_10 = 1, MM_100 = 2, Inch_100 = 3 }
}
