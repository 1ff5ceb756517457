/*
 * Handles edges that overlap between two loci, copies and merges locus data, and renumbers chosen
 * loci by area. JugeIsTwoRectMixed is a quick bounding-box test and line_segment computes where
 * two lines cross. DoActionRepeatCut records an overlapping stretch as a RepeatLine on the source
 * locus and cuts that stretch out of the target locus's point lists, splitting a part in two when
 * the stretch lies inside it. The Copy methods build new objects field by field: CopyLocusData
 * drives CopyPosData, CopyPoleData, CopyStripeData and CopyRlineData, while CombineTwoLocus and
 * CombineTwoPart append one locus or part onto another. Sort_SmallToBig and Sort_BigToSmall work
 * on the shared curFileData, snapshot it into curFileData_Buf first, and reassign SerialNum among
 * the chosen loci.
 */
using System;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Drawing;
using adtoCommon;
using System.Data.Sql;   
using System.Management;


namespace MarkEditCtrl 
{   
    /// <summary>
    /// 功能：Mark点处理
    /// </summary>
    public partial class MainCtrl
    {
         /// <summary>
        /// 功能：线段求交，求得交点
        /// </summary>
        private void line_segment(Point p1, Point p2,
                                 Point p3, Point p4, ref Point IntersectXY)
        {                                        
            // Finds where the infinite line through p1 and p2 meets the infinite line through p3
            // and p4. It writes that point into IntersectXY only if the point lies within the box
            // of p3-p4 and close enough to p1. In every other case IntersectXY keeps whatever the
            // caller put in. Example: p1 (0,0), p2 (10,0), p3 (5,-5) and p4 (5,5) give the point
            // (5,0), which is written when 5 is below RepeatCutMaxWidth.
            double a = 0; 
            double b = 0;
            double c = 0;
            double d = 0;
            double s = 0;
            double t = 0;
            double m1 = 0;
            double m2 = 0;

            // a and b are the coefficients of the first line written as a*x + b*y + c = 0, and (a,
            // b) is a normal to it because it is perpendicular to p2 - p1. d and s play the same
            // role for the second line.
            a = p1.Y - p2.Y;
            d = p3.Y - p4.Y; 

            b = p2.X - p1.X;
            s = p4.X - p3.X;

            // d*b - a*s is the determinant of the two-line system. Zero means the lines are
            // parallel or identical, and no point is produced. The test is an exact comparison
            // with zero, with no tolerance.
            if (d * b - a * s == 0)
            {      //线段平行  
            
            }
            else
            {
                // c and t complete each line equation by putting a known point on it: a*p1.X +
                // b*p1.Y + c is zero, and d*p3.X + s*p3.Y + t is zero.
                c = (p2.Y - p1.Y) * p1.X - (p2.X - p1.X) * p1.Y;
                t = (p4.Y - p3.Y) * p3.X - (p4.X - p3.X) * p3.Y;

                // Cramer's rule on a*x + b*y = -c and d*x + s*y = -t gives the crossing point,
                // with m1 as its X and m2 as its Y. Both use the nonzero denominator checked
                // above. In the example, c = 0, t = 50 and the denominator is -100, so m1 = -500 /
                // -100 = 5 and m2 = 0.
                m1 = ((s * c - b * t) / (d * b - a * s)); 
                m2 = ((a * t - d * c) / (d * b - a * s)); 

                // These snaps pull a result that lies within 1e-8 of a segment's smallest X or Y
                // onto that exact value. This keeps the inclusive range test below from being lost
                // to rounding on a horizontal or vertical edge. When both snaps for a coordinate
                // apply, the later one sets the final value.
                if (Math.Abs(m1 - Math.Min(p1.X, p2.X)) < 0.00000001)
                    m1 = Math.Min(p1.X, p2.X);
                if (Math.Abs(m1 - Math.Min(p3.X, p4.X)) < 0.00000001)
                    m1 = Math.Min(p3.X, p4.X);
                if (Math.Abs(m2 - Math.Min(p1.Y, p2.Y)) < 0.00000001)
                    m2 = Math.Min(p1.Y, p2.Y);
                if (Math.Abs(m2 - Math.Min(p3.Y, p4.Y)) < 0.00000001)
                    m2 = Math.Min(p3.Y, p4.Y);

                // Only the second segment, p3 to p4, bounds the point, through its axis-aligned
                // box widened by 1e-8 on each side. p1 and p2 serve only to define a line, and p1
                // is the origin for the distance test below.
                if (m1 >= Math.Min(p3.X, p4.X) - 0.00000001 && m1 <= Math.Max(p3.X, p4.X) + 0.00000001 &&
                    m2 >= Math.Min(p3.Y, p4.Y) - 0.00000001 && m2 <= Math.Max(p3.Y, p4.Y) + 0.00000001)
                {
                    // The crossing must also lie strictly closer to p1 than
                    // MachineParaList.RepeatCutMaxWidth, measured as straight-line distance. At or
                    // beyond that distance IntersectXY is left as it was.
                    if (Math.Sqrt((m1 - p1.X) * (m1 - p1.X) + (m2 - p1.Y) * (m2 - p1.Y)) < MachineParaList.RepeatCutMaxWidth)
                    {
                        IntersectXY.X = m1;
                        IntersectXY.Y = m2;
                    } 
                }
            }
        }

