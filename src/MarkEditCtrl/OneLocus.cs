/*
 * Holds one piece: its point runs, pole marks, repeat lines, stripe points and pen lists, plus
 * selection, IsNonLocus and IsMoNiLocus flags. The constructor creates every list empty, so a new
 * locus can be filled by appending, as MarkReader does. DelPos removes points by PosID. Show draws
 * each run as an open polyline through MainCtrl's user-to-screen conversions, and CopyTo hands the
 * work to MainCtrl.CopyLocusData.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MarkEditCtrl
{
    /// <summary>
    /// 一个块的数据
    /// </summary>
    public class OneLocus
    {
        public bound_Rect B_Rect;                            //块包含的左下、右上坐标

        /// <summary>
        /// Starts as new Region(), which in System.Drawing is an infinite region, until other code
        /// replaces it.
        /// </summary>
        public Region region;                                //此属性与裁片的排放有关，不存盘

        public List<OnePosList> PosList;                     //存储一个块的多列点

        public List<PolePos> PolePosList;//点孔和钻孔信息

        public List<RepeatLine> RLine;

        /// <summary>
        /// Starts false, so a freshly read locus can still be optimized.
        /// </summary>
        public bool IsSorted=false;                          //该块已经优化后，表示不能再二次对自身优化了 

        public Point CenterPos;                              //块旋转中心位置，一般设在左下角（在钻孔旋转NC内部线时用）
        public List<StripePoint> StripePosList;              //条纹点，一般是带条纹面料时候使用
        public List<OneLocusPenList> LocusPenList;           //该数组再添加数据的时候使用

        private bool choosed;                                //该块已被选中

        /// <summary>
        /// Starts at 1; nothing in this class changes it.
        /// </summary>
        public int PenMo_NeedFindPenAreaNum = 1;

        private bool closeLocus= true;
        /// <summary>
        /// Defaults to true, unlike the other flags, so a locus counts as closed unless a caller
        /// clears it.
        /// </summary>
        public bool CloseLocus
        {
            get
            {
                return closeLocus;
            }
            set
            {
                closeLocus = value;
            }
        }

        private bool isNonLocus;                //是否为空走块
        /// <summary>
        /// 是否为空走块
        /// </summary>
        public bool IsNonLocus
        {
            get { return isNonLocus; }
            set { isNonLocus = value; }
        }

        private bool isMoNiLocus = false;
        /// <summary>
        /// 是否为模拟块(主要用于回步块,要模拟每块的真实移动)
        /// </summary>
        public bool IsMoNiLocus
        {
            get { return isMoNiLocus; }
            set { isMoNiLocus = value; }
        }

        public bool Choosed
        {
            get { return choosed; }
            set { choosed = value; }
        }

        private int serialNum;
        public int SerialNum
        {
            get { return serialNum; }
            set { serialNum = value; }
        }

        private double area;
        public double Area
        {
            get { return area; }
            set { area = value; }
        }

        private int locusID;
        public int LocusID
        {
            get { return locusID; }
            set { locusID = value; }
        }


        /// <summary>
        /// Starts at -1 instead of the int default of 0.
        /// </summary>
        private int bedNum = -1;
        public int BedNum
        {
            get
            {
                return bedNum;
            }

            set
            {
                bedNum = value;
            }
        }
       
        /// <summary>
        /// 构造函数，初始化块信息
        /// </summary>
        public OneLocus()
        {
            region = new Region();
            B_Rect = new bound_Rect();
            CenterPos = new Point{};
            PosList = new List<OnePosList>();
            PolePosList = new List<PolePos>();
            RLine= new List<RepeatLine>();
            choosed = false;
            StripePosList = new List<StripePoint>();
            isNonLocus = false;
            LocusPenList = new List<OneLocusPenList>();
        }

        /// <summary>
        /// 删除块的一个点
        /// </summary>
        /// <param name="Pos">点对象</param>
        public void DelPos(LocusPos Pos)
        {
            // Scans every run and removes the first point with a matching PosID from each; break
            // leaves only the inner loop, so the other runs are still checked, and when nothing
            // matches the locus is unchanged.
            for (int i = 0; i < PosList.Count; i++)
            {
                for (int j = 0; j < PosList[i].PosList.Count; j++)
                {
                    if (PosList[i].PosList[j].PosID == Pos.PosID)
                    {
                        PosList[i].PosList.RemoveAt(j);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="draw">画布</param>
        public void Show(Graphics draw)
        {
            // Joins consecutive points of each run with the selected or unselected color. A run
            // with fewer than two points draws nothing, and the last point is not joined back to
            // the first. The pen is disposed when drawing ends.
            using (Pen pen = new Pen(ShowLocus.GetColor(Choosed ? ColorPen.Choosed : ColorPen.NonChoosed), 1))
                for (int i = 0; i < PosList.Count; i++)
                    for (int j = 0; j < PosList[i].PosList.Count - 1; j++)
                        draw.DrawLine(pen, MainCtrl.UserToScreen_XPos(PosList[i].PosList[j].Pos.X), MainCtrl.UserToScreen_YPos(PosList[i].PosList[j].Pos.Y),
                            MainCtrl.UserToScreen_XPos(PosList[i].PosList[j + 1].Pos.X), MainCtrl.UserToScreen_YPos(PosList[i].PosList[j + 1].Pos.Y));
        }

        /// <summary>
        /// 复制到
        /// </summary>
        /// <param name="locus"></param>
        public void CopyTo(OneLocus locus)
        {
            // This locus is the source and the argument the target, so data flows from this into
            // locus.
            MainCtrl.CopyLocusData(this, locus);
        }
    }
}
