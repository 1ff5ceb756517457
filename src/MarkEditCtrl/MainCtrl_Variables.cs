/*
 * Holds the static state shared by every MainCtrl instance: drawing pens, one current-step enum
 * per editing operation, small selection index holders, display flags and a lock object. Each task
 * field starts at its Non value and the general mode starts at CurTask.Space, so a freshly loaded
 * control has no operation in progress. The nested index classes clamp negative values in their
 * setters, so stored indices stay at 0 or above, except PartNum, which keeps -1. Because all of it
 * is static, a change made through one MainCtrl is seen by every other one in the process.
 */
using System.Collections.Generic;
using System.Drawing;
namespace MarkEditCtrl
{
    /// <summary>
    /// 主控制器类
    /// </summary>
    public partial class MainCtrl
    {
        #region 画笔变量
        /// <summary>
        /// 当前激活的笔
        /// </summary>
        public static Pen curPen = new Pen(Color.Green, 1);
     
        /// <summary>
        /// A second pen with the same starting color and width as curPen; it is a separate object,
        /// so changing one pen's color or width leaves the other as it was.
        /// </summary>
        public static Pen curPen_DrawWai = new Pen(Color.Green, 1);
        #endregion




       
      

        #region 变换区变量
        #region 变换枚举变量
        /// <summary>
        /// 移动任务
        /// </summary>
        public static TransTask curTransTask = TransTask.Non;
        /// <summary>
        /// Each of these fields tracks the step of one interactive operation and starts at Non,
        /// meaning that operation is idle.
        /// </summary>
        public static ChangeStartPosTask curChangeStartPosTask = ChangeStartPosTask.Non;
        public static ReverseTask curReverseTask = ReverseTask.Non;
        public static ManualSortTask curManualSortTask = ManualSortTask.Non;
        public static Part_PartSort_Task curPart_ManualSortTask = Part_PartSort_Task.Non;

        #region Event_20091026 Add When Changed
        /// <summary>
        /// Same pattern for the remaining line, punch, delete and part edits;
        /// curPart_ChangeLine_Task and curPart_Part_ChangeLine_Task share a type but are separate
        /// fields, so setting one leaves the other unchanged.
        /// </summary>
        public static LineChangeTask curLineChangeTask = LineChangeTask.Non;
        public static AddNewPunchTask curAddNewPunchTask = AddNewPunchTask.Non;
        public static Part_ChangeLine_Task curPart_ChangeLine_Task = Part_ChangeLine_Task.Non;
        public static Del_PartTask curDel_PartTask = Del_PartTask.Non;
        public static Del_PointTask curDel_PointTask = Del_PointTask.Non;
        public static Del_PunchTask curDel_PunchTask = Del_PunchTask.Non;
        public static Del_ITask curDel_ITask = Del_ITask.Non;
        public static Part_ChaiFen_Task curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.Non;
        public static Part_TarChaiFen_Task curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.Non;
        public static Part_ZhongFen_Task curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.Non;
        public static Part_HeBing_Task curPart_Part_HeBing_Task = Part_HeBing_Task.Non;
        public static Part_ChangeLine_Task curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.Non;
        public static Part_FanXiang_Task curPart_Part_FanXiang_Task = Part_FanXiang_Task.Non;
        #endregion

        #endregion
        public static PathPlanningTask curPathPlanningTask = PathPlanningTask.Non;
        public static PartOrderChangeTask curPartOrderChangeTask = PartOrderChangeTask.Non;

        public static InnerToOuterTask curInnerToOuterTask = InnerToOuterTask.Non;
        public static OuterToInnerTask curOuterToInnerTask = OuterToInnerTask.Non;

        public static DeleteRepeatAreaTask curDeleteRepeatAreaTask = DeleteRepeatAreaTask.Non;
        public static FoldTask curFoldTask = FoldTask.Non;
        public static RotateTask curRotateTask = RotateTask.Non;
        public static MeatureDisTask curMeatureDisTask = MeatureDisTask.Non;
        /// <summary>
        /// These holders are created once at type initialization, so every caller reads and writes
        /// the same objects unless a field is reassigned.
        /// </summary>
        public static TaskPos curTaskPos = new TaskPos();
        public static Task_PartLine curTask_PartLine = new Task_PartLine();
        public static RotateTaskPos curRotateTaskPos = new RotateTaskPos();
        #endregion

        #region 公共变量
        #region 空间
        /// <summary>
        /// 当前任务是
        /// </summary>
        public static CurTask m_curTask = CurTask.Space;
        public static bool IsRectChoose = false;

        public static TransHistory transHis = new TransHistory();