        /// <summary>
        /// 功能: 重叠边线连刀函数
        /// </summary>
        private bool DoActionRepeatCut(LocusPos p1, LocusPos p2, int relation1, int relation2,
           OneLocus Sclocus, OneLocus Tglocus, int partindex, int pointindex)
        {                                            // DoActionRepeatCut函数代码                          //开始重叠边线重叠行为
            // Handles one overlap between a source segment p1-p2 and the Tglocus segment from
            // point pointindex to pointindex + 1 of part partindex. Opposite signs of relation1
            // and relation2 mean the whole target segment is covered. Both zero means the overlap
            // is p1-p2. One zero with a sign on the other pairs p1 or p2 with x3 (positive) or x4
            // (negative). In each accepted case the overlap is added to Sclocus.RLine and that
            // stretch is removed from the target part, possibly splitting off a new part at the
            // end of Tglocus.PosList. It returns false without changes when an input is null, the
            // overlap is shorter than RepeatCutMinLen, or the relations share a nonzero sign.
            if (p1 == null || p2 == null || Sclocus == null || Tglocus == null) return false;           // 当p1,p2,Sclocus或Tglocus不存在     //重叠边线前置判断                
                                                                                                          //异常
            double x1 = p1.Pos.X; double y1 = p1.Pos.Y;                                                // x1 ,y1的定义并赋值为p1.Pos.X;p1.Pos.Y
            double x2 = p2.Pos.X; double y2 = p2.Pos.Y;                                                // x2, y2的定义并赋值为p2.Pos.X;p2.Pos.Y

            // pointindex + 1 must be a valid index into that part's PosList, because both ends of
            // the target segment are read here before any branch is chosen.
            double x3 = Tglocus.PosList[partindex].PosList[pointindex].Pos.X;                          //x3的定义并赋值为Tglocus.PosList[partindex].PosList[pointindex].Pos.X
            double y3 = Tglocus.PosList[partindex].PosList[pointindex].Pos.Y;                          //y3的定义并赋值为Tglocus.PosList[partindex].PosList[pointindex].Pos.Y

            double x4 = Tglocus.PosList[partindex].PosList[pointindex + 1].Pos.X;                      //x4的定义并赋值为Tglocus.PosList[partindex].PosList[pointindex+1].Pos.X
            double y4 = Tglocus.PosList[partindex].PosList[pointindex + 1].Pos.Y;                      //y4的定义并赋值为Tglocus.PosList[partindex].PosList[pointindex+1].Pos.Y
            // A negative product means the relations have opposite signs. The overlap is then
            // taken to be the whole target segment, so the segment's own length is what gets
            // checked and stored.
            if (relation1 * relation2 < 0)                                                             //当relation1*relation2<0      
            {
                double longdis = Math.Sqrt((x3 - x4) * (x3 - x4) + (y3 - y4) * (y3 - y4));             // double型longdis的定义并赋值为开(x3-x4)*(x3-x4)+(y3-y4)*(y3-y4)

                // Short overlaps are rejected before anything is modified, so a false result here
                // leaves both loci as they were.
                if (longdis < MachineParaList.RepeatCutMinLen)                                          //重叠连线总长度小于重叠总长最小可连接长度值       
                { return false; }                                                                      //返回假 

                RepeatLine rlint = new RepeatLine();                                                   //定义RepeatLine类型对象rlint

                rlint.StartPos.X = x3; rlint.StartPos.Y = y3;                                          //rlint调用"开始位置点"x,y属性

                rlint.EndPos.X = x4; rlint.EndPos.Y = y4;                                              //rlint调用"结束位置点"x,y属性
                  
                // The overlap is recorded on the source locus only. The branches below take the
                // same stretch out of the target part.
                Sclocus.RLine.Add(rlint);                                                              //Sclocus添加rlint   

                // When the covered segment is the first in its part, dropping the first point
                // removes it. A part of exactly two points would then be left with one point, so
                // the whole part is removed instead.
                if (pointindex == 0)                                                                   //当pointindex=0
                {
                    if (Tglocus.PosList[partindex].PosList.Count == 2)                                 //当Tglocus.PosList[partindex].PosList.Count=2
                    {
                        Tglocus.PosList.RemoveAt(partindex);                                           //Tglocus.PosList移除partindex
                    }
                    else if (Tglocus.PosList[partindex].PosList.Count > 2)                             //当Tglocus.PosList[partindex].PosList.Count>2   
                    {
                        Tglocus.PosList[partindex].PosList.RemoveAt(pointindex);                       //Tglocus.PosList[partindex].PosList移除pointindex                   
                    }
                }
                else if (pointindex + 1 == Tglocus.PosList[partindex].PosList.Count - 1)               //当pointindex+1=Tglocus.PosList[partIndex].PosList.Count -1
                {                        
                    // When the covered segment is the last in the part, removing its end point is
                    // enough and no split is needed.
                    Tglocus.PosList[partindex].PosList.RemoveAt(pointindex + 1);                       //Tglocus.PosList[partindex].PosList移除pointindex+1                
                }
                else                                                                                    
                {
                    // A covered segment in the middle splits the part. Points from pointindex + 1
                    // onward are copied into a new part, the original is cut back to end at
                    // pointindex, and the new part is appended with the same CutDir. Example: part
                    // [A,B,C,D] with pointindex 1 becomes [A,B] plus a new last part [C,D], so
                    // segment B-C is gone. The copies keep their PosID values, because CopyPosData
                    // copies PosID.
                    OnePosList tmplist = new OnePosList();                                              //定义OnePosList对象tmplist并赋值为新建OnePosList对象

                    for (int i = pointindex + 1; i < Tglocus.PosList[partindex].PosList.Count; i++)     //i从pointindex+1开始小于Tglocus.PosList[partindex].PosList.Count开始的遍历
                    {
                        LocusPos p = new LocusPos();                                                   //新建LocusPos对象p

                        // 添加一个新的起点
                        CopyPosData(Tglocus.PosList[partindex].PosList[i], p);                         //CopyPosData函数源数据为 Tglocus.PosList[partindex].PosList[i],目标数据为p                    
                        tmplist.PosList.Add(p);                                                        //将p添加到tmplist.PosList的末尾          
                    }

                    // 挪掉节尾多余的  
                    Tglocus.PosList[partindex].PosList.RemoveRange(pointindex + 1, Tglocus.PosList[partindex].PosList.Count - pointindex - 1);         //移除从pointindex + 1开始的Tglocus.PosList[partindex].PosList.Count - pointindex - 1个元素

                    // New parts are always appended at the end of Tglocus.PosList. That way
                    // partindex still names the original part and Tglocus.PosList.Count - 1 names
                    // the new one in the line below.
                    Tglocus.PosList.Add(tmplist);                                                       // 添加节      //将tmplist添加到Tglocus.PosList中

                    Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir = Tglocus.PosList[partindex].CutDir;     //Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir=Tglocus.PosList[partindex].CutDir  
                }
                return true;                                                                        //返回真
            }
            else if (relation1 * relation2 == 0)                                                    //当relation1*relation2=0
            {   
                // With a zero product at least one relation is zero. A zero relation1 makes p1 one
                // end of the overlap; a zero relation2 with nonzero relation1 makes p2 one end.
                // The sign of the other relation then picks x3 (positive) or x4 (negative) as the
                // far end.
                if (relation1 == 0)                                                               //当relation1 等于0
                {
                    // Both relations zero: the overlap is the source segment p1-p2 itself, lying
                    // within the target segment. The target part is therefore cut into two pieces,
                    // ending at p1 and p2 on either side of the overlap.
                    if (relation2 == 0)                                                               //当relation2等于0
                    {                        
                        double longdis = Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));   //double型longdis的定义并赋值为开方((x1-x2)*(x1-x2)+(y1-y2)*(y1-y2))

                        if (longdis < MachineParaList.RepeatCutMinLen)                               //longdis小于机床重叠长最小长度值        
                        { return false; }                                                            //返回假

                        RepeatLine rlint = new RepeatLine();                                         //定义RepeatLine对象rlint
                      
                        rlint.StartPos.X = x1; rlint.StartPos.Y = y1;
                        rlint.EndPos.X = x2; rlint.EndPos.Y = y2;

                        Sclocus.RLine.Add(rlint);                                                    //Sclocus调用Add方法，添加rlint到Sclocus

                        OnePosList tmplist = new OnePosList();                                       //tmplist赋值为新建OnePosList对象
                        LocusPos p = new LocusPos();                                                 //新建一个LocusPos对象p

                        // x11 to y21 re-read p1 and p2, and x13 to y14 re-read the target segment
                        // ends. They hold the same values as x1 to y4 read at the top.
                        double x11 = p1.Pos.X; double y11 = p1.Pos.Y;                                 //double类型x11,y11的定义并赋值为p1.Pos.X;p1.Pos.Y
                        double x21 = p2.Pos.X; double y21 = p2.Pos.Y;                                 //double类型x21,y21的定义并赋值为p2.Pos.X;p2.Pos.Y

                        double x13 = Tglocus.PosList[partindex].PosList[pointindex].Pos.X; double y13 = Tglocus.PosList[partindex].PosList[pointindex].Pos.Y;       //double类型x13,y13的定义并赋值为Tglocus.PosList[partindex].PosList[pointindex].Pos.X 和 Tglocus.PosList[partindex].PosList[pointindex].Pos.Y
                        double x14 = Tglocus.PosList[partindex].PosList[pointindex + 1].Pos.X; double y14 = Tglocus.PosList[partindex].PosList[pointindex + 1].Pos.Y; //double类型x14,y14的定义并赋值为Tglocus.PosList[partindex].PosList[pointindex+1].Pos.X 和 Tglocus.PosList[partindex].PosList[pointindex+1].Pos.Y

                        // ldis1 and ldis2 measure how far p1 and p2 are from the segment end x4.
                        // The nearer one starts the piece that runs on toward x4, and the farther
                        // one ends the piece coming from x3. Example: x3 (0,0), x4 (10,0), p1
                        // (3,0) and p2 (7,0) give ldis1 7 and ldis2 3. The new part then starts
                        // with a copy of p2, and the original part ends at p1.
                        double ldis1 = Math.Sqrt((x11 - x14) * (x11 - x14) + (y11 - y14) * (y11 - y14));                             //double类型ldis1的定义并赋值为开方((x11-x14)*(x11-x14)+(y11-y14)*(y11-y14))
                        double ldis2 = Math.Sqrt((x21 - x14) * (x21 - x14) + (y21 - y14) * (y21 - y14));                             //double类型ldis2的定义并赋值为开方((x21-x14)*(x21-x14)+(y21-y14)*(y21-y14))
                       
                        if (ldis1 < ldis2)                                                       //当ldis1小于ldis2
                            CopyPosData(p1, p);                                                  //将p1中的数据复制到p中
                        else                                                                     //该情况下，即当ldis1>=ldis2
                            CopyPosData(p2, p);                                                  //将p2中的数据复制到p中
 
                        tmplist.PosList.Add(p);                                                  //使用Add方法在tmplist的末尾添加p

                        // The new part is the chosen end point followed by copies of every target
                        // point after pointindex. It begins on the overlap and carries on along
                        // the rest of the original part.
                        for (int i = pointindex + 1; i < Tglocus.PosList[partindex].PosList.Count; i++)   //i从pointindex+1开始，Tglocus.PosList[partindex].Count结束，递增
                        {
                            p = new LocusPos();                                                  //新建一个LocusPos对象p
                           
                            CopyPosData(Tglocus.PosList[partindex].PosList[i], p);               //将i处数据复制到p

                            tmplist.PosList.Add(p);                                              //使用Add方法在tmplist的末尾添加p
                        }

                        // The new part is appended before the original is trimmed. Its points are
                        // copies, so the RemoveRange below does not affect it.
                        Tglocus.PosList.Add(tmplist);                                               //Tglocus调用Add方法，添加tmp到Tglocus

                        Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir = Tglocus.PosList[partindex].CutDir;        //Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir赋值为Tglocus.PosList[partindex].CutDir

                        // 挪掉节尾多余的
                        Tglocus.PosList[partindex].PosList.RemoveRange(pointindex + 1, Tglocus.PosList[partindex].PosList.Count - pointindex - 1);       //将Tglocus数据从pointindex+1，到结尾外，全部remove

                        // The trimmed original part, now ending at pointindex, is closed with the
                        // other of p1 and p2. This adds the passed-in LocusPos instance itself
                        // rather than a copy, so the PosID written next also changes that object
                        // as the caller sees it.
                        if (ldis1 > ldis2)                                                          //当ldis1大于ldis2                            
                            Tglocus.PosList[partindex].PosList.Add(p1);                             //在Tglocus的末尾添加p1
                        else                                                                        //该情况下，即ldis1<=ldis2
                            Tglocus.PosList[partindex].PosList.Add(p2);                             //在Tglocus的末尾添加p2

                        // Two fresh PosID values are drawn in this order: first for the point just
                        // appended to the original part, then for the first point of the new part.
                        // As a result neither keeps the PosID it carried from p1 or p2.
                        Tglocus.PosList[partindex].PosList[Tglocus.PosList[partindex].PosList.Count - 1].PosID = GetAvailableLocusPosID(Tglocus.PosList);    //完成添加后，Tglocus的末尾Id赋值为下一ID值
                        Tglocus.PosList[Tglocus.PosList.Count - 1].PosList[0].PosID = GetAvailableLocusPosID(Tglocus.PosList);                               //Tglocus最后的一个数据的第一个的ID值，赋值为GetAvailableLocusPosID(Tglocus.PosList)

                        return true;                                                                  //返回真
                    }
                    else                                                                         //该情况下即当relation2不等于0
                    {
                        // relation1 zero and relation2 positive: the overlap runs from p1 back to
                        // the segment start x3. The target keeps x3 as an end point and resumes at
                        // p1.
                        if (relation2 > 0)                                                      //当relation2大于0
                        {
                            double ldis = Math.Sqrt((x1 - x3) * (x1 - x3) + (y1 - y3) * (y1 - y3));    //double型ldis的定义并赋值为开方((x1-x3)*(x1-x3)+(y1-y3)*(y1-y3))

                            if (ldis < MachineParaList.RepeatCutMinLen)                         //当ldis小于重叠切割机床允许的最小切割距离
                            { return false; }                                               //返回假

                            RepeatLine rlint = new RepeatLine();                            //定义RepeatLine对象rlint

                            rlint.StartPos.X = x1; rlint.StartPos.Y = y1;                   //RepeatLine对象rlint调用StartPos类，赋值将 x1 ,y1给它
                            rlint.EndPos.X = x3; rlint.EndPos.Y = y3;                       //RepeatLine对象rlint调用EndPos类，赋值将 x3 ,y3给它

                            Sclocus.RLine.Add(rlint);                                            //Sclocus调用Add方法，添加rlint到Sclocus

                            OnePosList tmplist = new OnePosList();                          //tmplist赋值为新建OnePosList对象
                            LocusPos p = new LocusPos();                                    //新建一个LocusPos对象p

                            // The new part starts with a copy of p1 and continues with copies of
                            // x4 and every point after it, so the stretch from x3 to p1 is not in
                            // it.
                            CopyPosData(p1, p);                                             //将p1中的数据复制到p中
    
                            tmplist.PosList.Add(p);                                         //使用Add方法在tmplist的末尾添加p

                            for (int i = pointindex + 1; i < Tglocus.PosList[partindex].PosList.Count; i++)         //i从pointindex+1开始，Tglocus.PosList[partindex].Count结束地遍历
                            {
                                p = new LocusPos();                                             //新建一个LocusPos对象p

                                CopyPosData(Tglocus.PosList[partindex].PosList[i], p);          //将Tglocus.PosList[partindex].PosList[i]中的数据赋值到p中

                                tmplist.PosList.Add(p);                                         //向tmplist.PosList的末尾添加p
                            }

                            Tglocus.PosList.Add(tmplist);                                    //Tglocus调用Add方法，添加tmplist到Tglocus

                            Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir = Tglocus.PosList[partindex].CutDir;    //重赋值Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir为Tglocus.PosList[partindex].CutDir

                            // If the segment was the first in its part, trimming would leave the
                            // lone point x3, so the whole original part is removed instead.
                            // RemoveAt shifts later parts down by one, but the new part stays
                            // last, so Count - 1 below still reaches it.
                            if (pointindex == 0)
                            {
                                Tglocus.PosList.RemoveAt(partindex);                                                     // Tglocus移除partindex
                            }
                            else
                                Tglocus.PosList[partindex].PosList.RemoveRange(pointindex + 1, Tglocus.PosList[partindex].PosList.Count - pointindex - 1);
                            
                            // Only the first point of the new part, the copy of p1, needs a fresh
                            // PosID here, because the original part gains no point in this case.
                            Tglocus.PosList[Tglocus.PosList.Count - 1].PosList[0].PosID = GetAvailableLocusPosID(Tglocus.PosList);                              //Tglocus最后的一个数据的第一个的ID值，赋值为GetAvailableLocusPosID(Tglocus.PosList)

                            return true;                                                    //返回真
                        }
                        else                                                                 //该情况下，即当relation2小于0
                        {
                            // relation1 zero and relation2 negative: the overlap runs from p1 to
                            // the segment end x4. The original part is cut back to end at p1, and
                            // whatever follows x4 becomes a separate part.
                            double ldis = Math.Sqrt((x1 - x4) * (x1 - x4) + (y1 - y4) * (y1 - y4));    //定义double类型ldis，赋值为开方（(x1-x4)*(x1-x4)+(y1-y4)*(y1-y4)）

                            if (ldis < MachineParaList.RepeatCutMinLen)                          //当ldis小于重叠切割机床允许的最小切割距离
                            { return false; }                                                //返回假

                            RepeatLine rlint = new RepeatLine();                             //定义RepeatLine对象rlint

                            rlint.StartPos.X = x1; rlint.StartPos.Y = y1;                    //RepeatLine对象rlint调用StartPos类，赋值将 x1 ,y1给它
                            rlint.EndPos.X = x4; rlint.EndPos.Y = y4;                        //RepeatLine对象rlint调用EndPos类，赋值将 x4 ,y4给它

                            Sclocus.RLine.Add(rlint);                                                //Sclocus调用Add方法，添加rlint到Sclocus

                            // If x4 is the part's last point, nothing follows it and no new part
                            // is made. Otherwise the points from x4 onward are copied into a new
                            // part with the same CutDir. Example: part [A,B,C] with pointindex 0
                            // gives [A,p1] plus a new part [B,C].
                            if (pointindex + 1 == Tglocus.PosList[partindex].PosList.Count - 1)       //当pointindex+1等于Tglocus.PosList[partindex].PosList.Count - 1
                            { }
                            else                                                                     
                            {
                                OnePosList tmp_List = new OnePosList();                              //新建OnePosList对象tmp_List

                                LocusPos p;                                                          //定义LocusPos对象p

                                for (int l = pointindex + 1; l < Tglocus.PosList[partindex].PosList.Count; l++)
                                {
                                    p = new LocusPos();                                             //新建对象p

                                    CopyPosData(Tglocus.PosList[partindex].PosList[l], p);          //将Tglocus.PosList[partindex].PosList[l]中的数据复制到新对象p

                                    tmp_List.PosList.Add(p);                                        //向tmp_List.PosList添加新对象p
                                }

                                Tglocus.PosList.Add(tmp_List);                                  //Tglocus调用Add方法，添加tmp_List到Tglocus

                                Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir = Tglocus.PosList[partindex].CutDir;    //重赋值Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir为Tglocus.PosList[partindex].CutDir
                            }

                            //挪掉节尾多余的 
                            Tglocus.PosList[partindex].PosList.RemoveRange(pointindex + 1, Tglocus.PosList[partindex].PosList.Count - pointindex - 1);  //将Tglocus数据从pointindex+1，到结尾外，全部remove

                            // p1 is appended as the passed-in instance and given a fresh PosID, so
                            // the original part now stops where the overlap begins.
                            Tglocus.PosList[partindex].PosList.Add(p1);                                                  //在Tglocus的末尾添加p1
                            Tglocus.PosList[partindex].PosList[Tglocus.PosList[partindex].PosList.Count - 1].PosID = GetAvailableLocusPosID(Tglocus.PosList);    //完成添加后，Tglocus的末尾Id赋值为下一ID值    //完成添加

                            return true;                                                    //返回真
                        }
                    }
                }
                else
                {                                                                      //该情况下，即当relation1不等于0
                    // relation1 is nonzero here, so relation2 is zero and p2 takes the role p1 has
                    // above. A positive relation1 pairs p2 with x3, and a negative one pairs p2
                    // with x4.
                    if (relation1 > 0)                                                 //当relation1大于0
                    {
                        // Mirror of the relation2-positive case using p2. The overlap p2-x3 is
                        // recorded, and a new part starting with a copy of p2 carries the rest of
                        // the target part. The original ends at x3, or is removed entirely when
                        // pointindex is 0.
                        double ldis = Math.Sqrt((x2 - x3) * (x2 - x3) + (y2 - y3) * (y2 - y3));    //定义double类型ldis，赋值为开方（(x2-x3)*(x2-x3)+(y2-y3)*(y2-y3)）

                        if (ldis < MachineParaList.RepeatCutMinLen)                               //当ldis小于重叠切割机床允许的最小切割距离
                        { return false; }                                           //返回假

                        RepeatLine rlint = new RepeatLine();                           //定义RepeatLine对象rlint

                        rlint.StartPos.X = x2; rlint.StartPos.Y = y2;                   //RepeatLine对象rlint调用StartPos类，赋值将 x2 ,y2给它
                        rlint.EndPos.X = x3; rlint.EndPos.Y = y3;                       //RepeatLine对象rlint调用EndPos类，赋值将 x3 ,y3给它

                        Sclocus.RLine.Add(rlint);                                           //Sclocus调用Add方法，添加rlint到Sclocus

                        OnePosList tmplist = new OnePosList();                          //tmplist赋值为新建OnePosList对象
                        LocusPos p = new LocusPos();                                    //新建LocusPos对象p

                        CopyPosData(p2, p);                                             //将p2中的数据复制到p中

                        tmplist.PosList.Add(p);                                         //向tmplist.PosList添加p

                        for (int i = pointindex + 1; i < Tglocus.PosList[partindex].PosList.Count; i++)     //i从pointindex+1开始，以Tglocus.PosList[partindex].PosList.Count结束地遍历
                        {                                                                                   //将Tglocus.PosList[partindex].PosList[i]中的数据赋值到p中
                            p = new LocusPos();                                         //新建一个LocusPos

                            CopyPosData(Tglocus.PosList[partindex].PosList[i], p);      //将Tglocus.PosList[partindex].PosList[i]中的数据赋值到p中

                            tmplist.PosList.Add(p);                                     //向tmplist.PosList的末尾添加p
                        }

                        Tglocus.PosList.Add(tmplist);                                  //Tglocus调用Add方法，添加tmplist到Tglocus

                        Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir = Tglocus.PosList[partindex].CutDir;    //Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir赋值为Tglocus.PosList[partindex].CutDir

                        if (pointindex == 0)                                            
                        {                                                                    //当pointindex等于0
                            Tglocus.PosList.RemoveAt(partindex);                            //在Tglocus中删除partindex
                        }
                        else
                            Tglocus.PosList[partindex].PosList.RemoveRange(pointindex + 1, Tglocus.PosList[partindex].PosList.Count - pointindex - 1);

                        // Only the new part's first point, the copy of p2, gets a fresh PosID.
                        Tglocus.PosList[Tglocus.PosList.Count - 1].PosList[0].PosID = GetAvailableLocusPosID(Tglocus.PosList);         //Tglocus最后的一个数据的第一个的ID值，赋值为GetAvailableLocusPosID(Tglocus.PosList)

                        return true;                                                    //返回真
                    }
                    else                                                                //该情况下，当relation1小于0
                    {
                        // Mirror of the relation2-negative case using p2. The original part is cut
                        // back to end at the passed-in p2, and any points from x4 onward move into
                        // a new last part.
                        double ldis = Math.Sqrt((x2 - x4) * (x2 - x4) + (y2 - y4) * (y2 - y4));    //定义double类型ldis，赋值为开方（(x2-x4)*(x2-x4)+(y2-y4)*(y2-y4)）

                        if (ldis < MachineParaList.RepeatCutMinLen)                          //当ldis小于重叠切割机床允许的最小切割距离
                        { return false; }                                                //返回假

                        RepeatLine rlint = new RepeatLine();                            //定义RepeatLine对象rlint

                        rlint.StartPos.X = x2; rlint.StartPos.Y = y2;                   //RepeatLine对象rlint调用StartPos类，赋值将 x2 ,y2给它
                        rlint.EndPos.X = x4; rlint.EndPos.Y = y4;                       //RepeatLine对象rlint调用EndPos类，赋值将 x4 ,y4给它

                        Sclocus.RLine.Add(rlint);                                           //Sclocus调用Add方法，添加rlint到Sclocus

                        // As in the p1 case, no new part is made when x4 is the final point of the
                        // part.
                        if (pointindex + 1 == Tglocus.PosList[partindex].PosList.Count - 1)      //当当pointindex+1等于Tglocus.PosList[partindex].PosList.Count - 1
                        { }        
                        else                                                                   
                        {
                            OnePosList tmp_List = new OnePosList();                             //新建OnePosList对象tmp_List

                            LocusPos p;                                                         //定义LocusPos对象p

                            for (int l = pointindex + 1; l < Tglocus.PosList[partindex].PosList.Count; l++)
                            {
                                p = new LocusPos();                                             //新建对象p

                                CopyPosData(Tglocus.PosList[partindex].PosList[l], p);          //将Tglocus.PosList[partindex].PosList[l]中的数据复制到新对象p

                                tmp_List.PosList.Add(p);                                        //向tmp_List.PosList添加新对象p
                            }

                            Tglocus.PosList.Add(tmp_List);                                  //Tglocus调用Add方法，添加tmp_List到Tglocus

                            Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir = Tglocus.PosList[partindex].CutDir;    //重赋值Tglocus.PosList[Tglocus.PosList.Count - 1].CutDir为Tglocus.PosList[partindex].CutDir
                        }

                        //挪掉节尾多余的
                        //将Tglocus数据从pointindex+1，到末尾，全部remove
                        Tglocus.PosList[partindex].PosList.RemoveRange(pointindex + 1, Tglocus.PosList[partindex].PosList.Count - pointindex - 1);

                        // p2 is added as the passed-in instance and renumbered, so the original
                        // part now ends where the overlap starts.
                        Tglocus.PosList[partindex].PosList.Add(p2);                                   //向Tglocus.PosList添加p2    
                        Tglocus.PosList[partindex].PosList[Tglocus.PosList[partindex].PosList.Count - 1].PosID = GetAvailableLocusPosID(Tglocus.PosList);    //完成添加后，Tglocus的末尾Id赋值为下一ID值//完成添加

                        return true;                                                    //返回真
                    }
                }
            }
            else
                return false;                                                           //返回假
        }
      
        /// <summary>
        /// 功能：判断Slocus和Tlocus的包络区是否有交,有交则判断可能为共边重叠部分
        /// 输入参数：
        ///     Sclocus：当前选中的边
        ///     Tglocus：当前与选中的边比较的边
        /// 输出参数：
        ///     bool表示包络区是否有交
        /// </summary>
           private bool JugeIsTwoRectMixed(OneLocus Sclocus, OneLocus Tglocus)
        {
            // Treats the two loci's bounding rectangles as mixed unless they are more than one
            // unit apart on the X or the Y axis. Rectangles that only come within one unit of each
            // other still count. Example: Sclocus MaxX 10 and Tglocus MinX 10.5 give true, while
            // Tglocus MinX 11.5 gives false because 11 < 11.5. Only the stored B_Rect values are
            // used; nothing is recomputed from the points.
            if (Sclocus == null || Tglocus == null) return false;                // 若Sclocus或Tglocus为空                      //边包络外接矩形相交判断
            if (Sclocus.B_Rect.MaxX + 1 < Tglocus.B_Rect.MinX ||                    //或 Sclocus.B_Rect.MaxX + 1 小于 Tglocus.B_Rect.MinX
                  Sclocus.B_Rect.MinX > Tglocus.B_Rect.MaxX + 1 ||                  //或 Sclocus.B_Rect.MinX > Tglocus.B_Rect.MaxX + 1
                   Sclocus.B_Rect.MaxY + 1 < Tglocus.B_Rect.MinY ||                 //或 Sclocus.B_Rect.MaxY + 1 < Tglocus.B_Rect.MinY
                    Sclocus.B_Rect.MinY > Tglocus.B_Rect.MaxY + 1)                  //或 Sclocus.B_Rect.MinY > Tglocus.B_Rect.MaxY + 1
            {
                return false;                                                       //返回 假
            }

            return true;                                                            //返回 真
        }
        
        /// <summary>
        /// 功能：复制钉信息
        /// 输入参数：
        ///          SourcePos：钉信息
        /// 输出参数：
        ///          TargetPos:存放复制的钉信息
        /// </summary>
        public static void CopyPoleData(PolePos SourcePos, PolePos TargetPos)     // CopyPoleData函数代码
        {
            // Copies a PolePos into the object the caller supplies, and a null source does
            // nothing. Pos is written as separate X and Y values, so the two positions stay
            // independent afterwards.
            if (SourcePos == null)                   // 若SourcePos为空                                   // 复制钉信息
            { return; }                               //结束

            if (TargetPos == null)                   // 若TargetPos为空              
                TargetPos = new PolePos();            // TargetPos被赋值为新建PolePos对象

            TargetPos.Choosed = SourcePos.Choosed;            // TargetPos的Choosed赋值为SourcePos的Choosed
            TargetPos.PoleSize = SourcePos.PoleSize;          // TargetPos的PoleSize赋值为SourcePos的PoleSize
            TargetPos.PoleType = SourcePos.PoleType;          // TargetPos的PoleType赋值为SourcePos的PoleType
            TargetPos.Pos.X = SourcePos.Pos.X;                // TargetPos的Pos的X赋值为SourcePos的Pos的X
            TargetPos.Pos.Y = SourcePos.Pos.Y;                // TargetPos的Pos的Y赋值为SourcePos的Pos的Y
            TargetPos.PosID = SourcePos.PosID;                // TargetPos的PosID赋值为SourcePos的PosID
        }

        /// <summary>
        /// 功能：复制条纹点信息
        /// 输入参数：
        ///          SourcePos：条纹点信息
        /// 输出参数：
        ///          TargetPos:存放复制的条纹点信息
        /// </summary>
        public static void CopyStripeData(StripePoint SourcePos, StripePoint TargetPos)     // CopyStripeData函数代码
        {
            // Copies only the position of a StripePoint, X and Y separately. A null source leaves
            // the target as it was.
            if (SourcePos == null)                   // 若SourcePos为空                                   // 复制条纹点信息
            { return; }                               //结束

            if (TargetPos == null)                   // 若TargetPos为空              
                TargetPos = new StripePoint();            // TargetPos被赋值为新建StripePoint对象

            TargetPos.Pos.X = SourcePos.Pos.X;                // TargetPos的Pos的X赋值为SourcePos的Pos的X
            TargetPos.Pos.Y = SourcePos.Pos.Y;                // TargetPos的Pos的Y赋值为SourcePos的Pos的Y
        }

        /// <summary>
        /// 功能：  重叠切割信息复制
        /// 输入参数：
        ///          SourceRline：重叠切割的起点、终点坐标信息
        /// 输出参数：
        ///          TargetRline:存放重叠切割信息的目的地
        /// </summary>
        public static void CopyRlineData(RepeatLine SourceRline, RepeatLine TargetRline)  // CopyRlineData函数代码
        {
            // Copies the start and end coordinates of a RepeatLine member by member, so later
            // edits to one line's positions do not move the other's. A null source does nothing.
            if (SourceRline == null)                // 重叠切割信息复制                              // 若SourceRline为空
            { return; }                              //结束

            if (TargetRline == null)                // 若TargetRline为空
                TargetRline = new RepeatLine();          // TargetRline被赋值为新建RepeatLine对象

            TargetRline.EndPos.X = SourceRline.EndPos.X;          // TargetRline的EndPos的X赋值为SourceRline的EndPos的X
            TargetRline.EndPos.Y = SourceRline.EndPos.Y;          // TargetRline的EndPos的Y赋值为SourceRline的EndPos的Y

            TargetRline.StartPos.X = SourceRline.StartPos.X;     // TargetRline的StartPos的X赋值为SourceRline的StartPos的X
            TargetRline.StartPos.Y = SourceRline.StartPos.Y;     // TargetRline的StartPos的Y赋值为SourceRline的StartPos的Y


        }

        /// <summary>
        /// 功能：复制钻石孔信息
        /// 输入参数；
        ///          SourcePos：钻石孔信息
        /// 输出参数：
        ///          TargetPos:存放复制的钻石孔信息
        /// </summary>
        public static void CopyPosData(LocusPos SourcePos, LocusPos TargetPos)          // CopyPosData函数代码
        {
            // Copies each listed field of a LocusPos, including PosID and the nested IVUCutPos
            // values, into an existing target. If either argument is null it returns without
            // writing. The copy keeps the source's PosID, so callers that need a distinct ID, such
            // as CombineTwoLocus and parts of DoActionRepeatCut, overwrite it afterwards.
            if (SourcePos == null || TargetPos == null)                                      // 若SourcePos或TargetPos为空                        // 复制钻石孔信息
            { return; }                                                                       //结束

            TargetPos.DisToOtherLocus_postype = SourcePos.DisToOtherLocus_postype;           // TargetPos的DisToOtherLocus_postype赋值为SourcePos的DisToOtherLocus_postype

            TargetPos.isMinDisPoint = SourcePos.isMinDisPoint;                               // TargetPos的isMinDisPoint赋值为SourcePos的isMinDisPoint
            TargetPos.DisToOtherLocus = SourcePos.DisToOtherLocus;                           // TargetPos的DisToOtherLocus赋值为SourcePos的DisToOtherLocus
            TargetPos.DisToOtherLocus_S = SourcePos.DisToOtherLocus_S;                       // TargetPos的DisToOtherLocus_S赋值为SourcePos的DisToOtherLocus_S
            TargetPos.DisToOtherLocus_E = SourcePos.DisToOtherLocus_E;                       // TargetPos的DisToOtherLocus_E赋值为SourcePos的DisToOtherLocus_E
            TargetPos.IsNewStartPos = SourcePos.IsNewStartPos;                               // TargetPos的IsNewStartPos赋值为SourcePos的IsNewStartPos
            TargetPos.Choosed = SourcePos.Choosed;                                           // TargetPos的Choosed赋值为SourcePos的Choosed
            TargetPos.RelCorner = SourcePos.RelCorner;                                       // TargetPos的RelCorner赋值为SourcePos的RelCorner
            TargetPos.ICutRelAngleAft = SourcePos.ICutRelAngleAft;                           // TargetPos的ICutRelAngleAft赋值为SourcePos的ICutRelAngleAft
            TargetPos.ICutRelAngleBef = SourcePos.ICutRelAngleBef;                           // TargetPos的ICutRelAngleBef赋值为SourcePos的ICutRelAngleBef
            TargetPos.ICutAbsAngle = SourcePos.ICutAbsAngle;                                 // TargetPos的ICutAbsAngle赋值为SourcePos的ICutAbsAngle
            TargetPos.Dis_BefAft = SourcePos.Dis_BefAft;                                     // TargetPos的Dis_BefAft赋值为SourcePos的Dis_BefAft
            TargetPos.LineDis = SourcePos.LineDis;                                           // TargetPos的LineDis赋值为SourcePos的LineDis
            TargetPos.Pos.X = SourcePos.Pos.X;                                               // TargetPos的Pos的X赋值为SourcePos的Pos的X
            TargetPos.Pos.Y = SourcePos.Pos.Y;                                               // TargetPos的Pos的Y赋值为SourcePos的Pos的Y
            TargetPos.PosID = SourcePos.PosID;                                               // TargetPos的PosID赋值为SourcePos的PosID
            TargetPos.RaiseCut = SourcePos.RaiseCut;                                         // TargetPos的RaiseCut赋值为SourcePos的RaiseCut
            TargetPos.CutDown = SourcePos.CutDown;                                           // TargetPos的CutDown赋值为SourcePos的CutDown
            TargetPos.Pointtype = SourcePos.Pointtype;                                       // TargetPos的Pointtype赋值为SourcePos的Pointtype
            TargetPos.DisToOtherLocus = SourcePos.DisToOtherLocus;                           // TargetPos的DisToOtherLocus赋值为SourcePos的DisToOtherLocus
            TargetPos.isMinDisPoint = SourcePos.isMinDisPoint;                               // TargetPos的isMinDisPoint赋值为SourcePos的isMinDisPoint

            TargetPos.IVUCutPos.Choosed = SourcePos.IVUCutPos.Choosed;                       // TargetPos的IVUCutPos的Choosed赋值为SourcePos的IVUCutPos的Choosed
            TargetPos.IVUCutPos.CutLen = SourcePos.IVUCutPos.CutLen;                         // TargetPos的IVUCutPos的CutLen赋值为SourcePos的IVUCutPos的CutLen
            TargetPos.IVUCutPos.CutWidth = SourcePos.IVUCutPos.CutWidth;                     // TargetPos的IVUCutPos的CutWidth赋值为SourcePos的IVUCutPos的CutWidth
            TargetPos.IVUCutPos.Pos.X = SourcePos.IVUCutPos.Pos.X;                           // TargetPos的IVUCutPos的Pos的X赋值为SourcePos的IVUCutPos的Pos的X
            TargetPos.IVUCutPos.Pos.Y = SourcePos.IVUCutPos.Pos.Y;                           // TargetPos的IVUCutPos的Pos的Y赋值为SourcePos的IVUCutPos的Pos的Y
        }
                
        /// <summary>
        /// 功能：复制链接信息
        /// 输入参数：
        ///          sourcepart:链接信息
        /// 输出参数：
        ///          targetpart:存放复制的链接信息
        /// </summary>
        public static void CopyPartData(OnePosList sourcepart, OnePosList targetpart)   // CopyPartData函数代码
        {
            // Copies one part into targetpart: the three flags, a new copy of each point, CutDir
            // and the bounding rectangle. Points are appended after any points targetpart already
            // holds, since nothing is cleared. CutDir is assigned inside the loop, so an empty
            // source leaves the target's CutDir unchanged.
            if (sourcepart == null)                // 若sourcepart为空             // 复制链接信息
            { return; }                              // 返回

            if (targetpart == null)                // 若targetpart为空
                targetpart = new OnePosList();          // targetpart赋值为新建OnePosList对象

            targetpart.ManualIOLine = sourcepart.ManualIOLine;   // targetpart的ManualIOLine赋值为sourcepart的ManualIOLine
            targetpart.AutoIOLine = sourcepart.AutoIOLine;       // targetpart的AutoIOLine赋值为sourcepart的AutoIOLine
            targetpart.isChongDieBian = sourcepart.isChongDieBian;  // targetpart的isChongDieBian赋值为sourcepart的isChongDieBian

            for (int i = 0; i < sourcepart.PosList.Count; i++)                 // 从 i等于0 开始，当i的值小于 sourcepart的PosList的元素的数量时，每执行一轮循环i就递增1   //开始循环
            {
                LocusPos p = new LocusPos();                                   //新建LocusPos对象p

                CopyPosData(sourcepart.PosList[i], p);                         //p调用CopyPosData函数

                targetpart.PosList.Add(p);                                     //targetpart的PosList调用Add方法，将钻石孔坐标点p加入到targetpart的PosList的末尾
                targetpart.CutDir = sourcepart.CutDir;                         //targetpart的CutDir赋值为sourcepart的CutDir
            }                                 // 循环结束

            targetpart.B_Rect.MaxX = sourcepart.B_Rect.MaxX;        //targetpart的B_Rect的MaxX 赋值为sourcepart的B_Rect的MaxX
            targetpart.B_Rect.MaxY = sourcepart.B_Rect.MaxY;        //targetpart的B_Rect的MaxY 赋值为sourcepart的B_Rect的MaxY
            targetpart.B_Rect.MinX = sourcepart.B_Rect.MinX;        //targetpart的B_Rect的MinX 赋值为sourcepart的B_Rect的MinX
            targetpart.B_Rect.MinY = sourcepart.B_Rect.MinY;        //targetpart的B_Rect的MinY 赋值为sourcepart的B_Rect的MinY
            targetpart.B_Rect.Width = sourcepart.B_Rect.Width;        //targetpart的B_Rect的Width 赋值为sourcepart的B_Rect的Width
            targetpart.B_Rect.Height = sourcepart.B_Rect.Height;      //targetpart的B_Rect的Height 赋值为sourcepart的B_Rect的Height

        }

        /// <summary>
        /// 功能：复制边线程序信息
        /// 输入参数：
        ///          SourceLocus：边线信息
        /// 输出参数：
        ///          TargetLocus：存放复制的边线信息
        /// </summary>
        public static void CopyLocusData(OneLocus SourceLocus, OneLocus TargetLocus)       // CopyLocusData函数代码
        {
            // Makes TargetLocus a copy of SourceLocus. Its five lists are cleared, then parts, pen
            // lists, poles, stripes and repeat lines are rebuilt from new objects, and the scalar
            // fields, bounding rectangle and centre are copied. PosIDs are kept as they are in the
            // source, so the copy shares IDs with the original.
            if (SourceLocus == null)                    // 若SourceLocus为空                                // 复制边线信息
            { return; }                                  //结束
          
            if (TargetLocus == null)                    // 若TargetLocus为空               
                TargetLocus = new OneLocus();               // TargetLocus被赋值为新建OneLocus对象

            // Clearing first makes the copy replace the target's contents instead of adding to
            // them.
            TargetLocus.StripePosList.Clear();                       // TargetLocus的StripePosList清空
            TargetLocus.LocusPenList.Clear();                        // TargetLocus的LocusPenList清空
            TargetLocus.PosList.Clear();                             // TargetLocus的PosList清空
            TargetLocus.PolePosList.Clear();                         // TargetLocus的PolePosList清空
            TargetLocus.RLine.Clear();                               // TargetLocus的RLine清空

            PolePos pole_p;                                          // PolePos结构体变量pole_p，存储钉信息
            LocusPos loc_p;                                          // LocusPos结构体变量loc_p，存储钻石孔信息
            StripePoint Stripe_p;
            OnePosList List_p;                                       // OnePosList结构体变量List_p，存储链接信息

            OnePartPen list_p2;                                       // OnePartPen结构体变量List_2                                         
            PenPos p2;
            RepeatLine rline;                                        // RepeatLine结构体变量rline，存储重叠切割信息        

            #region 复制链接信息

            for (int i = 0; i < SourceLocus.PosList.Count; i++)                          // 从 i等于0 开始，当i的值小于 SourceLocus的PosList的元素的数量时，每执行一轮循环i就递增1

            {
                List_p = new OnePosList();                                                // List_p被赋值为新建OnePosList对象
                List_p.ManualIOLine = SourceLocus.PosList[i].ManualIOLine;                // List_p的ManualIOLine赋值为SourceLocus的PosList的i号元素的ManualIOLine 
                List_p.AutoIOLine = SourceLocus.PosList[i].AutoIOLine;                    // List_p的AutoIOLine赋值为SourceLocus的PosList的i号元素的AutoIOLine 
                List_p.isChongDieBian = SourceLocus.PosList[i].isChongDieBian;            // List_p的isChongDieBian赋值为SourceLocus的PosList的i号元素的isChongDieBian
                      
                for (int j = 0; j < SourceLocus.PosList[i].PosList.Count; j++)            // 从 j等于0 开始，当j的值小于 SourceLocus的PosList的i号元素的PosList的元素的数量时，每执行一轮循环j就递增1                 // 复制链接信息
                {                                                                         //开始循环
                    loc_p = new LocusPos();                                               //loc_p被赋值为新建的LocusPos对象
                    CopyPosData(SourceLocus.PosList[i].PosList[j], loc_p);                //loc_p调用CopyPosData函数
                    List_p.PosList.Add(loc_p);                                            //List_p的PosList调用Add方法，将loc_p添加到List_p的PosList的末尾
                    // CutDir is set inside the point loop, so a source part with no points leaves
                    // the new part's CutDir at whatever a new OnePosList starts with.
                    List_p.CutDir = SourceLocus.PosList[i].CutDir;                        //List_p的CutDir赋值为SourceLocus的PosList的i号元素的CutDir
                }

                // The part is added before its rectangle is copied, so PosList[i] below refers to
                // List_p. This only holds because the list was cleared at the start and parts are
                // added in source order.
                TargetLocus.PosList.Add(List_p);                                          //TargetLocus的PosList调用Add方法，添加List_p

                //Copy外接矩形
                TargetLocus.PosList[i].B_Rect.MaxX = SourceLocus.PosList[i].B_Rect.MaxX;                       //将PosList的i号元素的最大矩形的X值赋值为SourceLocus的PosList的i号元素的B_Rect的MaxX
                TargetLocus.PosList[i].B_Rect.MaxY = SourceLocus.PosList[i].B_Rect.MaxY;                       //将PosList的i号元素的最大矩形的Y值赋值为SourceLocus的PosList的i号元素的B_Rect的MaxY
                TargetLocus.PosList[i].B_Rect.MinX = SourceLocus.PosList[i].B_Rect.MinX;                       //将PosList的i号元素的最小矩形的X值赋值为SourceLocus的PosList的i号元素的B_Rect的MinX
                TargetLocus.PosList[i].B_Rect.MinY = SourceLocus.PosList[i].B_Rect.MinY;                       //将PosList的i号元素的最小矩形的Y值赋值为SourceLocus的PosList的i号元素的B_Rect的MinY
                TargetLocus.PosList[i].B_Rect.Width = SourceLocus.PosList[i].B_Rect.Width;                     //将PosList的i号元素的矩形的宽赋值为SourceLocus的PosList的i号元素的B_Rect的Width
                TargetLocus.PosList[i].B_Rect.Height = SourceLocus.PosList[i].B_Rect.Height;                   //将PosList的i号元素的矩形的长赋值为SourceLocus的PosList的i号元素的B_Rect的Height
            }
            #endregion
                       
            // Pen data is rebuilt three levels deep: a new OneLocusPenList per pen list, a new
            // OnePartPen per entry keeping its Type, and a new PenPos per point with its corners,
            // PosID and coordinates. No pen object is reused from the source.
            for (int j = 0; j < SourceLocus.LocusPenList.Count; j++)                       // 从 j等于0 开始，当j的值小于 SourceLocus的LocusPenList的元素的数量时，每执行一轮循环j就递增1

            {
                OneLocusPenList newList = new OneLocusPenList();                           // 新建一个 OneLocusPenList 类型的 newList
                for (int i = 0; i < SourceLocus.LocusPenList[j].PenPList.Count; i++)       // 从 i等于0 开始，当i的值小于 SourceLocus的LocusPenList的PenPlist的元素的数量时，每执行一轮循环i就递增1
                {
                    list_p2 = new OnePartPen();                                             //list_p2的被附一个新建OnePartPen结构体对象                                     
                    list_p2.Type = SourceLocus.LocusPenList[j].PenPList[i].Type;            //list_p2的Type赋值为SourceLocus的LocusPenList的PenPList的i号元素的Type                       
                    for (int k = 0; k < SourceLocus.LocusPenList[j].PenPList[i].PosList.Count; k++)       // 从 k等于0 开始，当k的值小于 SourceLocus的LocusPenList的PenPList的i号元素PosList的元素的数量时，每执行一轮循环k就递增1
                    {
                        p2 = new PenPos();                                 //p2的被赋于一个新建的PenPos类的实例对象
                        p2.AbsCorner = SourceLocus.LocusPenList[j].PenPList[i].PosList[k].AbsCorner;   //p2的AbsCorner赋值为SourceLocus的LocusPenList的PenPList的i号元素的PosList的k号元素的AbsCorner
                        p2.RelCorner = SourceLocus.LocusPenList[j].PenPList[i].PosList[k].RelCorner;   //p2的RelCorner赋值为SourceLocus的LocusPenList的PenPList的i号元素的PosList的k号元素的RelCorner
                        p2.PosID = SourceLocus.LocusPenList[j].PenPList[i].PosList[k].PosID;           //p2的PosID赋值为SourceLocus的LocusPenList的PenPList的i号元素的PosList的k号元素PosID
                        p2.Pos.X = SourceLocus.LocusPenList[j].PenPList[i].PosList[k].Pos.X;           //p2的Pos的X赋值为SourceLocus的LocusPenList的PenPList的i号元素的PosList的k号元素的Pos的X
                        p2.Pos.Y = SourceLocus.LocusPenList[j].PenPList[i].PosList[k].Pos.Y;           //p2的Pos的Y赋值为SourceLocus的LocusPenList的PenPList的i号元素的PosList的k号元素的Pos的Y
                        list_p2.PosList.Add(p2);                                                       //list_p2的PosList调用Add方法，将p2添加到list_p2的PosList的末尾
                    }
                    newList.PenPList.Add(list_p2);             //newList的PenPList调用Add方法，将list_p2添加到newList的PenPList的末尾
                }

                TargetLocus.LocusPenList.Add(newList);         //TargetLocus的LocusPenList调用Add方法，将newList添加到TargetLocus的LocusPenList的末尾
            }


            #region 复制钉信息

            // Poles and stripes each go through their own copy helper into a freshly created
            // object before being added.
            for (int i = 0; i < SourceLocus.PolePosList.Count; i++)      // 从 i等于0 开始，当i的值小于 SourceLocus的PolePosList的元素的数量时，每执行一轮循环i就递增1

            {
                pole_p = new PolePos();                                  //pole_p被赋值为新建PolePos对象

                CopyPoleData(SourceLocus.PolePosList[i], pole_p);        //pole_p调用CopyPoleData函数
                TargetLocus.PolePosList.Add(pole_p);                      //TargetLocus的PolePosList调用Add方法，pole_p添加到TargetLocus的PolePosList

            }

            #endregion

            for (int i = 0; i < SourceLocus.StripePosList.Count; i++)      // 从 i等于0 开始，当i的值小于 SourceLocus的StripePosList的元素的数量时，每执行一轮循环i就递增1
            {
                Stripe_p = new StripePoint();                                  //Stripe_p被赋值为新建StripePoint对象

                CopyStripeData(SourceLocus.StripePosList[i], Stripe_p);        //Stripe_p调用CopyStripeData函数
                TargetLocus.StripePosList.Add(Stripe_p);                       //TargetLocus的StripePosList调用Add方法，Stripe_p添加到TargetLocus的StripePosList
            }

            // Area, the bounding rectangle with its Circumference, the centre and the flag and
            // number fields are plain values copied directly.
            TargetLocus.Area = SourceLocus.Area;                         //TargetLocus的Area赋值为SourceLocus的Area

            //Copy外接矩形
            TargetLocus.B_Rect.MaxX = SourceLocus.B_Rect.MaxX;                  //TargetLocus的B_Rect的MaxX值赋值为SourceLocus的B_Rect的MaxX
            TargetLocus.B_Rect.MaxY = SourceLocus.B_Rect.MaxY;                  //TargetLocus的B_Rect的MaxY值赋值为SourceLocus的B_Rect的MaxY
            TargetLocus.B_Rect.MinX = SourceLocus.B_Rect.MinX;                  //TargetLocus的B_Rect的MinX值赋值为SourceLocus的B_Rect的MinX
            TargetLocus.B_Rect.MinY = SourceLocus.B_Rect.MinY;                  //TargetLocus的B_Rect的MinY值赋值为SourceLocus的B_Rect的MinY    
            TargetLocus.B_Rect.Width = SourceLocus.B_Rect.Width;                //TargetLocus的B_Rect的Width值赋值为SourceLocus的B_Rect的Width
            TargetLocus.B_Rect.Height = SourceLocus.B_Rect.Height;              //TargetLocus的B_Rect的Height值赋值为SourceLocus的B_Rect的Height
            TargetLocus.B_Rect.Circumference = SourceLocus.B_Rect.Circumference;  //TargetLocus的B_Rect的Circumference值赋值为SourceLocus的B_Rect的Circumference

            TargetLocus.CenterPos.X = SourceLocus.CenterPos.X;                  //TargetLocus的CenterPos的X赋值为SourceLocus的CenterPos的X
            TargetLocus.CenterPos.Y = SourceLocus.CenterPos.Y;                  //TargetLocus的CenterPos的Y赋值为SourceLocus的CenterPos的Y

            TargetLocus.Choosed = SourceLocus.Choosed;                           //TargetLocus的Choosed赋值为SourceLocus的Choosed
            TargetLocus.LocusID = SourceLocus.LocusID;                           //TargetLocus的LocusID赋值为SourceLocus的LocusID
            TargetLocus.SerialNum = SourceLocus.SerialNum;                       //TargetLocus的SerialNum赋值为SourceLocus的SerialNum
            TargetLocus.CloseLocus = SourceLocus.CloseLocus;                     //TargetLocus的CloseLocus赋值为SourceLocus的CloseLocus
            TargetLocus.IsNonLocus = SourceLocus.IsNonLocus;                     //TargetLocus的IsNonLocus赋值为SourceLocus的IsNonLocus
            TargetLocus.IsMoNiLocus = SourceLocus.IsMoNiLocus;
            TargetLocus.BedNum = SourceLocus.BedNum;                             //TargetLocus的BedNum赋值为SourceLocus的BedNum

            #region 复制重叠切割信息

            // Repeat lines are copied last into new RepeatLine objects, so the copy's RLine
            // entries can be edited without touching the source's.
            for (int i = 0; i < SourceLocus.RLine.Count; i++)                 // 从 i等于0 开始，当i的值小于 SourceLocus的RLine的元素的数量时，每执行一轮循环i就递增1

            {
                rline = new RepeatLine();                              //rline赋值为新建RepeatLine对象

                CopyRlineData(SourceLocus.RLine[i], rline);            //rline调用CopyRlineData函数           
                TargetLocus.RLine.Add(rline);                                 //TargetLocus调用Add方法，rline添加到TargetLocus
            }

            #endregion
        }

        /// <summary>
        /// 功能：边线合并
        /// 输入参数：
        ///          SourceLocus：源边线
        /// 输出参数：
        ///          TargetLocus：目的边线
        /// </summary>
        private void CombineTwoLocus(OneLocus SourceLocus, OneLocus TargetLocus)     // CombineTwoLocus函数代码
        {
            // Appends SourceLocus onto TargetLocus. Each source part becomes a new part at the end
            // of TargetLocus.PosList with copied points, then poles and repeat lines are appended,
            // areas are summed and the bounding box grows to cover both. Nothing is cleared, so
            // TargetLocus keeps its own data. Stripes and pen lists are not copied here, and
            // LocusID and SerialNum stay the target's.
            if ((SourceLocus == null) || (TargetLocus == null))                                // 若SourceLocus或TargetLocus为空                  //合并两条边线信息
            { return;}                                                  //结束

            PolePos pole_p;                                            // PolePos结构体变量pole_p
            LocusPos loc_p;                                            // LocusPos结构体变量loc_p
            OnePosList List_p;                                         // OnePosList结构体变量List_p
            RepeatLine rline;                                          // RepeatLine结构体变量rline;

            #region 复制链接信息                                                        // 复制链接信息
            for (int i = 0; i < SourceLocus.PosList.Count; i++)                        // 从 i等于0 开始，当i的值小于 SourceLocus的PosList的元素的数量时，每执行一轮循环i就递增1

            {
                // The new part is added to TargetLocus.PosList before it is filled. Each
                // GetAvailableLocusPosID call below is therefore handed a list that already holds
                // the points copied so far.
                List_p = new OnePosList();                                             //List_p赋值为新建OnePosList对象

                //添加一个新的链接点
                TargetLocus.PosList.Add(List_p);                                       //TargetLocus的PosList调用Add方法

                for (int j = 0; j < SourceLocus.PosList[i].PosList.Count; j++)         // 从 j等于0 开始，当j的值小于 SourceLocus的PosList的i号元素的PosList的元素的数量时，每执行一轮循环j就递增1 
                {                                                                      //开始循环
                    loc_p = new LocusPos();                                            //loc_p赋值为新建LocusPos对象

                    CopyPosData(SourceLocus.PosList[i].PosList[j], loc_p);             //loc_p调用CopyPosData方法

                    // Unlike in CopyLocusData, each copied point gets a PosID from
                    // GetAvailableLocusPosID over the target's parts. This replaces the source ID
                    // that CopyPosData copied.
                    loc_p.PosID = GetAvailableLocusPosID(TargetLocus.PosList);         //loc_p的PosID赋值为GetAvailableLocusPosID(TargetLocus.PosList)

                    List_p.PosList.Add(loc_p);                                         //List_p的PosList调用Add方法
                }

                // CutDir is set once per part after its points are copied, so it is set even for
                // an empty source part.
                List_p.CutDir = SourceLocus.PosList[i].CutDir;                        //List_p的CutDir赋值为SourceLocus的PosList的i号元素的CutDir
            }

            #endregion

            #region 复制钉信息

            for (int i = 0; i < SourceLocus.PolePosList.Count; i++)           // 从 i等于0 开始，当i的值小于 SourceLocus的PolePosList的元素的数量时，每执行一轮循环i就递增1
            {
                pole_p = new PolePos();                                  //pole_p被赋值为新建PolePos对象

                CopyPoleData(SourceLocus.PolePosList[i], pole_p);        //pole_p调用CopyPoleData函数
                TargetLocus.PolePosList.Add(pole_p);                      //TargetLocus的PolePosList调用Add方法，pole_p添加到TargetLocus的PolePosList
            }

            #endregion

            #region 复制重叠切割信息

            for (int i = 0; i < SourceLocus.RLine.Count; i++)                 // 从 i等于0 开始，当i的值小于 SourceLocus的RLine的元素的数量时，每执行一轮循环i就递增1
            {
                rline = new RepeatLine();                             //rline赋值为新建RepeatLine对象

                CopyRlineData(SourceLocus.RLine[i], rline);           //rline调用CopyRlineData函数

                TargetLocus.RLine.Add(rline);                                 //TargetLocus调用Add方法，rline添加到TargetLocus
            }

            #endregion
            
            // Area is summed, so the merged locus reports the combined area of both inputs.
            TargetLocus.Area = SourceLocus.Area + TargetLocus.Area;                          //TargetLocus的Area赋值为SourceLocus的Area + TargetLocus的Area

            // The bounding box becomes the union of the two boxes. Example: target X 0..10 and
            // source X 5..20 give MinX 0 and MaxX 20, and the centre X computed below is 10.
            TargetLocus.B_Rect.MaxX = SourceLocus.B_Rect.MaxX > TargetLocus.B_Rect.MaxX ? SourceLocus.B_Rect.MaxX : TargetLocus.B_Rect.MaxX;      //当SourceLocus的B_Rect的MaxX比TargetLocus的B_Rect的MaxX大时，TargetLocus的B_Rect的MaxX赋值为SourceLocus的B_Rect的MaxX，反之则为TargetLocus的B_Rect的MaxX
            TargetLocus.B_Rect.MaxY = SourceLocus.B_Rect.MaxY > TargetLocus.B_Rect.MaxY ? SourceLocus.B_Rect.MaxY : TargetLocus.B_Rect.MaxY;      //当SourceLocus的B_Rect的MaxY比TargetLocus的B_Rect的MaxY大时，TargetLocus的B_Rect的MaxY赋值为SourceLocus的B_Rect的MaxY，反之则为TargetLocus的B_Rect的MaxY            
            TargetLocus.B_Rect.MinX = SourceLocus.B_Rect.MinX < TargetLocus.B_Rect.MinX ? SourceLocus.B_Rect.MinX : TargetLocus.B_Rect.MinX;      //当SourceLocus的B_Rect的MinX比TargetLocus的B_Rect的MinX小时，TargetLocus的B_Rect的MinX赋值为SourceLocus的B_Rect的MinX，反之则为TargetLocus的B_Rect的MinX
            TargetLocus.B_Rect.MinY = SourceLocus.B_Rect.MinY < TargetLocus.B_Rect.MinY ? SourceLocus.B_Rect.MinY : TargetLocus.B_Rect.MinY;      //当SourceLocus的B_Rect的MinY比TargetLocus的B_Rect的MinY小时，TargetLocus的B_Rect的MinY赋值为SourceLocus的B_Rect的MinY，反之则为TargetLocus的B_Rect的MinY

                        
            // The centre is recomputed as the midpoint of the merged box, not taken from either
            // input.
            TargetLocus.CenterPos.X = (TargetLocus.B_Rect.MaxX + TargetLocus.B_Rect.MinX) / 2;                     //TargetLocus的CenterPos的X赋值为(TargetLocus的B_Rect的MaxX + TargetLocus的B_Rect的MinX)/2            
            TargetLocus.CenterPos.Y = (TargetLocus.B_Rect.MaxY + TargetLocus.B_Rect.MinY) / 2;                     //TargetLocus的CenterPos的Y赋值为(TargetLocus的B_Rect的MaxY + TargetLocus的B_Rect的MinY)/2
            
            // CloseLocus is taken from the source, overwriting the target's own value.
            TargetLocus.CloseLocus = SourceLocus.CloseLocus;                                                       //TargetLocus的CloseLocus赋值为SourceLocus的CloseLocus
        }

        /// <summary>
        ///  功能: 两部分合并，并将数据移动到首部用于生产
        ///  输入参数：                                                                                                                       
        ///           SourcePart ：要合并的其中一个链接
        ///  输入输出参数：                                                                                   
        ///           TargetPart: 要合并的其中一个链接，合并后取消
        /// </summary>
        private void CombineTwoPart(OnePosList SourcePart, OnePosList TargetPart)          // CombineTwoPart函数代码
         {
            //copy
            for (int i = (TargetPart.PosList.Count - 2); i >= 0; i--)                      //从（TargetPart的PosList的元素数量 - 2）开始，当i的值大于等于0时，每执行一轮循环i就递减1
            {                                                                             //开始循环      // 两部分合并，并将数据移动到首部用于生产
                // Prepends copies of all of TargetPart's points except its last onto SourcePart,
                // in their original order; walking i downward and inserting each at index 0 keeps
                // that order. Example: target [A,B,C] and source [X,Y] give i = 1 inserting B,
                // then i = 0 inserting A, so SourcePart becomes [A,B,X,Y]. TargetPart is not
                // changed here, and a target with fewer than two points adds nothing. The copies
                // keep the target points' PosIDs.
                LocusPos loc_p = new LocusPos();                                          // 定义一个新的LocusPos类的对象loc_p

                CopyPosData(TargetPart.PosList[i], loc_p);                                // loc_p调用CopyPosData函数
                SourcePart.PosList.Insert(0, loc_p);                                      // SourcePart的PosList调用Insert方法，将loc_p放置到SourcePart的PosList的0索引处
            }                                            // 循环结束
        }

        /// <summary>
        ///  功能：找出选定的边线
        ///  输入参数：
        ///           Locuslist :  边线数据
        ///  输出参数：
        ///           输出第一个选定的边线，没有选定的边线时输出null；
        /// </summary>
        private static OneLocus GetOneChoosedLocus(OneFileData Locuslist)           // GetOneChoosedLocus函数代码

        {
            // Returns the first locus in list order whose Choosed is set, and later chosen loci
            // are ignored. Null comes back both for a null argument and when no locus is chosen.
            if (Locuslist == null)                                                        // 当Locuslist为空     //   找出选定的边线
            { return null; }                                                              // 返回null

            for (int i = 0; i < Locuslist.LocusList.Count; i++)                           //从i等于0 开始，当i的值小于 Locuslist的LocusList的元素数量时，每执行一轮循环i就递增1进行循环
            {
                if (Locuslist.LocusList[i].Choosed)                                       // 当Locuslist的LocusList的i号元素的Choosed为真时
                {
                    return Locuslist.LocusList[i];                                       // 输出Locuslist的LocusList的i号元素
                }
            }

            return null;                                                                   // 输出null
        }

        /// <summary>
        /// 功能：从小到大排序
        /// </summary>
        private void Sort_SmallToBig()                                              // Sort_SmallToBig函数代码
        {
            // Renumbers the chosen loci so that serial numbers rise with area. It gathers each
            // chosen locus's list index, Area and SerialNum, orders the indices by ascending area,
            // and sorts the serial numbers ascending on their own. It then hands the i-th smallest
            // serial number to the i-th smallest locus. The set of serial numbers in use does not
            // change, only which locus holds which, and unchosen loci keep theirs.
            if (curFileData == null) return;                                    // 当curFileData为空                //  对边线排序
           
            int i = 0;                                                              // 定义一个整型变量i，赋值为0

            int j = 0;                                                              // 定义一个整型变量j，赋值为0

            if (curFileData.LocusList.Count < 1) return;                       // 当curFileData的LocusList的元素数量小于1时
           

            bool ischange = false;                                                  // 定义一个布尔变量ischange，赋值为假
          
            // The current data is copied into curFileData_Buf before any SerialNum is written, so
            // the buffer holds the state from before this sort.
            CopyFileData(curFileData, ref curFileData_Buf);                              //复制文件数据

            // The three lists are filled in step, one entry per chosen locus, so position k in
            // each refers to the same locus until the sorts reorder them. The casts used later
            // unbox these entries, which requires Area to be stored as a double and SerialNum as
            // an int.
            System.Collections.ArrayList Temp_Area = new System.Collections.ArrayList();       //新建一个ArrayList的对象Temp_Area

            System.Collections.ArrayList Temp_Sno = new System.Collections.ArrayList();     //新建一个ArrayList的对象Temp_Sno

            System.Collections.ArrayList Temp_SelectNo = new System.Collections.ArrayList();     //新建一个ArrayList的对象Temp_SelectNo

            for (i = 0; i < curFileData.LocusList.Count; i++)                     //从i等于0 开始，当i的值小于 curFileData的LocusList的元素数量时，每执行一轮循环i就递增1进行循环               // 对边线排序
            {
                if (curFileData.LocusList[i].Choosed)                            // 当curFileData的LocusList的i号元素的Choosed为真时         
                {
                    Temp_SelectNo.Add(i);                                        // Temp_SelectNo调用Add方法，将i加到Temp_SelectNo的末尾

                    Temp_Area.Add(curFileData.LocusList[i].Area);               // Temp_Area调用Add方法，将curFileData的LocusList的i号元素的Area加到Temp_Area的末尾

                    Temp_Sno.Add(curFileData.LocusList[i].SerialNum);          // Temp_Sno调用Add方法，将curFileData的LocusList的i号元素的SerialNum加到Temp_Sno的末尾
                }
            }

            // Exchange sort of the areas, ascending. Whenever two areas change places, the same i
            // and j are passed for Temp_SelectNo so each locus index moves with its area. Temp_Sno
            // is not reordered here; it is sorted separately below.
            for (i = 0; i < Temp_Area.Count; i++)                                // 从i等于0 开始，当i的值小于 Temp_Area的元素数量时，每执行一轮循环i就递增1进行循环
            {
                j = i + 1;                                                      // j的值赋值为i + 1

                for (; j < Temp_Area.Count; j++)                                 // 从j的值赋值为i + 1 开始，当j的值小于 Temp_Area的元素数量时，每执行一轮循环j就递增1进行循环
                {
                    if ((double)Temp_Area[i] > (double)Temp_Area[j])               // 当Temp_Area的i号元素的 > Temp_Area的j号元素时
                    {
                        ExChangeNum_Double(Temp_Area, i, j);                      // 调用双精度浮点类型的值交换ExChangeNum_Double方法

                        ExChangeNum_Int(Temp_SelectNo, i, j);                      // 调用整型值交换ExChangeNum_Int方法
                    }
                    // ischange is set on every inner pass, not only when an exchange happens, so
                    // it ends true whenever two or more loci are chosen.
                    ischange = true;                                              // 使ischange的值为真
                }
            }

            // Serial numbers are sorted ascending independently of the areas, giving the pool that
            // is handed out in order.
            for (i = 0; i < Temp_Sno.Count; i++)                                // 从i等于0 开始，当i的值小于 Temp_Sno的元素数量时，每执行一轮循环i就递增1进行循环
            {
                j = i + 1;                                                       // j赋值变量i + 1

                for (; j < Temp_Sno.Count; j++)                                  // 从j赋值变量i + 1 开始，当j的值小于 Temp_Sno的元素数量时，每执行一轮循环j就递增1进行循环
                {
                    if ((int)Temp_Sno[i] > (int)Temp_Sno[j])                     // 当Temp_Sno的i号元素的的值 > Temp_Sno的j号元素时
                    {
                        ExChangeNum_Int(Temp_Sno, i, j);                         // 调用整型值交换ExChangeNum_Int方法
                    }
                }
            } // 对边线排序
            // Example: chosen loci at indices 2, 5 and 7 with areas 30, 10 and 20 and serial
            // numbers 4, 9 and 6 give index order 5, 7, 2 and serial order 4, 6, 9. So locus 5
            // gets 4, locus 7 gets 6 and locus 2 gets 9.
            for (i = 0; i < Temp_SelectNo.Count; i++)                            // 从i等于0 开始，当i的值小于 Temp_SelectNo的元素数量时，每执行一轮循环i就递增1进行循环
            {
                curFileData.LocusList[(int)Temp_SelectNo[i]].SerialNum = (int)Temp_Sno[i];   // curFileData的LocusList的Temp_SelectNo中的i号元素的索引处的链表的SerialNum赋值为Temp_Sno中的i号元素
            }

            // ChangeNote is raised and TransHisSubmit called only when ischange is set. With a
            // single chosen locus nothing is submitted, even though its SerialNum was rewritten
            // with its own value.
            if (ischange == true)                                                 // 如果ischange的值为真
            {
                ChangeNote = true;                                                // 改变ChangeNote的值为真

                TransHisSubmit();                                                 // 调用TransHisSubmit撤销重做提交方法来对排序的结果进行提交
            }
        }
        
        /// <summary>
        /// 功能：从大到小排序
        /// </summary>
        private void Sort_BigToSmall()                                          // Sort_BigToSmall函数代码
        {
            // Follows the same steps as Sort_SmallToBig, but orders areas descending while still
            // sorting serial numbers ascending, so the largest chosen locus receives the smallest
            // serial number. Unchosen loci keep their numbers.
            if (curFileData == null) return;                                    // 当curFileData为空    //对边线排序
               
            int i = 0;                                                         // i赋初值0

            int j;                                                             // 定义一个整型变量j

            if (curFileData.LocusList.Count < 1) return;                      // 当curFileData的LocusList的元素数量小于1时 

            bool ischange = false;                                             // 定义一个布尔变量ischange，赋值为假 
         
            // Snapshot taken before any SerialNum changes, as in the ascending version.
            CopyFileData(curFileData, ref curFileData_Buf);                         // 复制文件数据

            System.Collections.ArrayList Temp_Area = new System.Collections.ArrayList();            // 新建一个ArrayList的对象Temp_Area

            System.Collections.ArrayList Temp_Sno = new System.Collections.ArrayList();          // 新建一个ArrayList的对象Temp_Sno

            System.Collections.ArrayList Temp_SelectNo = new System.Collections.ArrayList();          // 新建一个ArrayList的对象Temp_SelectNo
            
            for (i = 0; i < curFileData.LocusList.Count; i++)               // 从i等于0 开始，当i的值小于 curFileData的LocusList的元素数量时，每执行一轮循环i就递增1进行循环           // 对边线排序
            {
                if (curFileData.LocusList[i].Choosed)                      // 当curFileData的LocusList的i号元素的Choosed为真时  
                {
                    Temp_SelectNo.Add(i);                                  // Temp_SelectNo调用Add方法，将i加到Temp_SelectNo的末尾

                    Temp_Area.Add(curFileData.LocusList[i].Area);          // Temp_Area调用Add方法，将curFileData的LocusList的i号元素的Area加到Temp_Area的末尾

                    Temp_Sno.Add(curFileData.LocusList[i].SerialNum);    // Temp_Sno调用Add方法，将curFileData的LocusList的i号元素的SerialNum加到Temp_Sno的末尾
                }
            }
                                 
            // The comparison is reversed from Sort_SmallToBig, so larger areas move to the front
            // and take their locus indices with them. Example: indices 2, 5, 7 with areas 30, 10,
            // 20 and serial numbers 4, 9, 6 give index order 2, 7, 5 and serial order 4, 6, 9. So
            // locus 2 gets 4, locus 7 gets 6 and locus 5 gets 9.
            for (i = 0; i < Temp_Area.Count; i++)                       // 从i等于0 开始，当i的值小于 Temp_Area的元素数量时，每执行一轮循环i就递增1进行循环
            {
                j = i + 1;                                             // j赋值变量i + 1

                for (; j < Temp_Area.Count; j++)                       // 从j赋值变量i + 1 开始，当j的值小于 Temp_Area的元素数量时，每执行一轮循环j就递增1进行循环
                {
                    if ((double)Temp_Area[i] < (double)Temp_Area[j])        // 当Temp_Area的i号元素的值 < Temp_Area的j号元素时
                    {
                        ExChangeNum_Double(Temp_Area, i, j);                // 调用双精度浮点类型的值交换ExChangeNum_Double方法

                        ExChangeNum_Int(Temp_SelectNo, i, j);               // 调用整型值交换ExChangeNum_Int方法
                    }

                    // As in the ascending version, ischange becomes true on any inner pass, which
                    // needs at least two chosen loci.
                    ischange = true;                                   // 使ischange的值为真
                }
            }

            // Serial numbers are sorted ascending here too; the descending result comes entirely
            // from the area sort above.
            for (i = 0; i < Temp_Sno.Count; i++)                         // 从i等于0 开始，当i的值小于 Temp_Sno的元素数量时，每执行一轮循环i就递增1进行循环
            {
                j = i + 1;                                               // j赋值变量i + 1                                 

                for (; j < Temp_Sno.Count; j++)                   // 从j赋值变量i + 1 开始，当j的值小于 Temp_Sno的元素数量时，每执行一轮循环j就递增1进行循环
                {
                    if ((int)Temp_Sno[i] > (int)Temp_Sno[j])                      // 当Temp_Sno的i号元素 > Temp_Sno的j号元素时   
                    {
                        ExChangeNum_Int(Temp_Sno, i, j);                        // 调用整型值交换ExChangeNum_Int方法
                    }                                                           // 判断i号元素是否大于j号元素结束
                }
            } // 对边线排序

            for (i = 0; i < Temp_SelectNo.Count; i++)                        // 从i等于0 开始，当i的值小于 Temp_SelectNo的元素数量时，每执行一轮循环i就递增1进行循环
            {
                // The i-th locus in descending area order takes the i-th smallest serial number.
                curFileData.LocusList[(int)Temp_SelectNo[i]].SerialNum = (int)Temp_Sno[i];   // curFileData的LocusList的Temp_SelectNo中的i号元素的索引处的链表的SerialNum赋值为Temp_Sno中的i号元素
            }

            // With one chosen locus ischange stays false, so nothing is marked or submitted.
            if (ischange == true)                                                       // 如果ischange的值为真
            {
                ChangeNote = true;                                   // 改变ChangeNote的值为真

                TransHisSubmit();                                                       // 调用TransHisSubmit撤销重做提交方法来对排序的结果进行提交
            }  
        }
    }
}
