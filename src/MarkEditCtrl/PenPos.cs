/*
 * PenPos holds one point with relative and absolute angles, an index and a distance from the line;
 * OnePartPen groups such points with a type that starts as Space. The constructor zeroes both
 * angles, and PosID and LineDis keep the default 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MarkEditCtrl
{
    public class PenPos
    {
        public Point Pos;            //坐标
        public double RelCorner;     //相对旋转角度
        public double AbsCorner;     //绝对旋转角度
        public int PosID;            //相对于原始线的索引值，多咯一根空走线就应该去除空走线数量的值

        /// <summary>
        ///画笔距离线的距离 
        /// </summary>
        public double LineDis;       
        public PenPos()
        {
            Pos = new Point();
            RelCorner = 0;
            AbsCorner = 0;
        }
    }

    public class OnePartPen
    {
        public List<PenPos> PosList;
        public NeiBuXianType Type = NeiBuXianType.Space;
        public OnePartPen()
        {
            PosList = new List<PenPos>();
        }
    }
}