        /// <summary>
        /// Pairs an integer index with a double coordinate; both start at 0 because the constructor
        /// sets nothing.
        /// </summary>
        class pos_index
        {
            public int i;
            public double x;
            public pos_index()
            {

            }
        }


        #endregion

        #region Please ignore Changing Scale, Because it couldn't work.
        private static double zoomInScale = 1;
        #endregion

        /// <summary>
        /// Static object usable as the monitor for lock statements; being static, one lock
        /// serializes access across all MainCtrl instances.
        /// </summary>
        public static object FileDataLock = new object();

        public static bool BoundBoxVisible = false;   //由于该需求被取消，改为永远不显示
        public static bool MarkVisible = true;
        public static bool StartPosVisible = true;
        public static bool EmptyRunVisible = false;      //空走路线显示,暂时作废
        public static bool ArrowsVisible = false;
        public static bool OrigionPltShow = false;  //原始文件显示
        /// <summary>
        /// 重叠块配对列表
        /// </summary>
        public static List<OverLap> OverLapNumPair = new List<OverLap>();
        /// <summary>
        /// Pairs two locus indices; the setters turn any negative value into 0, so new OverLap(-1,
        /// 4) stores 0 and 4, and a passed -1 cannot be told apart from a real index 0.
        /// </summary>
        public class OverLap
        {
            private int locusIndex1 = 0;
            private int locusIndex2 = 0;
            public OverLap(int index1, int index2)
            {
                LocusIndex1 = index1;
                LocusIndex2 = index2;
            }
            public int LocusIndex1
            {
                get { return locusIndex1; }
                set { if (value < 0) locusIndex1 = 0; else locusIndex1 = value; }
            }
            public int LocusIndex2
            {
                get { return locusIndex2; }
                set { if (value < 0) locusIndex2 = 0; else locusIndex2 = value; }
            }
        }
        /// <summary>
        /// 已经选中的裁片是
        /// </summary>
        public static ChooseType CurChooseType = ChooseType.Piece;
        /// <summary>
        /// Same clamping for a single locus index: new ChoosedPieceNum(-2).LocusIndex reads back as
        /// 0.
        /// </summary>
        public class ChoosedPieceNum
        {
            private int locusIndex = 0;
            public ChoosedPieceNum(int index)
            {
                LocusIndex = index;
            }
            public int LocusIndex
            {
                get { return locusIndex; }
                set { if (value < 0) locusIndex = 0; else locusIndex = value; }
            }
        }
        /// <summary>
        /// Addresses one point by locus, part and point index; the constructor goes through the
        /// setters, so each of the three is clamped at 0 from the start.
        /// </summary>
        public class ChoosedPointNum
        {
            private int locusIndex = 0;
            private int partIndex = 0;
            private int pointIndex = 0;
            public ChoosedPointNum(int index1, int index2, int index3)
            {
                LocusIndex = index1;
                PartIndex = index2;
                PointIndex = index3;
            }
            public int LocusIndex
            {
                get { return locusIndex; }
                set { if (value < 0) locusIndex = 0; else locusIndex = value; }
            }
            public int PartIndex
            {
                get { return partIndex; }
                set { if (value < 0) partIndex = 0; else partIndex = value; }
            }
            public int PointIndex
            {
                get { return pointIndex; }
                set { if (value < 0) pointIndex = 0; else pointIndex = value; }
            }
        }
        /// <summary>
        /// 已经选中的内外部线
        /// </summary>
        private class InnerOuterLine
        {
            private int locusIndex = 0;
            public InnerOuterLine(int index)
            {
                LocusIndex = index;
            }
            public int LocusIndex
            {
                get { return locusIndex; }
                set { if (value < 0) locusIndex = 0; else locusIndex = value; }
            }
        }
        /// <summary>
        /// Unlike the other holders this clamps to -1 rather than 0: -5 becomes -1 and -1 stays -1,
        /// so -1 remains a distinct stored value.
        /// </summary>
        private class PartNum
        {
            private int locusIndex = 0;

            public PartNum(int index)
            {
                LocusIndex = index;
            }
            public int LocusIndex
            {
                get { return locusIndex; }
                set { if (value < -1) locusIndex = -1; else locusIndex = value; }
            }
        }
        /// <summary>
        /// Display defaults: angle and distance readout off, no info message, and the message kind
        /// preset to ChangeLineOver.
        /// </summary>
        public static bool IsShowAngleDis = false;

        public static Info curInfo = Info.Space;

        public static ShowMsgEnum CurShowMsg = ShowMsgEnum.ChangeLineOver;
        #endregion

        private static double regionScale = 10;
        /// <summary>
        /// One stopwatch shared by every instance; it is created stopped, so its elapsed time is 0
        /// until some code starts it.
        /// </summary>
        private static System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();

    }
}
