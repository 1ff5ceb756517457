/*
 * Handles selection, panning, zooming and click dispatch for the editor control, and tests whether
 * two loci overlap. Selection works through Choosed flags on three levels of curFileData: each
 * locus in LocusList, the points in the sub-paths of its PosList, and its PolePosList points.
 * CurChooseType decides which level an operation touches. Selecting or inverting points acts only
 * inside loci that are already chosen, but CancelChoose clears points in every locus. Data is
 * changed under FileDataLock, and the code keeps m_ChoosedPieceNum and m_ChoosedPointNum, the view
 * translation m_transX/m_transY and m_zoomInScale.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {

        //-----选择------//
        public void AllChoose()
        {
            // Sets Choosed flags under FileDataLock on the level picked by CurChooseType, and does
            // nothing if no file is loaded. The index lists m_ChoosedPieceNum and
            // m_ChoosedPointNum are not updated here; only the flags change.
            if (curFileData == null)
                return;

            lock (FileDataLock)
            {
                switch (CurChooseType)
                {
                    // Whole and Piece share one branch, so in both modes every locus in LocusList
                    // is flagged as chosen.
                    case ChooseType.Whole:
                    case ChooseType.Piece:
                        //点激光选择
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            curFileData.LocusList[l].Choosed = true;
                        }
                        break;
                    // Points are chosen only inside loci that are already chosen. For example, if
                    // there are three loci and only locus 1 is chosen, only locus 1's points are
                    // flagged, and a piece has to be selected before its points can be.
                    case ChooseType.Point:
                        //送料点选择
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            if (!curFileData.LocusList[l].Choosed)
                                continue;
                            for (int i = 0; i < curFileData.LocusList[l].PosList.Count; i++)
                            {
                                for (int j = 0; j < curFileData.LocusList[l].PosList[i].PosList.Count; j++)
                                {
                                    curFileData.LocusList[l].PosList[i].PosList[j].Choosed = true;
                                }
                            }
                        }
                        break;
                    // PartLine has no select-all behaviour, so nothing changes in this mode.
                    case ChooseType.PartLine:
                        break;
                    case ChooseType.I_Knife:
                        //刀线点选择
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            if (curFileData.LocusList[l].Choosed)
                            {
                                for (int i = 0; i < curFileData.LocusList[l].PosList.Count; i++)
                                {
                                    for (int j = 0; j < curFileData.LocusList[l].PosList[i].PosList.Count; j++)
                                    {
                                        // Points whose type is PointType.Locuspos are skipped, so
                                        // only the other point types inside chosen loci become
                                        // chosen.
                                        if (curFileData.LocusList[l].PosList[i].PosList[j].Pointtype != PointType.Locuspos)
                                            curFileData.LocusList[l].PosList[i].PosList[j].Choosed = true;
                                    }
                                }
                            }
                        }
                        break;
                    // Only the PolePosList points of chosen loci are flagged; PosList points are
                    // left as they were.
                    case ChooseType.Pole_Knife:
                        //极刀点选择
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            if (!curFileData.LocusList[l].Choosed)
                                continue;
                            for (int j = 0; j < curFileData.LocusList[l].PolePosList.Count; j++)
                            {
                                curFileData.LocusList[l].PolePosList[j].Choosed = true;
                            }
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Clears point flags only in loci whose own flag is set, and only in sub-paths whose
        /// Choosed flag is also set, so points in an unchosen sub-path keep their flags. The
        /// single-point index list is then emptied, whatever the sub-path flags were.
        /// </summary>
        private void CancelChoose_AllPoint()
        {
            if (curFileData == null)
                return;
            lock (FileDataLock)
            {
                for (int l = 0; l < curFileData.LocusList.Count; l++)
                {
                    if (!curFileData.LocusList[l].Choosed)
                        continue;
                    for (int i = 0; i < curFileData.LocusList[l].PosList.Count; i++)
                    {
                        if (!curFileData.LocusList[l].PosList[i].Choosed)
                            continue;
                        for (int j = 0; j < curFileData.LocusList[l].PosList[i].PosList.Count; j++)
                        {
                            curFileData.LocusList[l].PosList[i].PosList[j].Choosed = false;
                        }
                    }
                }

                m_ChoosedPointNum.Clear();
            }
        }

        /// <summary>
        /// Resets every level no matter what CurChooseType is: the locus flags, the sub-path flags,
        /// the point flags and the pole-point flags, followed by both index lists.
        /// </summary>
        private void CancelChoose_All()
        {
            if (curFileData == null)
                return;
            lock (FileDataLock)
            {
                for (int l = 0; l < curFileData.LocusList.Count; l++)
                {
                    curFileData.LocusList[l].Choosed = false;
                    for (int i = 0; i < curFileData.LocusList[l].PosList.Count; i++)
                    {
                        curFileData.LocusList[l].PosList[i].Choosed = false;
                        for (int j = 0; j < curFileData.LocusList[l].PosList[i].PosList.Count; j++)
                        {
                            curFileData.LocusList[l].PosList[i].PosList[j].Choosed = false;
                        }
                    }
                    for (int j = 0; j < curFileData.LocusList[l].PolePosList.Count; j++)
                    {
                        curFileData.LocusList[l].PolePosList[j].Choosed = false;
                    }

                }
                m_ChoosedPointNum.Clear();              //送料点单选
                m_ChoosedPieceNum.Clear();              //点激光单选
                m_ChoosedPointNum.Clear();
            }
        }

        /// <summary>
        /// Clears the selection for the current CurChooseType under FileDataLock. Unlike AllChoose
        /// and InvertChoose, the point branches here walk every locus, not just the chosen ones.
        /// </summary>
        public void CancelChoose()
        {
            if (curFileData == null)
                return;
            lock (FileDataLock)
            {
                switch (CurChooseType)
                {
                    // Clears only the locus-level flags, so point and pole-point flags under those
                    // loci stay set; both index lists are emptied.
                    case ChooseType.Whole:
                    case ChooseType.Piece:
                        //点激光取消电
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            curFileData.LocusList[l].Choosed = false;
                        }
                        m_ChoosedPointNum.Clear();              //送料点单选
                        m_ChoosedPieceNum.Clear();              //点激光单选
                        break;
                    // Clears every PosList point in every locus and empties m_ChoosedPointNum;
                    // locus flags stay as they are.
                    case ChooseType.Point:
                        //送料点
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            for (int i = 0; i < curFileData.LocusList[l].PosList.Count; i++)
                            {
                                for (int j = 0; j < curFileData.LocusList[l].PosList[i].PosList.Count; j++)
                                {
                                    curFileData.LocusList[l].PosList[i].PosList[j].Choosed = false;
                                }
                            }
                        }
                        m_ChoosedPointNum.Clear();              //送料点单选
                        break;
                    case ChooseType.PartLine:
                        break;
                    // Clears pole-point flags in all loci; PosList points and the index lists are
                    // not touched.
                    case ChooseType.Pole_Knife:
                        //极刀点
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            for (int j = 0; j < curFileData.LocusList[l].PolePosList.Count; j++)
                            {
                                curFileData.LocusList[l].PolePosList[j].Choosed = false;
                            }
                        }
                        break;
                    // Clears every PosList point of every type, including Locuspos points that
                    // AllChoose skips in this mode; m_ChoosedPointNum is left as it is.
                    case ChooseType.I_Knife:
                        //刀线点
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            for (int i = 0; i < curFileData.LocusList[l].PosList.Count; i++)
                            {
                                for (int j = 0; j < curFileData.LocusList[l].PosList[i].PosList.Count; j++)
                                {
                                    curFileData.LocusList[l].PosList[i].PosList[j].Choosed = false;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Toggles the Choosed flags on the current level under FileDataLock. The index lists are
        /// not rebuilt, so after a flip m_ChoosedPieceNum still holds the indices it held before.
        /// </summary>
        public void InvertChoose()
        {
            if (curFileData == null)
                return;
            lock (FileDataLock)
            {
                switch (CurChooseType)
                {
                    case ChooseType.Whole:
                    // In Whole and Piece mode each locus flag is toggled; for example, with loci A
                    // chosen and B not, the result is A not chosen and B chosen.
                    case ChooseType.Piece:
                        //点激光
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            if (curFileData.LocusList[l].Choosed)
                                curFileData.LocusList[l].Choosed = false;
                            else
                                curFileData.LocusList[l].Choosed = true;
                        }
                        break;
                    // Only points of chosen loci are toggled; points in unchosen loci keep their
                    // flags.
                    case ChooseType.Point:
                        //送料点
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            if (!curFileData.LocusList[l].Choosed)
                                continue;
                            for (int i = 0; i < curFileData.LocusList[l].PosList.Count; i++)
                            {
                                for (int j = 0; j < curFileData.LocusList[l].PosList[i].PosList.Count; j++)
                                {
                                    if (curFileData.LocusList[l].PosList[i].PosList[j].Choosed)
                                        curFileData.LocusList[l].PosList[i].PosList[j].Choosed = false;
                                    else
                                        curFileData.LocusList[l].PosList[i].PosList[j].Choosed = true;
                                }
                            }
                        }
                        break;
                    case ChooseType.PartLine:
                        break;
                    // Toggles the pole points of chosen loci only.
                    case ChooseType.Pole_Knife:
                        //极刀点
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            if (!curFileData.LocusList[l].Choosed)
                                continue;
                            for (int j = 0; j < curFileData.LocusList[l].PolePosList.Count; j++)
                            {
                                if (curFileData.LocusList[l].PolePosList[j].Choosed)
                                    curFileData.LocusList[l].PolePosList[j].Choosed = false;
                                else
                                    curFileData.LocusList[l].PolePosList[j].Choosed = true;
                            }
                        }
                        break;
                    // Unlike the I_Knife branch of AllChoose, this has no Pointtype filter, so
                    // Locuspos points in chosen loci are toggled too.
                    case ChooseType.I_Knife:
                        //刀线点
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            if (!curFileData.LocusList[l].Choosed)
                                continue;
                            for (int i = 0; i < curFileData.LocusList[l].PosList.Count; i++)
                            {
                                for (int j = 0; j < curFileData.LocusList[l].PosList[i].PosList.Count; j++)
                                {
                                    if (curFileData.LocusList[l].PosList[i].PosList[j].Choosed)
                                        curFileData.LocusList[l].PosList[i].PosList[j].Choosed = false;
                                    else
                                        curFileData.LocusList[l].PosList[i].PosList[j].Choosed = true;
                                }
                            }
                        }
                        break;
                }
            }
        }

        //-----缩放移动-----//
        public void MouseZoomIn(int x, int y)
        {
            // Zooms in around the cursor. The call is ignored when CanZoomIn refuses, so
            // m_zoomInScale and the translation stay unchanged at that limit.
            if (!CanZoomIn())
                return;

            // The cursor's user coordinates are read before the scale changes, so the translation
            // below is based on the point that was under the cursor at the old scale.
            double xPos = ScreenToUser_XPos(x);
            double yPos = ScreenToUser_YPos(y);

            // Zoom in divides the scale by ZOOMSCALE and zoom out multiplies by it, so one step in
            // followed by one step out brings m_zoomInScale back (apart from floating-point
            // rounding).
            m_zoomInScale /= ZOOMSCALE;

            // The translation is solved with the updated UserToScreen so that the same user point
            // stays under the cursor. For example, if UserToScreen is now 2, the cursor x is 100
            // and xPos was 30, then m_transX = 100 / 2 - 30 = 20.
            m_transX = x / UserToScreen - xPos;
            // Screen Y is turned into a distance from the bottom of the picture box (PicBoxHeight
            // - y) before scaling, which matches the sign flip used in MouseTrans.
            m_transY = (PicBoxHeight - y) / UserToScreen - yPos;
        }
        public void MouseZoomOut(int x, int y)
        {
            // Mirrors MouseZoomIn with the scale multiplied instead of divided; it is guarded by
            // CanZoomOut and keeps the point under the cursor fixed in the same way.
            if (!CanZoomOut())
                return;

            double xPos = ScreenToUser_XPos(x);
            double yPos = ScreenToUser_YPos(y);

            m_zoomInScale *= ZOOMSCALE;

            m_transX = x / UserToScreen - xPos;
            m_transY = (PicBoxHeight - y) / UserToScreen - yPos;
        }

        /// <summary>
        /// Pans the view by a screen-pixel offset, converted to user units with ScreenToUser.
        /// Unlike the zoom methods, it changes the translation under FileDataLock.
        /// </summary>
        public void MouseTrans(int x, int y)
        {
            lock (FileDataLock)
            {
                // For example, a drag of 10 px to the right with ScreenToUser = 0.5 adds 5 user
                // units to m_transX.
                m_transX += x * ScreenToUser;
                // The Y offset is subtracted because screen Y grows downward while user Y is
                // measured the other way, as the PicBoxHeight - y conversion in the zoom methods
                // shows.
                m_transY -= y * ScreenToUser;
            }
        }

        //-----选择-----//
        public void ChooseClick(int startX_screen, int startY_screen, int clickX_screen, int clickY_screen)
        {
            // Handles a mouse release for general selection: it decides between a click and a
            // rectangle drag, updates selection for CurChooseType, and then runs the manual-sort
            // step when that mode is active. Everything runs under FileDataLock.
            if (curFileData == null)
                return;
            lock (FileDataLock)
            {
                // Both the press point and the release point are converted into user coordinates
                // before any hit test or rectangle test.
                double startX = ScreenToUser_XPos(startX_screen);
                double startY = ScreenToUser_YPos(startY_screen);
                double clickX = ScreenToUser_XPos(clickX_screen);
                double clickY = ScreenToUser_YPos(clickY_screen);
                // A release at a negative screen coordinate, outside the picture box, leaves the
                // selection unchanged.
                if (clickX_screen < 0 || clickY_screen < 0)
                    return;
                // ChooseType.Whole has no case in this switch, so in Whole mode a click changes no
                // selection here.
                switch (CurChooseType)
                {
                    case ChooseType.Piece:
                        // A gesture counts as a click when either the horizontal or the vertical
                        // movement is under 5 px. For example, a 100 px sideways drag with 2 px of
                        // vertical movement is still a click at the release point, and only drags
                        // of 5 px or more on both axes become rectangle selections.
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            for (int l = 0; l < curFileData.LocusList.Count; l++)
                            {
                                // Loci are tested in LocusList order, and the break below stops at
                                // the first one whose polygon contains the point, so with
                                // overlapping pieces the one earlier in the list wins.
                                bool ret = ClickInPolygon(curFileData.LocusList[l], clickX, clickY);
                                if (ret)
                                {
                                    // Locus_ClickOneLocus runs first, and its resulting Choosed
                                    // flag decides whether the index is added or removed.
                                    Locus_ClickOneLocus(curFileData.LocusList[l]);
                                    if (curFileData.LocusList[l].Choosed)           //选择时加
                                    {
                                        // Both branches append the same entry, so a newly chosen
                                        // locus index always ends up at the end of
                                        // m_ChoosedPieceNum.
                                        if (m_ChoosedPieceNum.Count == 0)
                                            m_ChoosedPieceNum.Add(new ChoosedPieceNum(l));
                                        else
                                        {
                                            m_ChoosedPieceNum.Add(new ChoosedPieceNum(l));
                                        }
                                    }
                                    else                                            //取消时选择
                                    {
                                        // On deselection, only the first entry holding this locus
                                        // index is removed.
                                        for (int i = 0; i < m_ChoosedPieceNum.Count; i++)
                                        {
                                            if (l == m_ChoosedPieceNum[i].LocusIndex)
                                            {
                                                m_ChoosedPieceNum.RemoveAt(i);
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The rectangle is passed in user coordinates, press corner first and
                            // release corner second.
                            RectChoose(startX, startY, clickX, clickY);
                        }
                        break;
                    case ChooseType.Point:
                        // Point, I_Knife and Pole_Knife follow the same click-or-drag rule as
                        // Piece, but hand single clicks to their own hit-test helpers.
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            ClickWhichLocusPos(curFileData, clickX, clickY);
                        }
                        else
                        {
                            RectChoose(startX, startY, clickX, clickY);
                        }
                        break;
                    case ChooseType.PartLine:
                        break;
                    case ChooseType.I_Knife:
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            ClickWhichKnifePos(curFileData, clickX, clickY);
                        }
                        else
                        {
                            RectChoose(startX, startY, clickX, clickY);
                        }
                        break;
                    case ChooseType.Pole_Knife:
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            ClickWhichPolePos(curFileData, clickX, clickY);
                        }
                        else
                        {
                            RectChoose(startX, startY, clickX, clickY);
                        }
                        break;
                }

                // This runs after the selection switch and uses the curOperMode field, so any
                // manual-sort handling comes on top of whatever selection change the click already
                // made.
                switch (curOperMode)
                {
                    case CurrentOperMode.Mode_ManualSort:       //------手动排序------手动选择排序模式
                        if (curFileData == null)
                            return;
                        for (int l = 0; l < curFileData.LocusList.Count; l++)
                        {
                            // The same first-hit rule applies: the first locus containing the
                            // release point is clicked and passed to LocusAddInHandSort together
                            // with its LocusList index, and then the loop stops.
                            bool ret = ClickInPolygon(curFileData.LocusList[l], clickX, clickY);
                            if (ret)
                            {
                                Locus_ClickOneLocus(curFileData.LocusList[l]);
                                LocusAddInHandSort(curFileData.LocusList[l], l);
                                break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Hit-tests a single point at the release position with ClickWhichLocusPos, whatever
        /// CurChooseType is. There is no rectangle branch, so the press coordinates do not affect
        /// the result.
        /// </summary>
        public void ChooseClick_Point(int startX_screen, int startY_screen, int clickX_screen, int clickY_screen)
        {
            if (curFileData == null)
                return;
            lock (FileDataLock)
            {
                double startX = ScreenToUser_XPos(startX_screen);
                double startY = ScreenToUser_YPos(startY_screen);
                double clickX = ScreenToUser_XPos(clickX_screen);
                double clickY = ScreenToUser_YPos(clickY_screen);
                if (clickX_screen < 0 || clickY_screen < 0)
                    return;
                ClickWhichLocusPos(curFileData, clickX, clickY);
            }
        }

        /// <summary>
        /// Takes user coordinates directly, with no screen conversion and no negative check. It
        /// toggles the first locus containing the point and returns true only when that locus ends
        /// up chosen, in which case it becomes the only chosen piece.
        /// </summary>
        public bool ChooseClick_PieceOnlyOne(double x,double y)
        {
            if (curFileData == null)
                return false;
            lock (FileDataLock)
            {
                {
                    for (int l = 0; l < curFileData.LocusList.Count; l++)
                    {
                        bool ret = ClickInPolygon(curFileData.LocusList[l], x,y);
                        if (ret)
                        {
                            Locus_ClickOneLocus(curFileData.LocusList[l]);
                            // When the click chose the locus, the index list is reset to just l
                            // and every other locus flag is cleared, leaving exactly one chosen
                            // piece.
                            if (curFileData.LocusList[l].Choosed)           //选择时加
                            {
                                m_ChoosedPieceNum.Clear();
                                m_ChoosedPieceNum.Add(new ChoosedPieceNum(l));

                                for(int i = 0; i < curFileData.LocusList.Count; i++)
                                {
                                    if (i == l)
                                        continue;
                                    else
                                        curFileData.LocusList[i].Choosed = false;
                                }
                                
                                return true;
                            }
                            else                                            //取消时选择
                            {
                                // When the click deselected the locus, its entry is removed and
                                // false is returned. If no entry held l, the break below still
                                // leads to false.
                                for (int i = 0; i < m_ChoosedPieceNum.Count; i++)
                                {
                                    if (l == m_ChoosedPieceNum[i].LocusIndex)
                                    {
                                        m_ChoosedPieceNum.RemoveAt(i);
                                        return false;
                                    }
                                }
                            }
                            break;
                        }
                    }
                    // Reached when no locus contains the point, or when a deselected locus had no
                    // index entry.
                    return false;
                }
            }
        }


        /// <summary>
        /// Works like ChooseClick, but rectangle selection happens only when IsRectChoose is set,
        /// PartLine clicks are supported, and there is no manual-sort step. With IsRectChoose off,
        /// a drag of 5 px or more on both axes changes nothing.
        /// </summary>
        public void ChooseClick_Piece(int startX_screen, int startY_screen, int clickX_screen, int clickY_screen)
        {
            bool smbChanged = false;
            if (curFileData == null)
                return;
            lock (FileDataLock)
            {
                double startX = ScreenToUser_XPos(startX_screen);
                double startY = ScreenToUser_YPos(startY_screen);
                double clickX = ScreenToUser_XPos(clickX_screen);
                double clickY = ScreenToUser_YPos(clickY_screen);
                if (clickX_screen < 0 || clickY_screen < 0)
                    return;
                switch (CurChooseType)
                {
                    case ChooseType.Piece:
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            for (int l = 0; l < curFileData.LocusList.Count; l++)
                            {
                                bool ret = ClickInPolygon(curFileData.LocusList[l], clickX, clickY);
                                if (ret)
                                {
                                    Locus_ClickOneLocus(curFileData.LocusList[l]);
                                    if (curFileData.LocusList[l].Choosed)           //选择时加
                                    {
                                        if (m_ChoosedPieceNum.Count == 0)
                                            m_ChoosedPieceNum.Add(new ChoosedPieceNum(l));
                                        else
                                        {
                                            m_ChoosedPieceNum.Add(new ChoosedPieceNum(l));
                                        }
                                        smbChanged = true;
                                    }
                                    else                                            //取消时选择
                                    {
                                        for (int i = 0; i < m_ChoosedPieceNum.Count; i++)
                                        {
                                            if (l == m_ChoosedPieceNum[i].LocusIndex)
                                            {
                                                m_ChoosedPieceNum.RemoveAt(i);
                                                smbChanged = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (IsRectChoose)
                            {
                                RectChoose(startX, startY, clickX, clickY);
                            }
                        }
                        break;
                    case ChooseType.PartLine:
                        // In PartLine mode only clicks are handled, through
                        // ClickWhichLocusPartLine_OnlyOne; drags are ignored, whatever
                        // IsRectChoose is.
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            ClickWhichLocusPartLine_OnlyOne(curFileData, clickX, clickY);
                        }
                        break;
                    case ChooseType.Point:
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            ClickWhichLocusPos(curFileData, clickX, clickY);
                        }
                        else
                        {
                            if (IsRectChoose)
                            {
                                RectChoose(startX, startY, clickX, clickY);
                            }
                        }
                        break;
                    case ChooseType.I_Knife:
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            ClickWhichKnifePos(curFileData, clickX, clickY);
                        }
                        else
                        {
                            if (IsRectChoose)
                            {
                                RectChoose(startX, startY, clickX, clickY);
                            }
                        }
                        break;
                    case ChooseType.Pole_Knife:
                        if (Math.Abs(startX_screen - clickX_screen) < 5 || Math.Abs(startY_screen - clickY_screen) < 5)
                        {
                            ClickWhichPolePos(curFileData, clickX, clickY);
                        }
                        else
                        {
                            if (IsRectChoose)
                            {
                                RectChoose(startX, startY, clickX, clickY);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Hit-tests pieces at the release point only, with no 5 px click rule and no rectangle. It
        /// returns whether a locus was newly chosen or an already chosen one was re-clicked in
        /// single mode. A pure deselection in add mode returns false.
        /// </summary>
        public bool ChooseClick_TransPiece(int startX_screen, int startY_screen, int clickX_screen, int clickY_screen,bool isAdd)
        {
            bool smbChanged = false;
            if (curFileData == null)
                return false;
            lock (FileDataLock)
            {
                double startX = ScreenToUser_XPos(startX_screen);
                double startY = ScreenToUser_YPos(startY_screen);
                double clickX = ScreenToUser_XPos(clickX_screen);
                double clickY = ScreenToUser_YPos(clickY_screen);
                if (clickX_screen < 0 || clickY_screen < 0)
                    return false;
                // There is no break, so every locus containing the point is handled. For example,
                // with two nested loci in single mode, the outer one is chosen first and then
                // cleared when the inner one is chosen, leaving only the inner one in
                // m_ChoosedPieceNum.
                for (int l = 0; l < curFileData.LocusList.Count; l++)
                {
                    bool ret = ClickInPolygon(curFileData.LocusList[l], clickX, clickY);
                    if (ret)
                    {
                        // With isAdd, the flag is flipped directly here without
                        // Locus_ClickOneLocus, and m_ChoosedPieceNum is kept in step: the index is
                        // appended on select and its first matching entry is removed on deselect.
                        if (isAdd)
                        {
                            if (!curFileData.LocusList[l].Choosed)          //选择时加
                            {
                                curFileData.LocusList[l].Choosed = true;
                                m_ChoosedPieceNum.Add(new ChoosedPieceNum(l));
                                smbChanged = true;
                            }
                            else                                            //取消时选择 
                            {
                                curFileData.LocusList[l].Choosed = false;
                                for (int i = 0; i < m_ChoosedPieceNum.Count; i++)
                                {
                                    if (l == m_ChoosedPieceNum[i].LocusIndex)
                                    {
                                        m_ChoosedPieceNum.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without isAdd, an unchosen hit becomes the only chosen locus: the
                            // index list is cleared and refilled with l, and every other locus
                            // flag is turned off.
                            if (!curFileData.LocusList[l].Choosed)          //只选择一个
                            {
                                curFileData.LocusList[l].Choosed = true;
                                m_ChoosedPieceNum.Clear();
                                m_ChoosedPieceNum.Add(new ChoosedPieceNum(l));
                                for (int i = 0; i < curFileData.LocusList.Count; i++) //取消其余选择
                                {
                                    if (l == i)
                                        continue;
                                    else
                                        curFileData.LocusList[i].Choosed = false;
                                }
                                smbChanged = true;
                            }
                            else                                            //重复点不取消
                            {
                                // Clicking a piece that is already chosen in single mode keeps it
                                // chosen and still reports true, so the caller treats it as a
                                // valid pick.
                                smbChanged = true;
                            }
                        }
                    }
                }
                return smbChanged;
            }
        }        

      
        /// <summary>
        /// Sends a click to the task for the current CurOperMode under FileDataLock. It does not
        /// check for a loaded file; each task gets the click itself. Modes with no case here ignore
        /// the click.
        /// </summary>
        public void Task_MouseClick(int clickX_screen, int clickY_screen)
        {
            lock (FileDataLock)
            {
                switch (CurOperMode)
                {
                    case CurrentOperMode.Mode_TransPiece:
                        // TransPiece mode forces the choose type to Piece before the task runs, so
                        // selection made later by that task works at the piece level.
                        CurChooseType = ChooseType.Piece;
                        TransTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));        //切换料架()-
                        break;
                    case CurrentOperMode.Fold:
                        // Fold and Rotate save the current mouse position as the last position
                        // before their tasks run, so the tasks can use it as a reference point.
                        FoldLastPosX = MouseNowPosX;
                        FoldLastPosY = MouseNowPosY;
                        FoldTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));//折弯线转折(+)
                        break;
                    case CurrentOperMode.Rotate:
                        RotateLastPosX = MouseNowPosX;
                        RotateLastPosY = MouseNowPosY;
                        RotateTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));      //旋转(+)
                        break;
                    case CurrentOperMode.Mode_MeasureDis:
                        MeasureDisTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));       //工件间距测量(-)
                        break;
                    case CurrentOperMode.Mode_ManualSort:
                        ManualSort_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Part_PartSort:
                        Part_ManualSort_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Mode_LineChange:
                        LineChangeTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.PathPlanning:
                        PathPlanningTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.AddNewPunch:
                        AddNewPunchTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.DelPunch:
                        DelPunchTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.DelI:
                        DelITask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.ZhongFen:
                        PartMode_ZhongFenTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.DelPart:
                        // DelPart is the only task here that gets both user and raw screen
                        // coordinates.
                        Del_PartTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen), clickX_screen, clickY_screen);
                        break;
                    case CurrentOperMode.Part_ChaiFen:
                        PartMode_ChaiFenTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Part_TarChaiFen:
                        PartMode_TarChaiFenTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Part_HeBing:
                        PartMode_HeBingTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Part_ChangeLine:
                        PartMode_ChangeLineTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Part_FanXiang:
                        PartMode_FanXiang_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Mode_ChangeStartPos:
                        ChangeStartPos_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Reverse://反向
                        Reverse_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.InnerToOuter:
                        InnerToOuterTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.OuterToInner:
                        OuterToInnerTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.DeleteRepeatArea:
                        DeleteRepeatAreaTask_Run(ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                        break;
                    case CurrentOperMode.Mode_NonLocus:
                        // NonLocus and MoNiLocus get raw screen coordinates, not user coordinates,
                        // so any conversion is left to them.
                        NonLocus(clickX_screen, clickY_screen);
                        break;
                    case CurrentOperMode.Mode_MoNi:
                        MoNiLocus(clickX_screen, clickY_screen);
                        break;
                }
            }
        }

        //-----重叠判断-----//
        public bool IsOverlap(OneLocus MoveLocus, OneLocus locus)
        {
            // A quick bounding-box rejection: if the two B_Rect boxes do not touch on either axis,
            // the loci cannot overlap and no ray counting is done.
            if (MoveLocus.B_Rect.MinX > locus.B_Rect.MaxX || MoveLocus.B_Rect.MinY > locus.B_Rect.MaxY
                || MoveLocus.B_Rect.MaxX < locus.B_Rect.MinX || MoveLocus.B_Rect.MaxY < locus.B_Rect.MinY)
                return false;

            // Only MoveLocus's vertices are tested against locus; locus's vertices are not tested
            // against MoveLocus, so the order of the arguments matters.
            for (int i = 0; i < MoveLocus.PosList.Count; i++)
            {
                // The loop stops one short of each sub-path's end, so the last stored point of
                // every MoveLocus sub-path is never tested.
                for (int j = 0; j < MoveLocus.PosList[i].PosList.Count - 1; j++)
                {
                    double x = MoveLocus.PosList[i].PosList[j].Pos.X;
                    double y = MoveLocus.PosList[i].PosList[j].Pos.Y;
                    // A vertex outside ClickInRect's test for locus is skipped before the more
                    // costly crossing count is done.
                    if (!ClickInRect(locus, x, y))
                        continue;

                    // An even crossing count, zero included, means the vertex is outside locus's
                    // contours, once crossings on RLine segments have been removed.
                    int crossNum = IntersectCountExceptRLine(locus, x, y);
                    if (crossNum % 2 == 0)
                        continue;

                    // With MachineParaList.OverLapValue equal to 0, any vertex inside counts as an
                    // overlap straight away, with no margin test.
                    double offset = MachineParaList.OverLapValue;
                    if (offset == 0)
                        return true;

                    //上下左右偏移后仍在内部才算重叠
                    if (crossNum != IntersectCountExceptRLine(locus, x, y - offset))
                        continue;
                    if (crossNum != IntersectCountExceptRLine(locus, x, y + offset))
                        continue;
                    if (crossNum != IntersectCountExceptRLine(locus, x + offset, y))
                        continue;
                    if (crossNum != IntersectCountExceptRLine(locus, x - offset, y))
                        continue;
                    // Reached only when all four probes, shifted by offset up, down, right and
                    // left, give exactly the same crossing count as the vertex itself. For
                    // example, with offset 0.5, a vertex 0.2 inside an edge changes its count when
                    // shifted outward and is skipped, so a touch within the margin is not an
                    // overlap.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts ray crossings of (x, y) against every sub-path of locus by adding Isintersect
        /// over each consecutive segment. Sub-paths with fewer than two points add nothing, because
        /// the inner loop does not run.
        /// </summary>
        private int IntersectCount(OneLocus locus, double x, double y)
        {
            int count = 0;
            for (int j = 0; j < locus.PosList.Count; j++)
            {
                int last = locus.PosList[j].PosList.Count - 1;
                for (int k = 0; k < last; k++)
                {
                    count += Isintersect(locus.PosList[j].PosList[k].Pos, locus.PosList[j].PosList[k + 1].Pos, x, y);
                    // On the last segment, an open sub-path gets a closing edge from its last
                    // point back to its first. For example, a triangle stored as A, B, C gets AB,
                    // BC and CA, while A, B, C, A gets no extra edge.
                    if (k == last - 1)
                    {
                        //未闭合时补上首尾连线
                        if (locus.PosList[j].PosList[last].Pos.X != locus.PosList[j].PosList[0].Pos.X
                            || !(locus.PosList[j].PosList[last].Pos.Y == locus.PosList[j].PosList[0].Pos.Y))
                        {
                            count += Isintersect(locus.PosList[j].PosList[k + 1].Pos, locus.PosList[j].PosList[0].Pos, x, y);
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Removes the crossings that Isintersect reports on the RLine segments, so those segments
        /// do not affect the parity IsOverlap uses to decide inside or outside.
        /// </summary>
        private int IntersectCountExceptRLine(OneLocus locus, double x, double y)
        {
            int count = IntersectCount(locus, x, y);
            for (int r = 0; r < locus.RLine.Count; r++)
            {
                count -= Isintersect(locus.RLine[r].StartPos, locus.RLine[r].EndPos, x, y);
            }
            return count;
        }

        /// <summary>
        /// The selection level used by CurChooseType. It is nested in MainCtrl, and each member has
        /// an explicit integer value, with Point placed after PartLine.
        /// </summary>
        public enum ChooseType
        {
            Whole=0,
            Piece = 1,
            PartLine = 2,
            Point=3,
            I_Knife=4,
            Pole_Knife=5
        }
    }
}
