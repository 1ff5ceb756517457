/*
 * One contour point: its position, selection and cutting flags, notch data, and derived values.
 * Helper.GetCorner fills the corner and distance fields.
 */
namespace MarkEditCtrl
{
    /// <summary>
    /// 轮廓上的一个点
    /// </summary>
    public class LocusPos
    {
        public Point Pos;                                    //坐标，mm
        public int PosID = 0;                                //点的ID
        public bool Choosed = false;                         //是否选中
        public bool CutDown = false;                         //P1 标志
        public PointType Pointtype = PointType.Locuspos;     //点类型
        public KnifeRaise RaiseCut = KnifeRaise.auto;        //抬刀设置：P2=raise，P3=notraise，无=auto
        /// <summary>
        /// This is the signed turn at this point, positive when counter-clockwise. It is 0 at both
        /// ends of an open line; on a closed line the first and last points both hold the turn at
        /// the join.
        /// </summary>
        public double RelCorner;                             //相对转角（度）
        /// <summary>
        /// This is the direction towards the next point from atan2. A repeated point, or the last
        /// point, keeps the previous direction.
        /// </summary>
        public double AbsCorner;                             //绝对方向角（度）
        /// <summary>
        /// LineDis is 0 for the last point.
        /// </summary>
        public double LineDis;                               //到下一点的距离
        public IVU_CutPos IVUCutPos;                         //I/V/U 刀口数据
        public bool StartCutPos = false;
        public bool IsNewStartPos = false;                   //选定的切割起点
        public double DisToOtherLocus;                       //到其它块的最小距离
        public int DisToOtherLocus_S;                        //靠近其它块的起点索引
        public int DisToOtherLocus_E;                        //靠近其它块的终点索引
        public DisToOtherLocus_PosType DisToOtherLocus_postype = DisToOtherLocus_PosType.OldPos;
        public bool isMinDisPoint = false;                   //DisToOtherLocus 最小的点
        /// <summary>
        /// This is the distance between the previous and next points, where the first and last
        /// points use themselves in place of the missing neighbour.
        /// </summary>
        public double Dis_BefAft;                            //前后距离（仅显示）
        public double ICutAbsAngle;                          //I刀口角度
        public double ICutRelAngleAft;
        public double ICutRelAngleBef;

        public LocusPos()
        {
            Pos = new Point();
            IVUCutPos = new IVU_CutPos();
        }
    }
}
