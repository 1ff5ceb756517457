/*
 * Holds one ordered run of points inside a locus, with its bounding box, cut direction and
 * automatic and manual inner/outer line settings. The constructor gives every new run the same
 * defaults: CW direction, AutoOuterLine, manual setting Non, isChongDieBian false, ID 0 and
 * unselected.
 */
using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// 一条线的数据类
    /// </summary>
    public class OnePosList
    {
        public bool isChongDieBian = false;                     //是否将多线分列
        public bound_Rect B_Rect;                               //这列点包围的区域

        public List<LocusPos> PosList;                          //一条线的容器
        public Direction CutDir;                                //切割方向
        public AutoInnerOuterLine AutoIOLine;                   //系统算的内外部线
        public ManualInnerOuterLine ManualIOLine;               //人工根据切割的爆破点修改的内外部线
        public int ID=0;
        public bool Choosed = false;                            //是否选中

        /// <summary>
        /// 构造函数
        /// </summary>
        public OnePosList()
        {
            isChongDieBian = false;
            B_Rect = new bound_Rect();
            PosList = new List<LocusPos>();
            CutDir = Direction.CW;
            AutoIOLine = AutoInnerOuterLine.AutoOuterLine;
            ManualIOLine = ManualInnerOuterLine.Non;
        }

    }
}
