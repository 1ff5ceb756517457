using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace MarkEditCtrl
{
   public partial class MainCtrl
    {
        /// <summary>
        /// Each case walks the sub-lists of locus.PosList, or for PtoI the locus.PolePosList, and
        /// edits those lists in place while it iterates. isChanged is only ever set to true, never
        /// reset, so a caller can combine the results of several calls in one flag.
        /// </summary>
        private void NoteIVUPos(OneLocus locus, I_V_UCutPoint type, ref bool isChanged)
        {
            if (locus == null)
                return;
            // NearX and NearY hold the foot point of the best segment found so far in the PtoI
            // case. x_Acr and y_Acr take the out values of every PointToLineDis call.
            double NearX = 0;
            double x_Acr = 0;
            double y_Acr = 0;
            double NearY = 0;
            
            switch (type)
            {
                
                case I_V_UCutPoint.ItoV://所有传入实例为OneLocus的线抬起第I转折点变为抬起第V转折点;线上每条边应删除两个点，加入四个点
                    // Inserting points moves later vertices to the right, and the loop keeps
                    // stepping j over the list as it now stands.
                    for (int i = 0; i < locus.PosList.Count; i++)
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                        {
                            // Only points that are both chosen and of type ICutpos are converted.
                            // Every other point is left as it is.
                            if (locus.PosList[i].PosList[j].Choosed && locus.PosList[i].PosList[j].Pointtype == PointType.ICutpos)
                            {

                                // The centre point of the V comes from the vertex, its IVUCutPos
                                // position and MachineParaList.VUCutLenth.
                                Point ptcenter=new Point();
                                CaculateHelper.VLocusPoint(locus.PosList[i].PosList[j].Pos, locus.PosList[i].PosList[j].IVUCutPos.Pos, MachineParaList.VUCutLenth,
                                    out ptcenter);
                                LocusPos posCenter = new LocusPos();
                                posCenter.Pos.X = ptcenter.X;
                                posCenter.Pos.Y = ptcenter.Y;

                                bool bHasFirstInsertPoint,bHasEndInsertPoint;
                                Point ptfirst = new Point();
                                // At j == 0 the previous neighbour is read at Count - 2, not Count
                                // - 1. Further down, that case also drops the last element and
                                // appends posFirst in its place. Both steps fit a closed sub-list
                                // whose last point repeats the first.
                                if (j == 0)
                                {
                                    bHasFirstInsertPoint= CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[locus.PosList[i].PosList.Count - 2].Pos,
                                         MachineParaList.VUCutWidth / 2,out ptfirst);
                                }
                                else
                                {
                                    bHasFirstInsertPoint= CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[j - 1].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptfirst);
                                }
                                LocusPos posFirst = new LocusPos();
                                posFirst.Pos.X = ptfirst.X;
                                posFirst.Pos.Y = ptfirst.Y;
                                Point ptEnd = new Point();
                                // For the last index the next neighbour wraps round to index 0.
                                if (j == locus.PosList[i].PosList.Count - 1)
                                {
                                    bHasEndInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[0].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptEnd);
                                }
                                else
                                {
                                    bHasEndInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                        locus.PosList[i].PosList[j + 1].Pos,
                                       MachineParaList.VUCutWidth / 2, out ptEnd);
                                }
                                LocusPos posEnd = new LocusPos();
                                posEnd.Pos.X = ptEnd.X;
                                posEnd.Pos.Y = ptEnd.Y;

                                // Example with [P0,P1,P2,P3,P0'], j = 0 and both flags true.
                                // Removing the last point gives [P0,P1,P2,P3], appending F gives
                                // [P0,P1,P2,P3,F], and the steps below then give
                                // [F,C,E,P1,P2,P3,F]. The list still starts and ends on the same
                                // point.
                                if (j == 0)
                                {
                                    locus.PosList[i].PosList.RemoveAt(locus.PosList[i].PosList.Count-1 );
                                    if (bHasFirstInsertPoint)
                                        locus.PosList[i].PosList.Insert(locus.PosList[i].PosList.Count, posFirst);
                                }
                                // The points go in at index j in reverse order, so they end up in
                                // the order posFirst, posCenter, posEnd. With [P0,P1,P2,P3] and j
                                // = 2 the result is [P0,P1,F,C,E,P3].
                                locus.PosList[i].PosList.RemoveAt(j);
                                 if (bHasEndInsertPoint)
                                     locus.PosList[i].PosList.Insert(j, posEnd);
                                 locus.PosList[i].PosList.Insert(j, posCenter);
                                // When bHasFirstInsertPoint is false, posFirst is still put at the
                                // front for j == 0 only. In that case it is not appended at the
                                // end.
                                if (bHasFirstInsertPoint)
                                    locus.PosList[i].PosList.Insert(j, posFirst);
                                else
                                {
                                    if(j==0)
                                    locus.PosList[i].PosList.Insert(j, posFirst);
                                }

                                // The bounds are recomputed after every converted vertex, because
                                // the outline of the locus has just changed.
                                CaculateHelper.GetBoundRect(curFileData);
                                isChanged = true;
                            }
                        }
                    }
                    break;

                // Follows the same steps as ItoV. The only difference is that the single centre
                // point comes from ALocusPoint.
                case I_V_UCutPoint.ItoA:
                    for (int i = 0; i < locus.PosList.Count; i++)
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                        {
                            if (locus.PosList[i].PosList[j].Choosed && locus.PosList[i].PosList[j].Pointtype == PointType.ICutpos)
                            {
                                Point ptcenter = new Point();
                                CaculateHelper.ALocusPoint(locus.PosList[i].PosList[j].Pos, locus.PosList[i].PosList[j].IVUCutPos.Pos, MachineParaList.VUCutLenth,
                                    out ptcenter);
                                LocusPos posCenter = new LocusPos();
                                posCenter.Pos.X = ptcenter.X;
                                posCenter.Pos.Y = ptcenter.Y;

                                bool bHasFirstInsertPoint, bHasEndInsertPoint;

                                Point ptfirst = new Point();
                                if (j == 0)
                                {
                                    bHasFirstInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[locus.PosList[i].PosList.Count - 2].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptfirst);
                                }
                                else
                                {
                                    bHasFirstInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[j - 1].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptfirst);
                                }
                                LocusPos posFirst = new LocusPos();
                                posFirst.Pos.X = ptfirst.X;
                                posFirst.Pos.Y = ptfirst.Y;
                                Point ptEnd = new Point();
                                if (j == locus.PosList[i].PosList.Count - 1)
                                {
                                    bHasEndInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[0].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptEnd);
                                }
                                else
                                {
                                    bHasEndInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                        locus.PosList[i].PosList[j + 1].Pos,
                                       MachineParaList.VUCutWidth / 2,out ptEnd);
                                }
                                LocusPos posEnd = new LocusPos();
                                posEnd.Pos.X = ptEnd.X;
                                posEnd.Pos.Y = ptEnd.Y;

                                if (j == 0)
                                {
                                    locus.PosList[i].PosList.RemoveAt(locus.PosList[i].PosList.Count - 1);
                                    if (bHasFirstInsertPoint)
                                        locus.PosList[i].PosList.Insert(locus.PosList[i].PosList.Count, posFirst);
                                }
                                locus.PosList[i].PosList.RemoveAt(j);
                                if (bHasEndInsertPoint)
                                    locus.PosList[i].PosList.Insert(j, posEnd);
                                locus.PosList[i].PosList.Insert(j, posCenter);
                                if (bHasFirstInsertPoint)
                                    locus.PosList[i].PosList.Insert(j, posFirst);
                                else
                                {
                                    if (j == 0)
                                        locus.PosList[i].PosList.Insert(j, posFirst);
                                }

                                CaculateHelper.GetBoundRect(curFileData);
                                isChanged = true;
                            }
                        }
                    }
                    break;
                case I_V_UCutPoint.ItoUp://所有传入实例为OneLocus的线第I转折点变为第U转折点;线上每条边应删除一个点，加入四个点
                    for (int i = 0; i < locus.PosList.Count; i++)
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                        {
                            if (locus.PosList[i].PosList[j].Choosed && locus.PosList[i].PosList[j].Pointtype == PointType.ICutpos)
                            {

                                bool bHasFirstInsertPoint,bHasEndInsertPoint;
                                Point ptfirst = new Point();
                                if (j == 0)
                                {
                                    bHasFirstInsertPoint= CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[locus.PosList[i].PosList.Count - 2].Pos,
                                         MachineParaList.VUCutWidth / 2,out ptfirst);
                                }
                                else
                                {
                                    bHasFirstInsertPoint= CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[j - 1].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptfirst);
                                }
                                LocusPos posFirst = new LocusPos();
                                posFirst.Pos.X = ptfirst.X;
                                posFirst.Pos.Y = ptfirst.Y;
                                Point ptEnd=new Point();
                                if (j == locus.PosList[i].PosList.Count - 1)
                                {
                                    bHasEndInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[0].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptEnd);
                                }
                                else
                                {
                                    bHasEndInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                        locus.PosList[i].PosList[j + 1].Pos,
                                       MachineParaList.VUCutWidth / 2, out ptEnd);
                                }
                                LocusPos posEnd = new LocusPos();
                                posEnd.Pos.X = ptEnd.X;
                                posEnd.Pos.Y = ptEnd.Y;

                                // posFirst.Pos is passed here even when bHasFirstInsertPoint is
                                // false. In that case it holds whatever BottomLocusPoint wrote to
                                // ptfirst.
                                Point ptCenter1=new Point();
                                CaculateHelper.UPLocusPoint(locus.PosList[i].PosList[j].Pos,
                                    locus.PosList[i].PosList[j].IVUCutPos.Pos,
                                    posFirst.Pos,
                                    MachineParaList.VUCutLenth,out ptCenter1);
                                LocusPos posCenter1 = new LocusPos();
                                posCenter1.Pos.X = ptCenter1.X;
                                posCenter1.Pos.Y = ptCenter1.Y;

                                Point ptCenter2=new Point();
                                CaculateHelper.UPLocusPoint(locus.PosList[i].PosList[j].Pos,
                                    locus.PosList[i].PosList[j].IVUCutPos.Pos,
                                    posEnd.Pos,
                                    MachineParaList.VUCutLenth, out ptCenter2);
                                LocusPos posCenter2 = new LocusPos();
                                posCenter2.Pos.X = ptCenter2.X;
                                posCenter2.Pos.Y = ptCenter2.Y;

                                if (j == 0)
                                {
                                    locus.PosList[i].PosList.RemoveAt(locus.PosList[i].PosList.Count - 1);
                                    if (bHasFirstInsertPoint)
                                        locus.PosList[i].PosList.Insert(locus.PosList[i].PosList.Count, posFirst);
                                }
                                locus.PosList[i].PosList.RemoveAt(j);
                                if (bHasEndInsertPoint)
                                    locus.PosList[i].PosList.Insert(j, posEnd);
                                // The points are inserted at j in the order End, Center2, Center1,
                                // First. That leaves them in the list as First, Center1, Center2,
                                // End.
                                locus.PosList[i].PosList.Insert(j, posCenter2);
                                locus.PosList[i].PosList.Insert(j, posCenter1);
                                if (bHasFirstInsertPoint)
                                    locus.PosList[i].PosList.Insert(j, posFirst);
                                else
                                {
                                    if (j == 0)
                                        locus.PosList[i].PosList.Insert(j, posFirst);
                                }

                                CaculateHelper.GetBoundRect(curFileData);
                                isChanged = true;
                            }
                        }
                    }
                    break;
                // Mirrors ItoUp, but both centre points come from DOWNLocusPoint.
                case I_V_UCutPoint.ItoDown:
                    for (int i = 0; i < locus.PosList.Count; i++)
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                        {
                            if (locus.PosList[i].PosList[j].Choosed && locus.PosList[i].PosList[j].Pointtype == PointType.ICutpos)
                            {
                                bool bHasFirstInsertPoint, bHasEndInsertPoint;
                                Point ptfirst = new Point();
                                if (j == 0)
                                {
                                    bHasFirstInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[locus.PosList[i].PosList.Count - 2].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptfirst);
                                }
                                else
                                {
                                    bHasFirstInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[j - 1].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptfirst);
                                }
                                LocusPos posFirst = new LocusPos();
                                posFirst.Pos.X = ptfirst.X;
                                posFirst.Pos.Y = ptfirst.Y;
                                Point ptEnd = new Point();
                                if (j == locus.PosList[i].PosList.Count - 1)
                                {
                                    bHasEndInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                         locus.PosList[i].PosList[0].Pos,
                                         MachineParaList.VUCutWidth / 2, out ptEnd);
                                }
                                else
                                {
                                    bHasEndInsertPoint = CaculateHelper.BottomLocusPoint(locus.PosList[i].PosList[j].Pos,
                                        locus.PosList[i].PosList[j + 1].Pos,
                                       MachineParaList.VUCutWidth / 2, out ptEnd);
                                }
                                LocusPos posEnd = new LocusPos();
                                posEnd.Pos.X = ptEnd.X;
                                posEnd.Pos.Y = ptEnd.Y;

                                Point ptCenter1=new Point();
                                CaculateHelper.DOWNLocusPoint(locus.PosList[i].PosList[j].Pos,
                                    locus.PosList[i].PosList[j].IVUCutPos.Pos,
                                    posFirst.Pos,
                                    MachineParaList.VUCutLenth, out ptCenter1);
                                LocusPos posCenter1 = new LocusPos();
                                posCenter1.Pos.X = ptCenter1.X;
                                posCenter1.Pos.Y = ptCenter1.Y;
                                Point ptCenter2=new Point();
                                CaculateHelper.DOWNLocusPoint(locus.PosList[i].PosList[j].Pos,
                                    locus.PosList[i].PosList[j].IVUCutPos.Pos,
                                    posEnd.Pos,
                                    MachineParaList.VUCutLenth, out ptCenter2);
                                LocusPos posCenter2 = new LocusPos();
                                posCenter2.Pos.X = ptCenter2.X;
                                posCenter2.Pos.Y = ptCenter2.Y;

                                if (j == 0)
                                {
                                    locus.PosList[i].PosList.RemoveAt(locus.PosList[i].PosList.Count - 1);
                                    if (bHasFirstInsertPoint)
                                        locus.PosList[i].PosList.Insert(locus.PosList[i].PosList.Count, posFirst);
                                }
                                locus.PosList[i].PosList.RemoveAt(j);
                                if (bHasEndInsertPoint)
                                    locus.PosList[i].PosList.Insert(j, posEnd);
                                locus.PosList[i].PosList.Insert(j, posCenter2);
                                locus.PosList[i].PosList.Insert(j, posCenter1);
                                if (bHasFirstInsertPoint)
                                    locus.PosList[i].PosList.Insert(j, posFirst);
                                else
                                {
                                    if (j == 0)
                                        locus.PosList[i].PosList.Insert(j, posFirst);
                                }

                                CaculateHelper.GetBoundRect(curFileData);
                                isChanged = true;
                            }
                        }
                    }
                    break;
                // No bounds are recomputed in this case, because the vertex keeps its own
                // position.
                case I_V_UCutPoint.ItoP://所有传入实例为OneLocus的线第I转折点变为第P转折点
                    for (int i = 0; i < locus.PosList.Count; i++)
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                        {
                            if (locus.PosList[i].PosList[j].Choosed && locus.PosList[i].PosList[j].Pointtype == PointType.ICutpos)
                            {
                                PolePos pos = new PolePos();
                                pos.Pos.X = locus.PosList[i].PosList[j].IVUCutPos.Pos.X;
                                pos.Pos.Y = locus.PosList[i].PosList[j].IVUCutPos.Pos.Y;
                                pos.PosID = GetAvailablePoleID(locus.PolePosList);
                                locus.PolePosList.Add(pos);
                                // The vertex is replaced by a new LocusPos on which only Pos is
                                // set. The new point is therefore not of type ICutpos and keeps
                                // none of the old IVUCutPos data.
                                LocusPos pos1 = new LocusPos
                                {
                                    Pos = locus.PosList[i].PosList[j].Pos
                                };
                                locus.PosList[i].PosList.RemoveAt(j);
                                locus.PosList[i].PosList.Insert(j, pos1);
                                isChanged = true;
                            }
                        }

                    }
                    break;
                // For each chosen pole, the code finds the segment that gives the smallest third
                // out value of PointToLineDis. The pole then becomes an ICutpos vertex at the foot
                // point on that segment.
                case I_V_UCutPoint.PtoI://所有传入实例为OnePolcinus的点转折点变为I转折点
                    x_Acr = 0;
                    y_Acr = 0;
                    NearX = 0;
                    NearY = 0;
                    for (int k = 0; k < locus.PolePosList.Count; k++)
                    {
                        if (locus.PolePosList[k].Choosed)
                        {
                            //所选点找距离平行线最近的点
                            double TempDis = -1;
                            // TempDis starts at -1, which means no segment has been seen yet.
                            // TempAngle_VY takes the third out value of each PointToLineDis call,
                            // and that value is what gets compared.
                            double TempAngle_VY = -1;
                            int locusindex = 0;
                            int posindex = 0;
                            bool IsLenthOut = false;
                            LocusPos NewPos = new LocusPos();
                            for (int ii = 0; ii < locus.PosList.Count; ii++)
                            {
                                // Only the consecutive pairs jj and jj + 1 are tested, so there is
                                // no segment from the last point back to the first.
                                for (int jj = 0; jj < locus.PosList[ii].PosList.Count - 1; jj++)
                                {
                                    double x1;
                                    double y1;
                                    double x2, y2, x3, y3;
                                    x1 = locus.PosList[ii].PosList[jj].Pos.X;
                                    y1 = locus.PosList[ii].PosList[jj].Pos.Y;
                                    x2 = locus.PosList[ii].PosList[jj + 1].Pos.X;
                                    y2 = locus.PosList[ii].PosList[jj + 1].Pos.Y;
                                    x3 = locus.PolePosList[k].Pos.X;
                                    y3 = locus.PolePosList[k].Pos.Y;
                                    
                                    bool bResult = CaculateHelper.PointToLineDis(x3, y3, x1, y1, x2, y2, 
                                        out x_Acr, out y_Acr, out TempAngle_VY);
                                    
                                    // The first segment always fills the slot. After that only a
                                    // strictly smaller value replaces it, so on a tie the earliest
                                    // segment wins.
                                    if ((TempDis<0))
                                    {
                                        IsLenthOut = bResult;
                                        TempDis = TempAngle_VY;
                                        NearX = x_Acr;
                                        NearY = y_Acr;
                                        locusindex = ii;
                                        posindex = jj;
                                    }
                                    else if (TempDis > (TempAngle_VY))
                                    {
                                        IsLenthOut = bResult;
                                        TempDis = TempAngle_VY;
                                        NearX = x_Acr;
                                        NearY = y_Acr;
                                        locusindex = ii;
                                        posindex = jj;
                                    }
                                }
                            }
                            // If the best value is 0, or is still -1 because no sub-list had two
                            // points, the pole is left in place and a message box is shown
                            // instead.
                            if (TempDis > 0 )
                            {
                                NewPos.Pointtype = PointType.ICutpos;
                                NewPos.PosID = GetAvailableLocusPosID(locus.PosList);
                                NewPos.Pos.X = NearX;
                                NewPos.Pos.Y = NearY;
                                NewPos.IVUCutPos.Pos.X = locus.PolePosList[k].Pos.X;
                                NewPos.IVUCutPos.Pos.Y = locus.PolePosList[k].Pos.Y;
                                // CutLen is the straight-line distance from the pole to the foot
                                // point. A pole at (3,4) with its foot at (0,0) gives 5.
                                NewPos.IVUCutPos.CutLen = Math.Sqrt((locus.PolePosList[k].Pos.X - NearX) * (locus.PolePosList[k].Pos.X - NearX)
                                    + (locus.PolePosList[k].Pos.Y - NearY) * (locus.PolePosList[k].Pos.Y - NearY));
                                // The pole is removed, and the k-- further down makes the next
                                // loop pass look at index k again, which now holds the following
                                // pole.
                                locus.PolePosList.RemoveAt(k);
                                // The new point is inserted just after the segment's start point.
                                // If PointToLineDis returned false for that segment, the start
                                // point is removed so the new point takes its place.
                                locus.PosList[locusindex].PosList.Insert(posindex + 1, NewPos);
                                if (!IsLenthOut)
                                    locus.PosList[locusindex].PosList.RemoveAt(posindex);
                                k--;
                                isChanged = true;
                            }
                            else
                            {
                                // A modal box is shown for each chosen pole that could not be
                                // placed.
                                MessageBoxMy messageBoxMy = new MessageBoxMy();
                                messageBoxMy.ShowText = Language.AdjustParameterPoleToIOffset;
                                messageBoxMy.ReCalFormSize(true, false, false);
                                messageBoxMy.ShowDialog();
                            }
                        }
                    }
                    break;
                // A chosen VCutpos_S at j is read together with the points at j + 1 and j + 2,
                // without checking bounds. Such a point must therefore have two more points after
                // it in its sub-list.
                case I_V_UCutPoint.VtoI:
                    for (int i = 0; i < locus.PosList.Count; i++)
                    {
                        int j = 0;
                        // A while loop is used because removing points makes the list shorter
                        // during the scan.
                        while (j < locus.PosList[i].PosList.Count)
                        {
                            if (locus.PosList[i].PosList[j].Choosed && locus.PosList[i].PosList[j].Pointtype == PointType.VCutpos_S)
                            {
                                LocusPos posCenter = locus.PosList[i].PosList[j + 1];
                                posCenter.IVUCutPos.Pos = posCenter.Pos;
                                posCenter.Pos.X = (locus.PosList[i].PosList[j].Pos.X + locus.PosList[i].PosList[j + 2].Pos.X) / 2;
                                posCenter.Pos.Y = (locus.PosList[i].PosList[j].Pos.Y + locus.PosList[i].PosList[j + 2].Pos.Y) / 2;
                                posCenter.IVUCutPos.CutLen = Dis(posCenter.Pos, posCenter.IVUCutPos.Pos);
                                posCenter.Pointtype = PointType.ICutpos;
                                // j + 2 is removed before j, so the first removal does not shift
                                // the index of the second. Afterwards the reused point sits at
                                // index j.
                                locus.PosList[i].PosList.RemoveAt(j + 2);
                                locus.PosList[i].PosList.RemoveAt(j);
                                isChanged = true;
                            }
                            j++;
                        }

                    }
                    break;

            }
        }
        /// <summary>
        /// Plain Euclidean distance. For example, (0,0) and (3,4) give 5.
        /// </summary>
        public static  double Dis(Point pos1, Point pos2)
        {
            return Math.Sqrt((pos2.X - pos1.X) * (pos2.X - pos1.X) + (pos2.Y - pos1.Y) * (pos2.Y - pos1.Y));
        }
        /// <summary>
        /// Records one undo step, with curFileData as the state after the edit and curFileData_Buf
        /// as the state before it. curFileData_Buf therefore has to hold the snapshot taken before
        /// the edit when this is called.
        /// </summary>
        private void TransHisSubmit()
        {
            TransActionDo act = new TransActionDo();
            CopyFileData(curFileData, ref act.AftFileData);
            CopyFileData(curFileData_Buf, ref act.BefFileData);
            transHis.Submit(act);
        }
        /// <summary>
        /// Picks the grid spacing from the user-space length that the picture box width covers. The
        /// first upper bound the width falls below decides the spacing. A width of 3 gives 0.5, a
        /// width of 100 gives 10, and any width of 60000 or more gives 60000.
        /// </summary>
        private double GetGridDis()
        {
            double AssumeScale = ScreenToUser_Len( PicBoxWidth);
            if (AssumeScale < 0.025)
                return 0.001;
            else if (AssumeScale < 0.115)
                return 0.005;
            else if (AssumeScale < 0.25)
                return 0.01;
            else if (AssumeScale < 1.3)
                return 0.05;
            else if (AssumeScale < 2)
                return 0.1;
            else if (AssumeScale < 4.5)
                return 0.5;
            else if (AssumeScale < 22)
                return 1;
            else if (AssumeScale < 35)
                return 5;
            else if (AssumeScale < 160)
                return 10;
            else if (AssumeScale < 210)
                return 50;
            else if (AssumeScale < 1700)
                return 100;
            else if (AssumeScale < 3500)
                return 500;
            else if (AssumeScale < 60000)
                return 1000;
            else
                return 60000;

        }
        /// <summary>
        /// Returns false once the user-space width shown, PicBoxWidth * ScreenToUser, is already
        /// below ZOOMOUTRANGE.
        /// </summary>
        private bool CanZoomIn()
        {
            if (PicBoxWidth * ScreenToUser < ZOOMOUTRANGE)
                return false;
            return true;
        }
        /// <summary>
        /// Returns false once the user-space width shown is already above ZOOMINRANGE.
        /// </summary>
        private bool CanZoomOut()
        {
            if (PicBoxWidth * ScreenToUser > ZOOMINRANGE)
                return false;
            return true;
        }

        /// <summary>
        /// Flips the locus's Choosed flag. A null locus is ignored.
        /// </summary>
        private void Locus_ClickOneLocus(OneLocus locus)
        {
            if (locus == null)
                return;
            if (locus.Choosed) locus.Choosed = false;
            else locus.Choosed = true;
        }
        /// <summary>
        /// Flips every locus whose SerialNum matches. If two loci share a serial number, both are
        /// flipped.
        /// </summary>
        private void Locus_ClickOneLocus(int serialnum)
        {
            if (curFileData == null)
                return;
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (curFileData.LocusList[i].SerialNum == serialnum)
                {
                    if (curFileData.LocusList[i].Choosed) curFileData.LocusList[i].Choosed = false;
                    else curFileData.LocusList[i].Choosed = true;
                }
            }
        }
        /// <summary>
        /// Flips the Choosed flag of a single pole. A null pole is ignored.
        /// </summary>
        private void PolePos_ClickOnePoint(PolePos pos)
        {
            if (pos == null)
                return;
            if (pos.Choosed) pos.Choosed = false;
            else pos.Choosed = true;
        }
        /// <summary>
        /// Flips the Choosed flag of a single locus point. A null point is ignored.
        /// </summary>
        private void LocusPos_ClickOnePoint(LocusPos pos)
        {
            if (pos == null)
                return;
            if (pos.Choosed) pos.Choosed = false;
            else pos.Choosed = true;
        }
        /// <summary>
        /// Clears every point whose ID differs and flips the point whose ID matches. Clicking an
        /// already chosen point therefore leaves no point chosen.
        /// </summary>
        private void LocusPos_ChooseOnlyOne(OneLocus locus, int ID)
        {
            if (locus == null)
                return;
            for (int i = 0; i < locus.PosList.Count; i++)
            {
                for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                {
                    if (locus.PosList[i].PosList[j].PosID != ID) locus.PosList[i].PosList[j].Choosed = false;
                    else
                        LocusPos_ClickOnePoint(locus.PosList[i].PosList[j]);
                }
            }
        }
        /// <summary>
        /// Flips only the poles whose ID matches and leaves the rest alone, so pole selections
        /// build up over several clicks.
        /// </summary>
        private void PolePos_ChooseSome(OneLocus locus, int ID)
        {
            if (locus == null)
                return;
                for (int j = 0; j < locus.PolePosList.Count; j++)
                {
                    if (locus.PolePosList[j].PosID== ID)
                    {
                        PolePos_ClickOnePoint(locus.PolePosList[j]);
                    }
                }

        }
        /// <summary>
        /// Call this after the part's Choosed flag has been flipped. A chosen part appends its
        /// index with no check for duplicates, and an unchosen part removes entries equal to that
        /// index.
        /// </summary>
        private void PartAddInHandSort(OnePosList oneposlist,int index)
        {
            if (oneposlist != null)
            {
                if (oneposlist.Choosed)
                {
                    Part_ManualSortTask_PartSerialNum_List.Add(index);
                }
                else
                {
                    for (int i = 0; i < Part_ManualSortTask_PartSerialNum_List.Count; i++)
                    {
                        if ((int)Part_ManualSortTask_PartSerialNum_List[i] == index)
                        {
                            Part_ManualSortTask_PartSerialNum_List.RemoveAt(i);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ManualTask_SerialNum_List and ManualTask_Index_List are parallel lists. They are
        /// appended together, and an entry is removed from both at the same position, so the two
        /// stay the same length.
        /// </summary>
        private void LocusAddInHandSort(OneLocus locus,int index)
        {
            if (locus != null)
            {
 
                if (locus.Choosed)
                {
                    ManualTask_SerialNum_List.Add(locus.SerialNum);
                    ManualTask_Index_List.Add(index);
                }
                else
                {
                    for (int i = 0; i < ManualTask_Index_List.Count; i++)
                    {
                        if ((int)ManualTask_Index_List[i] == index)
                        {
                            ManualTask_Index_List.RemoveAt(i);
                            ManualTask_SerialNum_List.RemoveAt(i);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The comparisons are strict, so a click exactly on the edge of the bounding box counts as
        /// outside.
        /// </summary>
        private static bool ClickInRect(OneLocus locus, double ClickX, double ClickY)
        {
            if (locus == null)
                return false;
            if (ClickX < locus.B_Rect.MaxX && ClickX > locus.B_Rect.MinX && ClickY < locus.B_Rect.MaxY && ClickY > locus.B_Rect.MinY)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns whether a user-space point hits the locus. The checks go in order: the cached
        /// region, then nearness to an edge for open or degenerate shapes, then a crossing count
        /// for closed shapes.
        /// </summary>
        private bool ClickInPolygon(OneLocus locus, double x, double y)
        {
            if (locus == null) return false;
            // A quick reject using the bounding box widened by 2 user units on every side.
            if (x < locus.B_Rect.MinX - 2 || x > locus.B_Rect.MaxX + 2 || y < locus.B_Rect.MinY - 2 || y > locus.B_Rect.MaxY + 2) return false;
            // The region is rebuilt on every call and stored on the locus. The click is multiplied
            // by regionScale before the test, so the region is in scaled units.
            locus.region = GetRegion(locus);//为其绑定区域
            // If the region test fails, the edge test is used for loci that are open, for loci
            // that are closed but have a single part with fewer than 4 points, and for any locus
            // with Area < 10. When there are no parts, the Count == 0 check stops PosList[0] from
            // being read.
            if (locus.region.IsVisible((float)(x * regionScale), (float)(y * regionScale)))
            {//判断鼠标点击时是否在多边形内部
                return true;
            }
            else if (!(locus.CloseLocus &&
                (locus.PosList.Count >= 2 || locus.PosList.Count ==0 || locus.PosList[0].PosList.Count >= 4) )
                || locus.Area<10)
            {//遍历每一条线段，若点击处在线段的一定区域内，切线段是被选中的,则返回
                double TempDis = 0;
                double TempAngle_VY = 0;
                for (int i = 0; i < locus.PosList.Count; i++)
                {
                    for (int j = 0; j < locus.PosList[i].PosList.Count - 1; j++)
                    {
                        // A segment counts only if the click projects onto it. Its distance is
                        // then converted to screen units and must be under 20.
                        if (CaculateHelper.IsPointProjectionInLine(x, y,
                            locus.PosList[i].PosList[j].Pos.X, locus.PosList[i].PosList[j].Pos.Y,
                            locus.PosList[i].PosList[j + 1].Pos.X, locus.PosList[i].PosList[j + 1].Pos.Y))
                        {
                            if (UserToScreen_Len(CaculateHelper.PointToSegDist(x, y, locus.PosList[i].PosList[j].Pos.X, locus.PosList[i].PosList[j].Pos.Y,
                                locus.PosList[i].PosList[j + 1].Pos.X, locus.PosList[i].PosList[j + 1].Pos.Y, out TempDis,out TempAngle_VY)) < 20)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;

            }
            else//判断鼠标点击是否在封闭图形的包围区内，奇进偶出。所有的线段取线段起点的线段看每条线段是否在封闭图形的包围区内
            {
                // The closed-shape test runs only inside the strict bounding box.
                bool InRect = ClickInRect(locus, x, y);
                if (InRect)
                {
                    // InLold adds up the +1 or -1 crossing results from Isintersect for every
                    // segment of every part.
                    int InLold = 0;
                    //线段与射线相交的情况
                    for (int i = 0; i < locus.PosList.Count; i++)
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count - 1; j++)
                        {
                            //线段与射线相交的回转次数，+1表示逆时针回转，-1表示顺时针回转.
                            int result = Isintersect(locus.PosList[i].PosList[j].Pos,
                                locus.PosList[i].PosList[j + 1].Pos, x, y);
                            if (result != 0)
                                InLold += result;
                        }
                    }
                                //判断在Rect里的条件是InLold%2==1，也就是说奇数包括奇正数和奇负数两种情况
                                //InLold >0,表示Z回转次数大于零，为逆时针
                                //InLold<0,表示Z回转次数小于零，为顺时针
                    if (InLold % 2 == 0)//如果ClickX，ClickY在Rect中，我们从起点向下做射线的情况,并添加进InLold
                    {
                        // If the first total is even, the crossings found by IsintersectDown are
                        // added to the same total. For example, 2 and then 1 gives 3, which counts
                        // as inside.
                        for (int i = 0; i < locus.PosList.Count; i++)
                        {
                            for (int j = 0; j < locus.PosList[i].PosList.Count - 1; j++)
                            {
                                //线段与射线相交的回转次数，+1表示逆时针回转，-1表示顺时针回转.
                                int result = IsintersectDown(locus.PosList[i].PosList[j].Pos,
                                    locus.PosList[i].PosList[j + 1].Pos, x, y);
                                if (result != 0)
                                    InLold += result;
                            }
                        }
                    }
                    //判断RLine在多边形中的情况，RLine的意义是多边形上切开的线，很像Z所以叫Rline，
                    //当点击的区域越过Rline时，不应该为true
                    for (int i = 0; i < locus.RLine.Count; i++)
                    {
                        //线段与射线相交的回转次数，+1表示逆时针回转，-1表示顺时针回转.
                        //由于方向和缠绕数Z的变化正好相反，故要进行相反的操作
                        int result = Isintersect(locus.RLine[i].StartPos,
                            locus.RLine[i].EndPos, x, y);
                        // Crossings of RLine segments are subtracted from the total, so a click
                        // beyond such a line changes the parity.
                        if (result != 0)
                            InLold -= result;
                    }
                    // In C#, a negative odd total such as -3 % 2 gives -1, not 0, so negative odd
                    // totals also count as inside. A total of 0 counts as outside.
                    if (InLold != 0)
                    {
                        if (InLold % 2 == 0)
                            return false;
                        else
                            return true;
                    }
                    else return false;
                }
                else return false;
            }
        }
        /// <summary>
        /// Goes through the chosen loci and sets Choosed to true on every part with a segment
        /// within 20 screen units of the click. It stops after the first locus where any part
        /// matched.
        /// </summary>
        private void ClickWhichLocusPartLine(OneFileData filedata, double ClickX, double ClickY)
        {
            bool bHasFindPart = false;

            for (int i = 0; i < filedata.LocusList.Count; i++)
            {
                if (filedata.LocusList[i].Choosed && filedata.LocusList[i] != null
                    && filedata.LocusList[i].PosList.Count >= 1)
                {
                    double TempDis = 0;
                    double TempAngle_VY = 0;
                    for (int j = 0; j < filedata.LocusList[i].PosList.Count; j++)
                    {
                        for (int k = 0; k < filedata.LocusList[i].PosList[j].PosList.Count - 1; k++)
                        {
                            if (CaculateHelper.IsPointProjectionInLine(ClickX, ClickY,
                            filedata.LocusList[i].PosList[j].PosList[k].Pos.X, filedata.LocusList[i].PosList[j].PosList[k].Pos.Y,
                            filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.X, filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.Y))
                            {
                                if (UserToScreen_Len(CaculateHelper.PointToSegDist(ClickX, ClickY, 
                                    filedata.LocusList[i].PosList[j].PosList[k].Pos.X, filedata.LocusList[i].PosList[j].PosList[k].Pos.Y,
                                    filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.X, filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.Y,
                                    out TempDis, out TempAngle_VY)) < 20)
                                {
                                    filedata.LocusList[i].PosList[j].Choosed = true;//当点击的鼠标满足条件的时候取当前的点的Choosed为true
                                    bHasFindPart = true;
                                    // The break leaves only the segment loop. Later parts of the
                                    // same locus are still tested and can also be marked.
                                    break;
                                }
                            }
                        }
                    }
                    // Any remaining loci are skipped once a hit has been found.
                    if (bHasFindPart)
                        return; //找到就返回
                  }
            }
        }
        /// <summary>
        /// Flips only the first matching part across all chosen loci and returns whether one was
        /// found. PartIndex gets that part's index inside its locus's PosList, and stays unchanged
        /// when nothing matches.
        /// </summary>
        private bool ClickWhichLocusPartLine_OnlyOne(OneFileData filedata, double ClickX, double ClickY, ref int PartIndex)
        {
            bool bHasFindPart = false;
            bool bPartFind = false;
            bPartFind = false;
            for (int i = 0; i < filedata.LocusList.Count; i++)
            {
                if (filedata.LocusList[i].Choosed && filedata.LocusList[i] != null
                    && filedata.LocusList[i].PosList.Count >= 1)
                {
                    double TempDis = 0;
                    double TempAngle_VY = 0;
                    for (int j = 0; j < filedata.LocusList[i].PosList.Count; j++)
                    {
                        for (int k = 0; k < filedata.LocusList[i].PosList[j].PosList.Count - 1; k++)
                        {
                            if (CaculateHelper.IsPointProjectionInLine(ClickX, ClickY,
                            filedata.LocusList[i].PosList[j].PosList[k].Pos.X, filedata.LocusList[i].PosList[j].PosList[k].Pos.Y,
                            filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.X, filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.Y))
                            {
                                if (UserToScreen_Len(CaculateHelper.PointToSegDist(ClickX, ClickY, 
                                    filedata.LocusList[i].PosList[j].PosList[k].Pos.X, filedata.LocusList[i].PosList[j].PosList[k].Pos.Y,
                                    filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.X, filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.Y,
                                    out TempDis, out TempAngle_VY)) < 20)
                                {
                                    // Unlike ClickWhichLocusPartLine, this toggles the part's flag
                                    // instead of forcing it to true.
                                    PartIndex = j;
                                    filedata.LocusList[i].PosList[j].Choosed = !filedata.LocusList[i].PosList[j].Choosed;//当点击的鼠标满足条件的时候取当前的点的Choosed为!Choosed
                                    bPartFind = true;
                                    bHasFindPart = true;
                                    break;
                                }
                            }
                        }
                        // These two breaks stop the part loop and then the locus loop, so at most
                        // one part changes.
                        if (bPartFind)
                            break;
                    }
                    if (bPartFind)
                    { break; }
                  }
            }
            return bHasFindPart;
        }
        /// <summary>
        /// Does the same as the overload above but does not report the part index.
        /// </summary>
        private bool ClickWhichLocusPartLine_OnlyOne(OneFileData filedata, double ClickX, double ClickY)
        {
            bool bHasFindPart = false;
            bool bPartFind = false;
            bPartFind = false;
            for (int i = 0; i < filedata.LocusList.Count; i++)
            {
                if (filedata.LocusList[i].Choosed && filedata.LocusList[i] != null
                    && filedata.LocusList[i].PosList.Count >= 1)
                {
                    double TempDis = 0;
                    double TempAngle_VY = 0;
                    for (int j = 0; j < filedata.LocusList[i].PosList.Count; j++)
                    {
                        for (int k = 0; k < filedata.LocusList[i].PosList[j].PosList.Count - 1; k++)
                        {
                            if (CaculateHelper.IsPointProjectionInLine(ClickX, ClickY,
                            filedata.LocusList[i].PosList[j].PosList[k].Pos.X, filedata.LocusList[i].PosList[j].PosList[k].Pos.Y,
                            filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.X, filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.Y))
                            {
                                if (UserToScreen_Len(CaculateHelper.PointToSegDist(ClickX, ClickY, 
                                    filedata.LocusList[i].PosList[j].PosList[k].Pos.X, filedata.LocusList[i].PosList[j].PosList[k].Pos.Y,
                                    filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.X, filedata.LocusList[i].PosList[j].PosList[k + 1].Pos.Y,
                                    out TempDis, out TempAngle_VY)) < 20)
                                {
                                    filedata.LocusList[i].PosList[j].Choosed = !filedata.LocusList[i].PosList[j].Choosed;//当点击的鼠标满足条件的时候取当前的点的Choosed为!Choosed
                                    bPartFind = true;
                                    bHasFindPart = true;
                                    break;
                                }
                            }
                        }
                        if (bPartFind)
                            break;
                    }
                    if (bPartFind)
                    { break; }
                  }
            }
            return bHasFindPart;
        }
    }
}
