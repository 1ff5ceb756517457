/*
 * Adds generated outlines to the shared curFileData and changes selection flags over its loci,
 * segments and points. Each shape builder snapshots the document into curFileData_Buf with
 * CopyFileData and builds one new OneLocus out of OnePosList segments of LocusPos points. It
 * places the shape just right of the file's B_Rect (X from MinX + Width, Y from MinY), selects and
 * numbers it, recomputes bounds and ends with TransHisSubmit; arcs come from getyuanXY in
 * one-degree steps. The selection methods switch on CurChooseType, and every level below Piece
 * touches only loci whose Choosed flag is already set. The copy methods clone chosen loci, shift
 * the clones with TransPiece_NoBack past the file's far edge plus Copy_Dis, and renumber all loci,
 * while AutoYouHua runs a fixed chain of optimisation steps on its own thread between
 * ShowMsg_DealDataClass busy flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        #region 新建模块
        /// <summary>
        /// 新建圆形
        /// </summary>
        public void New_Yuan(double banjing )
        {
            // Builds a full circle of radius banjing whose smallest X lies on the right edge of
            // the file's B_Rect (MinX + Width) and whose smallest Y equals B_Rect.MinY. A null
            // document is created first, so the placement reads the B_Rect of a fresh OneFileData.
            if (curFileData == null)
                curFileData = new OneFileData();
            OneLocus tmponeloc = new OneLocus();
            OnePosList tmpOneList = new OnePosList();
            List<PointF> list_XY = new List<PointF>();
            // From 0 to 360 degrees in one-degree steps this yields 361 offsets, the last
            // repeating the first up to float rounding, so the outline closes on itself; a banjing
            // of 0 gives 361 copies of the centre.
            getyuanXY(banjing, 0, 360, list_XY);
            // The snapshot is taken before anything is added to curFileData, so curFileData_Buf
            // holds the state without the circle.
            CopyFileData(curFileData, ref curFileData_Buf);
            for (int i = 0; i < list_XY.Count; i++)
            {
                LocusPos tmpLocusPos = new LocusPos();
                // Offsets are centred on (MinX + Width + banjing, MinY + banjing); e.g. MinX 0,
                // Width 50, MinY 0 and banjing 10 give centre (60, 10), so the point for angle 0
                // is (70, 10).
                tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width + banjing+list_XY[i].X;
                tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY + banjing + list_XY[i].Y;
                tmpOneList.PosList.Add(tmpLocusPos);
            }
            
            // The whole circle is a single OnePosList inside a single new OneLocus.
            tmponeloc.PosList.Add(tmpOneList);
            curFileData.LocusList.Add(tmponeloc);
            tmponeloc.Choosed = true;
            // SerialNum is the new locus's 1-based position because it was just appended; e.g. a
            // third locus gets 3.
            tmponeloc.SerialNum = curFileData.LocusList.Count;
            // ReCalBRect runs on the new locus first, then the file-level bound and corner helpers
            // run over the grown locus list.
            ReCalBRect(tmponeloc);
            CaculateHelper.GetBoundRect(curFileData);
            Helper.GetCorner(curFileData);
            // ChangeNote is set and history submitted only after the shape is fully built and
            // measured.
            ChangeNote = true;
            TransHisSubmit();
        }
        /// <summary>
        /// 全选 选中部位 也选的是片拉线
        /// </summary>
        /// <param name="bednum"></param>
        public void WholeChoose_Bed(int bednum)
        {
            // Selection depends on CurChooseType, and only the Piece level filters by bed; Point,
            // I_Knife and Pole_Knife act on every already-chosen locus whatever its BedNum.
            // PartLine and any other value have no case here, so the call changes nothing for
            // them. The Piece level never deselects, so loci already chosen on other beds stay
            // chosen.
            switch (CurChooseType)
            {
                case ChooseType.Piece:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)//遍历所有分子
                    {
                        // One is subtracted before comparing, so bednum 1 matches loci whose
                        // BedNum is 0.
                        if (curFileData.LocusList[loc].BedNum == bednum-1)
                            curFileData.LocusList[loc].Choosed = true;
                    }
                    break;
                // Points are reached only inside chosen loci, so a Piece selection has to exist
                // first for this level to do anything.
                case ChooseType.Point:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                for (int tal2 = 0; tal2 < curFileData.LocusList[loc].PosList[tall].PosList.Count; tal2++)
                                {
                                    curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = true;
                                }
                            }
                        }
                    }
                    break;
                case ChooseType.I_Knife:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                for (int tal2 = 0; tal2 < curFileData.LocusList[loc].PosList[tall].PosList.Count; tal2++)
                                {
                                    // Three cut types count here: ICutpos, VCutpos_S and VCutpos_M
                                    // points are selected and every other point of the chosen
                                    // locus is cleared, so the result replaces the old point
                                    // selection rather than adding to it. WholeChoose uses ICutpos
                                    // alone.
                                    if (curFileData.LocusList[loc].PosList[tall].PosList[tal2].Pointtype == PointType.ICutpos ||
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Pointtype == PointType.VCutpos_S ||
                                         curFileData.LocusList[loc].PosList[tall].PosList[tal2].Pointtype == PointType.VCutpos_M)
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = true;
                                    else
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = false;
                                }
                            }
                        }
                    }
                    break;
                // Pole points are kept in PolePosList, apart from the PosList segments, and all of
                // them in each chosen locus are selected.
                case ChooseType.Pole_Knife: //极点刀
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PolePosList.Count; tall++)
                            {
                                curFileData.LocusList[loc].PolePosList[tall].Choosed = true;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 全选
        /// </summary>
        public void WholeChoose()
        {
            // Sets Choosed on every item of the current level. Below Piece, only items inside loci
            // whose Choosed flag is already true are touched, so with no chosen locus those levels
            // change nothing.
            switch (CurChooseType)
            {
                case ChooseType.Piece:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        curFileData.LocusList[loc].Choosed = true;
                    }
                    break;
                // PartLine works on whole OnePosList segments, not on their points.
                case ChooseType.PartLine:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                curFileData.LocusList[loc].PosList[tall].Choosed = true;
                            }
                        }
                    }
                    break;
                case ChooseType.Point:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                for (int tal2 = 0; tal2 < curFileData.LocusList[loc].PosList[tall].PosList.Count; tal2++)
                                {
                                    curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = true;
                                }
                            }
                        }
                    }
                    break;
                case ChooseType.I_Knife:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                for (int tal2 = 0; tal2 < curFileData.LocusList[loc].PosList[tall].PosList.Count; tal2++)
                                {
                                    // Only ICutpos points are selected; all others in chosen loci,
                                    // including VCutpos_S and VCutpos_M, are cleared.
                                    if (curFileData.LocusList[loc].PosList[tall].PosList[tal2].Pointtype == PointType.ICutpos)
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = true;
                                    else
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = false;
                                }
                            }
                        }
                    }
                    break;
                // Every PolePosList entry of each chosen locus is selected.
                case ChooseType.Pole_Knife: //极点刀
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PolePosList.Count; tall++)
                            {
                                curFileData.LocusList[loc].PolePosList[tall].Choosed = true;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 全消
        /// </summary>
        public void CancleChoose()
        {
            // Clears the flags of the current level. Piece clears every locus; the lower levels
            // clear only inside loci that are still chosen, so clearing the Piece level first
            // leaves segment, point and pole flags as they were.
            switch (CurChooseType)
            {
                case ChooseType.Piece:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        curFileData.LocusList[loc].Choosed = false;
                    }
                    break;
                case ChooseType.PartLine:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                // Segment flags are cleared, while the locus itself stays chosen.
                                curFileData.LocusList[loc].PosList[tall].Choosed = false;
                            }
                        }
                    }
                    break;
                case ChooseType.Point:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                for (int tal2 = 0; tal2 < curFileData.LocusList[loc].PosList[tall].PosList.Count; tal2++)
                                {
                                    curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = false;
                                }
                            }
                        }
                    }
                    break;
                case ChooseType.I_Knife:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                for (int tal2 = 0; tal2 < curFileData.LocusList[loc].PosList[tall].PosList.Count; tal2++)
                                {
                                    // Both branches assign false, so every point of a chosen locus
                                    // is cleared whatever its Pointtype.
                                    if (curFileData.LocusList[loc].PosList[tall].PosList[tal2].Pointtype == PointType.ICutpos)
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = false;
                                    else
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = false;
                                }
                            }
                        }
                    }
                    break;
                case ChooseType.Pole_Knife: //极点刀
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PolePosList.Count; tall++)
                            {
                                curFileData.LocusList[loc].PolePosList[tall].Choosed = false;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        ///  反选
        /// </summary>
        public void ReverseChoose()
        {
            // Inverts the flags of the current level; lower levels use the locus flag as a gate,
            // so they invert only inside loci chosen when the call starts.
            switch (CurChooseType)
            {
                case ChooseType.Piece:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        // Every locus is inverted; e.g. with loci 1 and 3 of four chosen, loci 2
                        // and 4 end up chosen.
                        curFileData.LocusList[loc].Choosed = !curFileData.LocusList[loc].Choosed;
                    }
                    break;
                case ChooseType.PartLine:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                // Each segment of a chosen locus flips independently of the
                                // others.
                                curFileData.LocusList[loc].PosList[tall].Choosed = !curFileData.LocusList[loc].PosList[tall].Choosed;
                            }
                        }
                    }
                    break;
                case ChooseType.Point:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                for (int tal2 = 0; tal2 < curFileData.LocusList[loc].PosList[tall].PosList.Count; tal2++)
                                {
                                    curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = !curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed;
                                }
                            }
                        }
                    }
                    break;
                case ChooseType.I_Knife:
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PosList.Count; tall++)
                            {
                                for (int tal2 = 0; tal2 < curFileData.LocusList[loc].PosList[tall].PosList.Count; tal2++)
                                {
                                    // ICutpos points are toggled while every other point type is
                                    // forced to false, so after the call no non-ICutpos point in a
                                    // chosen locus is selected.
                                    if (curFileData.LocusList[loc].PosList[tall].PosList[tal2].Pointtype == PointType.ICutpos)
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = !curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed;
                                    else
                                        curFileData.LocusList[loc].PosList[tall].PosList[tal2].Choosed = false;
                                }
                            }
                        }
                    }
                    break;
                case ChooseType.Pole_Knife: //极点刀
                    for (int loc = 0; loc < curFileData.LocusList.Count; loc++)
                    {
                        if (curFileData.LocusList[loc].Choosed)
                        {
                            for (int tall = 0; tall < curFileData.LocusList[loc].PolePosList.Count; tall++)
                            {
                                // Each pole point of a chosen locus flips on its own.
                                curFileData.LocusList[loc].PolePosList[tall].Choosed = !curFileData.LocusList[loc].PolePosList[tall].Choosed;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 新建excel
        /// </summary>
        public void New_Excel(int hangshu, int lieshu,double wid,double hei,bool isXY)
        {
            // At least one row and one column and positive sizes are required; otherwise the
            // method returns before the snapshot, so curFileData_Buf and the document are left
            // untouched.
            if (hangshu < 1) return;
            if (lieshu < 1) return;
            if (wid <= 0) return;
            if (hei <= 0) return;
            if (curFileData == null)
                curFileData = new OneFileData();
            CopyFileData(curFileData, ref curFileData_Buf);
            OneLocus tmponeloc = new OneLocus();
            OnePosList tmpOneList = new OnePosList();
            LocusPos tmpLocusPos = new LocusPos();
            // The grid's lower-left corner is the right edge of the file's B_Rect at MinY, and it
            // spans wid * lieshu in X and hei * hangshu in Y; e.g. hangshu 2, lieshu 3, wid 10,
            // hei 5 from (100, 0) give endX 130 and endY 10.
            double startX = curFileData.B_Rect.MinX + curFileData.B_Rect.Width;
            double startY = curFileData.B_Rect.MinY;
            double endX = startX + wid * lieshu;
            double endY = startY + hei * hangshu;
            // isXY decides whether the hangshu + 1 horizontal lines come before or after the
            // lieshu + 1 vertical ones. In the example that is three horizontal lines at Y 0, 5
            // and 10 and four vertical lines at X 100, 110, 120 and 130, giving seven two-point
            // segments in one locus either way.
            if (isXY)
            {
                for (int i = 0; i <= hangshu; i++)
                {
                    // Even-numbered lines run from startX to endX and odd ones back from endX to
                    // startX, so within a group each segment starts at the X where the previous
                    // one ended.
                    if (i % 2 == 0)
                    {
                        // Each line gets its own OnePosList with new LocusPos objects for both
                        // ends.
                        tmpOneList = new OnePosList();
                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX;
                        tmpLocusPos.Pos.Y = startY + i * hei;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = endX;
                        tmpLocusPos.Pos.Y = startY + i * hei;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmponeloc.PosList.Add(tmpOneList);
                    }
                    else
                    {
                        tmpOneList = new OnePosList();
                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = endX;
                        tmpLocusPos.Pos.Y = startY + i * hei;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX;
                        tmpLocusPos.Pos.Y = startY + i * hei;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmponeloc.PosList.Add(tmpOneList);
                    }
                }
                for (int i = 0; i <= lieshu; i++)
                {
                    // Vertical lines alternate the same way: even ones go from startY up to endY
                    // and odd ones from endY back to startY.
                    if (i % 2 == 0)
                    {
                        tmpOneList = new OnePosList();
                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX + i * wid;
                        tmpLocusPos.Pos.Y = startY;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX + i * wid;
                        tmpLocusPos.Pos.Y = endY;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmponeloc.PosList.Add(tmpOneList);
                    }
                    else
                    {
                        tmpOneList = new OnePosList();
                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX + i * wid;
                        tmpLocusPos.Pos.Y = endY;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX + i * wid;
                        tmpLocusPos.Pos.Y = startY;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmponeloc.PosList.Add(tmpOneList);
                    }
                }
            }
            else
            {
                // The same segments are produced, with the vertical group first and the horizontal
                // group second.
                for (int i = 0; i <= lieshu; i++)
                {
                    if (i % 2 == 0)
                    {
                        tmpOneList = new OnePosList();
                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX + i * wid;
                        tmpLocusPos.Pos.Y = startY;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX + i * wid;
                        tmpLocusPos.Pos.Y = endY;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmponeloc.PosList.Add(tmpOneList);
                    }
                    else
                    {
                        tmpOneList = new OnePosList();
                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX + i * wid;
                        tmpLocusPos.Pos.Y = endY;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX + i * wid;
                        tmpLocusPos.Pos.Y = startY;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmponeloc.PosList.Add(tmpOneList);
                    }
                }
                for (int i = 0; i <= hangshu; i++)
                {
                    if (i % 2 == 0)
                    {
                        tmpOneList = new OnePosList();
                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX;
                        tmpLocusPos.Pos.Y = startY + i * hei;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = endX;
                        tmpLocusPos.Pos.Y = startY + i * hei;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmponeloc.PosList.Add(tmpOneList);
                    }
                    else
                    {
                        tmpOneList = new OnePosList();
                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = endX;
                        tmpLocusPos.Pos.Y = startY + i * hei;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmpLocusPos = new LocusPos();
                        tmpLocusPos.Pos.X = startX;
                        tmpLocusPos.Pos.Y = startY + i * hei;
                        tmpOneList.PosList.Add(tmpLocusPos);

                        tmponeloc.PosList.Add(tmpOneList);
                    }
                }
            }
            
            // The grid locus is appended, selected, numbered and measured the same way as the
            // single shapes.
            curFileData.LocusList.Add(tmponeloc);
            tmponeloc.Choosed = true;
            tmponeloc.SerialNum = curFileData.LocusList.Count;
            ReCalBRect(tmponeloc);
            CaculateHelper.GetBoundRect(curFileData);
            Helper.GetCorner(curFileData);
            ChangeNote = true;
            TransHisSubmit();
        }
        /// <summary>
        /// 新建正方形或矩形
        /// </summary>
        public void New_Rect(double chang, double kuan)
        {
            // Builds an axis-aligned rectangle chang long in X and kuan in Y, with its first
            // corner at the right edge of B_Rect and at MinY. Five points are stored: (x0, y0),
            // (x0 + chang, y0), (x0 + chang, y0 + kuan), (x0, y0 + kuan), then (x0, y0) again;
            // e.g. x0 100, y0 0, chang 20, kuan 10 give (100,0), (120,0), (120,10), (100,10),
            // (100,0).
            if (curFileData == null)
                curFileData = new OneFileData();
            CopyFileData(curFileData, ref curFileData_Buf);
            OneLocus tmponeloc = new OneLocus();
            OnePosList tmpOneList = new OnePosList();
            LocusPos tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY;
            tmpOneList.PosList.Add(tmpLocusPos);

            tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width+chang;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY;
            tmpOneList.PosList.Add(tmpLocusPos);

            tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width+chang;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY + kuan;
            tmpOneList.PosList.Add(tmpLocusPos);

            tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY + kuan;
            tmpOneList.PosList.Add(tmpLocusPos);

            // The first corner is repeated so that the path ends where it started.
            tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY ;
            tmpOneList.PosList.Add(tmpLocusPos);

            tmponeloc.PosList.Add(tmpOneList);
            curFileData.LocusList.Add(tmponeloc);
            tmponeloc.Choosed = true;
            tmponeloc.SerialNum = curFileData.LocusList.Count;
            ReCalBRect(tmponeloc);
            CaculateHelper.GetBoundRect(curFileData);
            Helper.GetCorner(curFileData);
            ChangeNote = true;
            TransHisSubmit();
        }
        /// <summary>
        /// 新建一个倒角矩形
        /// </summary>
        /// <param name="chang"></param>
        /// <param name="kuan"></param>
        /// <param name="banjing"></param>
        public void New_DaoJiaoRect(double chang, double kuan, double banjing)
        {
            // Builds a chang by kuan rectangle with quarter-circle corners of radius banjing. The
            // path runs along the bottom edge left to right, round the bottom-right arc, up the
            // right edge, round the top-right arc, along the top edge right to left, round the
            // top-left arc, down the left edge and round the bottom-left arc back to the start.
            // The corners stay apart only while 2 * banjing is at most chang and at most kuan.
            if (curFileData == null)
                curFileData = new OneFileData();
            OneLocus tmponeloc = new OneLocus();
            OnePosList tmpOneList = new OnePosList();
            List<PointF> list_XY = new List<PointF>();
            CopyFileData(curFileData, ref curFileData_Buf);
            double sx = 0, sy = 0;
            LocusPos tmpLocusPos = new LocusPos();

            // With x0 = MinX + Width and y0 = MinY, the outline starts at (x0 + banjing, y0),
            // which is where the last arc will end.
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width + banjing;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY;
            tmpOneList.PosList.Add(tmpLocusPos);

            tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width + chang -banjing;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY;
            tmpOneList.PosList.Add(tmpLocusPos);
            // sx and sy keep the last straight point, and each arc centre is that point shifted by
            // banjing toward the inside of the rectangle.
            sx = tmpLocusPos.Pos.X;sy = tmpLocusPos.Pos.Y;
            list_XY.Clear();
            // From 270 to 360 degrees, 91 offsets go around centre (sx, sy + banjing); the first
            // lands back on (sx, sy) up to float rounding and the last on (x0 + chang, y0 +
            // banjing).
            getyuanXY(banjing, 270, 360, list_XY);
            for (int i = 0; i < list_XY.Count; i++)
            {
                tmpLocusPos = new LocusPos();
                tmpLocusPos.Pos.X = sx + list_XY[i].X;
                tmpLocusPos.Pos.Y = sy + list_XY[i].Y+banjing;
                tmpOneList.PosList.Add(tmpLocusPos);
            }
            list_XY.Clear();

            tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width + chang;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY + kuan-banjing;
            tmpOneList.PosList.Add(tmpLocusPos);
            sx = tmpLocusPos.Pos.X; sy = tmpLocusPos.Pos.Y;
            list_XY.Clear();
            // The centre is (sx - banjing, sy); angle 0 lands on the straight point just added,
            // (x0 + chang, y0 + kuan - banjing), and angle 90 ends at (x0 + chang - banjing, y0 +
            // kuan).
            getyuanXY(banjing, 0, 90, list_XY);
            for (int i = 0; i < list_XY.Count; i++)
            {
                tmpLocusPos = new LocusPos();
                tmpLocusPos.Pos.X = sx + list_XY[i].X -banjing;
                tmpLocusPos.Pos.Y = sy + list_XY[i].Y ;
                tmpOneList.PosList.Add(tmpLocusPos);
            }
            list_XY.Clear();

            tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width + banjing;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY + kuan ;
            tmpOneList.PosList.Add(tmpLocusPos);
            sx = tmpLocusPos.Pos.X; sy = tmpLocusPos.Pos.Y;
            list_XY.Clear();
            // The centre is (sx, sy - banjing) = (x0 + banjing, y0 + kuan - banjing); the arc goes
            // from (x0 + banjing, y0 + kuan) at 90 degrees to (x0, y0 + kuan - banjing) at 180
            // degrees.
            getyuanXY(banjing, 90, 180, list_XY);
            for (int i = 0; i < list_XY.Count; i++)
            {
                tmpLocusPos = new LocusPos();
                tmpLocusPos.Pos.X = sx + list_XY[i].X;
                tmpLocusPos.Pos.Y = sy + list_XY[i].Y-banjing;
                tmpOneList.PosList.Add(tmpLocusPos);
            }
            list_XY.Clear();

            tmpLocusPos = new LocusPos();
            tmpLocusPos.Pos.X = curFileData.B_Rect.MinX + curFileData.B_Rect.Width;
            tmpLocusPos.Pos.Y = curFileData.B_Rect.MinY+banjing ;
            tmpOneList.PosList.Add(tmpLocusPos);
            sx = tmpLocusPos.Pos.X; sy = tmpLocusPos.Pos.Y;
            list_XY.Clear();
            // The centre is (sx + banjing, sy) = (x0 + banjing, y0 + banjing); at 270 degrees the
            // arc ends on (x0 + banjing, y0), the very first point, which closes the outline.
            getyuanXY(banjing, 180, 270, list_XY);
            for (int i = 0; i < list_XY.Count; i++)
            {
                tmpLocusPos = new LocusPos();
                tmpLocusPos.Pos.X = sx + list_XY[i].X + banjing;
                tmpLocusPos.Pos.Y = sy + list_XY[i].Y ;
                tmpOneList.PosList.Add(tmpLocusPos);
            }
            list_XY.Clear();


            // The single segment holds 2 + 4 * 91 + 3 = 369 points, and each arc's first point
            // duplicates the straight point just before it.
            tmponeloc.PosList.Add(tmpOneList);
            curFileData.LocusList.Add(tmponeloc);
            tmponeloc.Choosed = true;
            tmponeloc.SerialNum = curFileData.LocusList.Count;
            ReCalBRect(tmponeloc);
            CaculateHelper.GetBoundRect(curFileData);
            Helper.GetCorner(curFileData);
            ChangeNote = true;
            TransHisSubmit();
        }

        /// <summary>
        /// 计算圆的坐标
        /// </summary>
        /// <param name="banjing"></param>
        /// <param name="startangle">开始的角度</param>
        /// <param name="endangle">结束的角度</param>
        /// <param name="list">输出的坐标点</param>
        private void getyuanXY(double banjing, double startangle, double endangle, List<PointF> list)
        {
            // Appends points of a circle of radius banjing centred on the origin, from startangle
            // to endangle in degrees, without clearing the list first. chaju starts at 1, so its
            // test fails and the step stays one degree for any radius.
            double chaju = 1;
            double zzc = 2 * Math.PI * banjing;
            if ((chaju) > 1) chaju = 1.0f / (zzc) * 360;
            else chaju = 1;
            // A reversed range returns with nothing added; an equal start and end also adds
            // nothing, because the loop condition is false at once.
            if (startangle > endangle) return;
            for (double i = startangle; i < endangle; i += chaju)
            {
                PointF tmp;
                tmp = new PointF();
                // Degrees are turned into radians, and the offsets are narrowed to float before
                // callers add them to double positions.
                tmp.X = (float)(banjing * Math.Cos(i / 180.0f * Math.PI));
                tmp.Y = (float)(banjing * Math.Sin(i / 180.0f * Math.PI));
                list.Add(tmp);
                // On the last pass the exact endangle point is added unless the sampled angle
                // already lies within 0.0001 degrees of it; e.g. 270 to 360 samples 270 through
                // 359 and then adds 360, 91 points in all.
                if (i + chaju >= endangle)
                {
                    if (endangle - i > 0.0001)
                    {
                        tmp = new PointF();
                        tmp.X = (float)(banjing * Math.Cos(endangle / 180.0f * Math.PI));
                        tmp.Y = (float)(banjing * Math.Sin(endangle / 180.0f * Math.PI));
                        list.Add(tmp);
                    }
                }
            }
        }
        #endregion

        //复制分组功能
        /// <summary>
        /// 复制间距
        /// </summary>
        public double Copy_Dis
        {
            get { return copydis; }
            set
            {
                // The setter clamps into 0..1000: e.g. -5 stores 0 and 1500 stores 1000, so the
                // copy gap is never negative.
                copydis = value;
                if (copydis < 0) copydis = 0;
                if (copydis > 1000) copydis = 1000;
            }
        }
        /// <summary>
        /// 复制片 向右复制
        /// </summary>
        public void CopyPiece_Right()
        {
            // Clones every chosen locus and shifts the clones right so the copied group starts
            // Copy_Dis beyond the file's right edge, then moves the selection from the originals
            // to the clones. A null document leaves everything as it is.
            if (curFileData != null)
            {
                bool Changed = false;
                // The snapshot is taken before the scan, so it is overwritten even when no locus
                // turns out to be chosen and the method returns early.
                CopyFileData(curFileData, ref curFileData_Buf);
                // orincount fixes how many originals there are, so clones appended during the copy
                // loop are not copied again.
                int orincount = curFileData.LocusList.Count;

                bool havegotstart = false;
                double minstartx = 0, minstarty = 0;
                int copynum = 0;
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (curFileData.LocusList[i].Choosed)
                    {
                        // The first chosen locus seeds the minimum and later ones keep the smaller
                        // MinX and MinY, giving the lower-left of the chosen group.
                        if (copynum == 0)
                        {
                            minstartx = curFileData.LocusList[i].B_Rect.MinX;
                            minstarty = curFileData.LocusList[i].B_Rect.MinY;
                        }
                        else
                        {
                            minstartx = minstartx < curFileData.LocusList[i].B_Rect.MinX ? minstartx : curFileData.LocusList[i].B_Rect.MinX;
                            minstarty = minstarty < curFileData.LocusList[i].B_Rect.MinY ? minstarty : curFileData.LocusList[i].B_Rect.MinY;
                        }
                        havegotstart = true;
                        copynum++;
                    }
                }
                if (!havegotstart) return;
                //向右复制
                double movex = curFileData.B_Rect.MaxX - minstartx + Copy_Dis;
                // The shift is file MaxX minus the group's smallest MinX plus Copy_Dis; e.g. MaxX
                // 100, group MinX 20 and Copy_Dis 5 give 85, so a locus starting at X 20 is cloned
                // at X 105.
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (i >= orincount) break;
                    if (curFileData.LocusList[i].Choosed)
                    {
                        Changed = true;
                        OneLocus newlocu = new OneLocus();
                        // After CopyLocusData fills the clone, the original is deselected and the
                        // clone selected, so calling again copies the newest copies further right.
                        CopyLocusData(curFileData.LocusList[i], newlocu);
                        newlocu.Choosed = true;
                        curFileData.LocusList[i].Choosed = false;
                        // The clone is shifted before it is appended, and ReCalBRect afterwards
                        // measures the shifted geometry.
                        TransPiece_NoBack(newlocu, movex, 0);
                        curFileData.LocusList.Add(newlocu);
                        ReCalBRect(newlocu);
                    }
                }
                CaculateHelper.GetBoundRect(curFileData);
                // Serial numbers are rewritten as 1..Count in list order, so clones are numbered
                // after all originals.
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    curFileData.LocusList[i].SerialNum = i + 1;
                }
                // ChangeNote, the reset of curOperProgress to Space and the history submission
                // happen only when at least one locus was copied.
                if (Changed)
                {
                    ChangeNote = true;
                    curOperProgress = CurrentOperProgress.Space;
                    TransHisSubmit();
                }
            }
        } public void CopyPiece_Up()
        {
            // Mirrors CopyPiece_Right on the Y axis: chosen loci are cloned and shifted by file
            // MaxY minus the group's smallest MinY plus Copy_Dis, with X unchanged. E.g. MaxY 80,
            // group MinY 10 and Copy_Dis 5 give a shift of 75, and the selection moves to the
            // clones.
            if (curFileData != null)
            {
                bool Changed = false;
                CopyFileData(curFileData, ref curFileData_Buf);
                int orincount = curFileData.LocusList.Count;

                bool havegotstart = false;
                double minstartx = 0, minstarty = 0;
                int copynum = 0;
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (curFileData.LocusList[i].Choosed)
                    {
                        if (copynum == 0)
                        {
                            minstartx = curFileData.LocusList[i].B_Rect.MinX;
                            minstarty = curFileData.LocusList[i].B_Rect.MinY;
                        }
                        else
                        {
                            minstartx = minstartx < curFileData.LocusList[i].B_Rect.MinX ? minstartx : curFileData.LocusList[i].B_Rect.MinX;
                            minstarty = minstarty < curFileData.LocusList[i].B_Rect.MinY ? minstarty : curFileData.LocusList[i].B_Rect.MinY;
                        }
                        havegotstart = true;
                        copynum++;
                    }
                }
                if (!havegotstart) return;
                //向上复制
                double movey = curFileData.B_Rect.MaxY - minstarty + Copy_Dis;
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    // Only the first orincount entries are originals; anything past them is a
                    // clone added by this loop.
                    if (i >= orincount) break;
                    if (curFileData.LocusList[i].Choosed)
                    {
                        Changed = true;
                        OneLocus newlocu = new OneLocus();
                        CopyLocusData(curFileData.LocusList[i], newlocu);
                        newlocu.Choosed = true;
                        curFileData.LocusList[i].Choosed = false;
                        TransPiece_NoBack(newlocu, 0, movey);
                        curFileData.LocusList.Add(newlocu);
                        ReCalBRect(newlocu);
                    }
                }
                CaculateHelper.GetBoundRect(curFileData);
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    curFileData.LocusList[i].SerialNum = i + 1;
                }
                if (Changed)
                {
                    ChangeNote = true;
                    curOperProgress = CurrentOperProgress.Space;
                    TransHisSubmit();
                }
            }
        }  
        /// <summary>
        /// 无限制片复制
        /// </summary>
        /// <param name="locus"></param>
        /// <param name="movedisx"></param>
        /// <param name="movedisy"></param>
        private void TransPiece_NoBack(OneLocus locus, double movedisx, double movedisy)
        {
            // Shifts every coordinate of one locus by (movedisx, movedisy): outline points, the
            // IVUCutPos of each point whose Pointtype is not Locuspos, every point of every
            // PenPList in LocusPenList and every PolePosList point. Its bounds are recomputed
            // afterwards, and a null locus is ignored. No snapshot or history is written here, so
            // the caller handles both.
            if (locus != null)
            {
                    for (int i = 0; i < locus.PosList.Count; i++)
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                        {
                            locus.PosList[i].PosList[j].Pos.X += movedisx;
                            locus.PosList[i].PosList[j].Pos.Y += movedisy;
                            // IVUCutPos moves only for points whose type is not Locuspos; for
                            // Locuspos points it is left as is.
                            if (locus.PosList[i].PosList[j].Pointtype != PointType.Locuspos)
                            {
                                locus.PosList[i].PosList[j].IVUCutPos.Pos.X += movedisx;
                                locus.PosList[i].PosList[j].IVUCutPos.Pos.Y += movedisy;
                            }
                        }
                    }
                    for (int i = 0; i < locus.LocusPenList.Count; i++)
                    {
                        for (int j = 0; j < locus.LocusPenList[i].PenPList.Count; j++)
                        {
                            for (int ss = 0; ss < locus.LocusPenList[i].PenPList[j].PosList.Count; ss++)
                            {
                                locus.LocusPenList[i].PenPList[j].PosList[ss].Pos.X += movedisx;
                                locus.LocusPenList[i].PenPList[j].PosList[ss].Pos.Y += movedisy;
                            }
                        }
                    }
                    for (int i = 0; i < locus.PolePosList.Count; i++)
                    {
                        locus.PolePosList[i].Pos.X += movedisx;
                        locus.PolePosList[i].Pos.Y += movedisy;
                    }
                    // Bounds are recomputed only after all lists have been shifted.
                    ReCalBRect(locus);
            }
        }

        /// <summary>
        /// 线程 的 全 一键优化
        /// </summary>
        private void AutoYouHuathread()
        {
            // Runs on the thread started by AutoYouHua. Dealing true and DealStop false mark the
            // busy period, and DealName carries the operation label from Language.
            MarkEditCtrl.ShowMsg_DealDataClass.Dealing = true;
            MarkEditCtrl.ShowMsg_DealDataClass.DealStop = false;
            MarkEditCtrl.ShowMsg_DealDataClass.DealName = Language.New_CurOpr_sortAuto;
            // One snapshot precedes the six calls, each run with false arguments, and one
            // TransHisSubmit follows them rather than one per step. Their order is fixed, and
            // AllChoose has to come after the sort and before the steps its note says need a
            // selection.
            CopyFileData(curFileData, ref curFileData_Buf);
            //先排序
            Sort_Auto(false,false);
            //全选 下面的功能才起作用
            AllChoose();
            //区分内部线-收边线
            ShiBieNeiBuXian(false);
            //切割起点自动优化
            ChangeAllStartPos(false, false);
            //切割路径优化【避免重复切割】
            CalAvoidRepeatCut(false, false);
            //建角功能只对字母件和汉字件起作用
            CalJianJiao(false);
            TransHisSubmit();
            // The busy flags are reset only after the history submission has returned.
            MarkEditCtrl.ShowMsg_DealDataClass.Dealing = false;
            MarkEditCtrl.ShowMsg_DealDataClass.DealStop = true;
        }
        /// <summary>
        /// 全 一键优化
        /// </summary>
        public void AutoYouHua()
        {
            // Starts a new thread for AutoYouHuathread and returns at once without waiting, so
            // completion shows only through the ShowMsg_DealDataClass flags. The thread is created
            // with default settings, which makes it a foreground thread that keeps the process
            // alive until it finishes.
            System.Threading.Thread tmpth = new System.Threading.Thread(new System.Threading.ThreadStart(AutoYouHuathread));
            tmpth.Start();
        }
    }
}
