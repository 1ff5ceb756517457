/*
 * Finds stretches where a target locus runs close beside a source locus and tags or splits the
 * target's segments with FenGeID so those stretches stand out. Each source segment is paired with
 * each target segment; both must reach MachineParaList.RepeatCutMinLen and start at a point whose
 * PosID is not startnum. For each pair, four ProjectionPoint results are checked against
 * MachineParaList.RepeatCutMaxWidth to decide closeness. Where two of those results fall relative
 * to the source segment then picks one action: mark the target segment, insert one source endpoint
 * into it, or insert both. Only Tglocus is written to directly, and the return value tells whether
 * anything was marked or inserted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {

	//分割线的IDMap

	private bool DealRepeatCut_fangyibian(OneLocus Sclocus, OneLocus Tglocus)
        {
            // A missing locus means nothing to compare, so the result is false and neither list is
            // touched.
            if (Sclocus == null||Tglocus==null)
                return false;

            // Stays false unless a target segment gets marked or receives inserted points; one hit
            // is enough, even if later pairs do nothing.
            bool retb = false;
            // Slope_SX/SY hold the source segment's direction vector and ETGX/ETGY the target's.
            // They are reassigned for each pair and only read through their dot product.
            double Slope_SX = 0, Slope_SY = 0, ETGX = 0, ETGY = 0;
            // Each entry of PosList is a separate polyline. A polyline with 0 or 1 points gives
            // Count - 1 <= 0, so it has no segments and is skipped.
            for (int i = 0; i < Sclocus.PosList.Count; i++)
            {
                // Segment j runs from point j to point j + 1, which is why the bound is Count - 1.
                for (int j = 0; j < Sclocus.PosList[i].PosList.Count - 1; j++)
                {
                // Only the segment's first point is tested against startnum; point j + 1 may carry
                // any PosID.
                if (Sclocus.PosList[i].PosList[j].PosID != startnum)   //找线等线尾端点，进行这个过程
                {
                    // Euclidean length of the source segment, so short source pieces never produce
                    // repeat-cut marks. Example: (0,0)→(3,4) has length 5 and passes only if
                    // RepeatCutMinLen is 5 or less.
                    if (Math.Sqrt((Sclocus.PosList[i].PosList[j + 1].Pos.X - Sclocus.PosList[i].PosList[j].Pos.X) * (Sclocus.PosList[i].PosList[j + 1].Pos.X - Sclocus.PosList[i].PosList[j].Pos.X) + (Sclocus.PosList[i].PosList[j + 1].Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y) * (Sclocus.PosList[i].PosList[j + 1].Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y)) >= MachineParaList.RepeatCutMinLen)
                    {

                        // Every target polyline is scanned again for each qualifying source
                        // segment, so the cost grows with the product of the two segment counts.
                        for (int m = 0; m < Tglocus.PosList.Count; m++)
                        {
                            // Count is re-read on each pass. Points inserted below lengthen the
                            // list, and the loop then walks past them into the rest of the
                            // original points.
                            for (int n = 0; n < Tglocus.PosList[m].PosList.Count - 1; n++)
                            {
                                // Same filter as on the source side: skip any target segment that
                                // starts at a startnum point.
                                if (Tglocus.PosList[m].PosList[n].PosID != startnum)     //先比较两条线段的长度
                                {
                                    // The target segment must also be at least RepeatCutMinLen
                                    // long, so two short pieces are never paired.
                                    if (Math.Sqrt((Tglocus.PosList[m].PosList[n + 1].Pos.X - Tglocus.PosList[m].PosList[n].Pos.X) * (Tglocus.PosList[m].PosList[n + 1].Pos.X - Tglocus.PosList[m].PosList[n].Pos.X) + (Tglocus.PosList[m].PosList[n + 1].Pos.Y - Tglocus.PosList[m].PosList[n].Pos.Y) * (Tglocus.PosList[m].PosList[n + 1].Pos.Y - Tglocus.PosList[m].PosList[n].Pos.Y)) >= MachineParaList.RepeatCutMinLen)
                                    {
                                        // ts is the ProjectionPoint result for the target's start
                                        // point Tgstart against the source segment's endpoints
                                        // ProjectPos and StartPoint. Its distance to Tgstart and
                                        // its place on the source segment are both used below.
                                        Point StartPoint = Sclocus.PosList[i].PosList[j + 1].Pos;
                                        Point ProjectPos = Sclocus.PosList[i].PosList[j].Pos;
                                        Point Tgstart = Tglocus.PosList[m].PosList[n].Pos;
                                        Point ts = new Point();
                                        ts.X = 0;
                                        ts.Y = 0;

                                        // ts is passed by ref and filled in place; the zero
                                        // initialisation above is only its starting value.
                                        ProjectionPoint(ProjectPos, StartPoint, Tgstart, ref ts);

                                        // Source direction vector from point j to point j + 1,
                                        // kept for the dot product with the target direction.
                                        Slope_SX = Sclocus.PosList[i].PosList[j + 1].Pos.X - Sclocus.PosList[i].PosList[j].Pos.X;
                                        Slope_SY = Sclocus.PosList[i].PosList[j + 1].Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y;

                                        // The reverse test: SEnt is the ProjectionPoint result for
                                        // the source start SEn against the target segment.
                                        Point End1 = Tglocus.PosList[m].PosList[n + 1].Pos;
                                        Point TgEn = Tglocus.PosList[m].PosList[n].Pos;
                                        Point SEn = Sclocus.PosList[i].PosList[j].Pos;
                                        Point SEnt = new Point();
                                        SEnt.X = 0;
                                        SEnt.Y = 0;
                                        // Both directions are computed because only one needs to
                                        // be within range. A target endpoint can be far from the
                                        // source line as long as the source endpoint is close to
                                        // the target line, or the other way round.
                                        ProjectionPoint(TgEn, End1, SEn, ref SEnt);
                                        // First closeness gate, on the start ends of the two
                                        // segments. Example: source (0,0)→(10,0), target starting
                                        // at (2,1), with ts = (2,0): the distance is 1, which
                                        // passes if RepeatCutMaxWidth is 1 or more.
                                        if ((Math.Sqrt((Tgstart.X - ts.X) * (Tgstart.X - ts.X) + (Tgstart.Y - ts.Y) * (Tgstart.Y - ts.Y)) <= MachineParaList.RepeatCutMaxWidth || Math.Sqrt((SEn.X - SEnt.X) * (SEn.X - SEnt.X) + (SEn.Y - SEnt.Y) * (SEn.Y - SEnt.Y)) <= MachineParaList.RepeatCutMaxWidth))         //寻找间距最小的点  SEnt 与 SEn 到 另一线的距离
                                        {
                                            // The same variables are reused for the end ends.
                                            // Tgstart now holds the target's end point n + 1, not
                                            // its start.
                                            StartPoint = Sclocus.PosList[i].PosList[j + 1].Pos;
                                            ProjectPos = Sclocus.PosList[i].PosList[j].Pos;
                                            Tgstart = Tglocus.PosList[m].PosList[n + 1].Pos;
                                            Point Per = new Point();
                                            Per.X = 0;
                                            Per.Y = 0;
                                            // Per is the ProjectionPoint result for the target end
                                            // point against the source segment. Together, ts and
                                            // Per locate the target segment along the source
                                            // segment.
                                            ProjectionPoint(ProjectPos, StartPoint, Tgstart, ref Per);

                                            End1 = Tglocus.PosList[m].PosList[n + 1].Pos;
                                            TgEn = Tglocus.PosList[m].PosList[n].Pos;
                                            SEn = Sclocus.PosList[i].PosList[j + 1].Pos;
                                            Point SNet = new Point();
                                            SNet.X = 0;
                                            SNet.Y = 0;
                                            // SNet is the ProjectionPoint result for the source
                                            // end point j + 1 against the target segment. It pairs
                                            // with Per in the second gate the same way SEnt pairs
                                            // with ts.
                                            ProjectionPoint(TgEn, End1, SEn, ref SNet);

                                            // Second gate, on the end ends. Both gates must pass,
                                            // so both ends of the pair need one close distance
                                            // before any marking happens.
                                            if ((Math.Sqrt((Tgstart.X - Per.X) * (Tgstart.X - Per.X) + (Tgstart.Y - Per.Y) * (Tgstart.Y - Per.Y)) <= MachineParaList.RepeatCutMaxWidth || Math.Sqrt((SEn.X - SNet.X) * (SEn.X - SNet.X) + (SEn.Y - SNet.Y) * (SEn.Y - SNet.Y)) <= MachineParaList.RepeatCutMaxWidth))              //寻找间距最小的点  Per 与 SNet 到 另一线的距离
                                            {

                                                // Target direction vector. Its dot product with the
                                                // source vector is negative when the segments point
                                                // in opposing directions and positive when they
                                                // point the same way; at zero, the one-endpoint
                                                // branches below do nothing.
                                                ETGX = Tglocus.PosList[m].PosList[n + 1].Pos.X - Tglocus.PosList[m].PosList[n].Pos.X;    //目标两个终点
                                                ETGY = Tglocus.PosList[m].PosList[n + 1].Pos.Y - Tglocus.PosList[m].PosList[n].Pos.Y;

                                                // A point is "inside" here when it lies in the
                                                // source segment's axis-aligned bounding box, edges
                                                // included. For a horizontal source such as
                                                // (0,0)→(10,0) the box has zero height, so ts and
                                                // Per must have Y exactly 0. Point coordinates are
                                                // integers, so these comparisons are exact.
                                                if (ts.X <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && ts.X >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && ts.Y <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && ts.Y >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && (Per.X <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && Per.X >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && Per.Y <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && Per.Y >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y)))       //其他两点都在线段之内
                                                {
                                                    // Both results inside means the target segment lies
                                                    // entirely beside the source. Its two existing
                                                    // points are tagged with FenGeID and no points are
                                                    // added.
                                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                                    Tglocus.PosList[m].PosList[n + 1].PosID = FenGeID;        //符合条件的点归个类
                                                    retb = true;
                                                }
                                                else if (ts.X <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && ts.X >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && ts.Y <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && ts.Y >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && (Per.X >= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) || Per.X <= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) || Per.Y >= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) || Per.Y <= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y)))              //一点在线段内另一点不在
                                                {
                                                    // Reached when ts is inside and Per is outside: the
                                                    // target starts beside the source but runs past one
                                                    // of its ends. For opposing directions, that end is
                                                    // the source start j.
                                                    if (Slope_SX * ETGX + Slope_SY * ETGY < 0)      //角度小于90度
                                                    {
                                                        // If ts already equals that source endpoint, no
                                                        // point is inserted and retb is not set by this
                                                        // pair.
                                                        if (ts.X != Sclocus.PosList[i].PosList[j].Pos.X || ts.Y != Sclocus.PosList[i].PosList[j].Pos.Y)    //投影点不与线段终点重合
                                                        {
                                                            // The new point copies the source endpoint's
                                                            // coordinates, not a point on the target line. All
                                                            // its flags are cleared and it is tagged FenGeID.
                                                            LocusPos TgPos = new LocusPos();
                                                            TgPos.Pos.X = Sclocus.PosList[i].PosList[j].Pos.X;
                                                            TgPos.Pos.Y = Sclocus.PosList[i].PosList[j].Pos.Y;
                                                            TgPos.PosID = FenGeID;
                                                            TgPos.Choosed = false;
                                                            TgPos.CutDown = false;
                                                            TgPos.StartCutPos = false;
                                                            TgPos.Pointtype = PointType.Locuspos;
                                                            TgPos.IVUCutPos.Choosed = false;
                                                            // Inserting at n + 1 places the copy between target
                                                            // points n and n + 1. The original end point shifts
                                                            // to n + 2.
                                                            Tglocus.PosList[m].PosList.Insert(n + 1, TgPos);
                                                            // Tags the shifted original end point. The target's
                                                            // start point n is not tagged in this branch.
                                                            Tglocus.PosList[m].PosList[n + 2].PosID = FenGeID;
                                                            // Moves n onto the inserted point, so the loop's own
                                                            // increment resumes at the original end point. The
                                                            // new sub-segment from the inserted point to the
                                                            // original end is never tested itself.
                                                            n++;
                                                            retb = true;
                                                        }
                                                    }
                                                    else if (Slope_SX * ETGX + Slope_SY * ETGY > 0)  //大于90度
                                                    {
                                                        // Same-direction case: the target overruns past
                                                        // source point j + 1. Example: source (0,0)→(10,0),
                                                        // target (5,1)→(15,1), ts = (5,0) inside and Per =
                                                        // (15,0) outside. The dot product is 100, so a copy
                                                        // of (10,0) is inserted, giving (5,1),(10,0),(15,1).
                                                        if (ts.X != Sclocus.PosList[i].PosList[j + 1].Pos.X || ts.Y != Sclocus.PosList[i].PosList[j + 1].Pos.Y)    //投影点不与线段终点重合
                                                        {
                                                            LocusPos TgPos = new LocusPos();
                                                            TgPos.Pos.X = Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                                            TgPos.Pos.Y = Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                                            TgPos.PosID = FenGeID;
                                                            TgPos.Choosed = false;
                                                            TgPos.CutDown = false;
                                                            TgPos.StartCutPos = false;
                                                            TgPos.Pointtype = PointType.Locuspos;
                                                            TgPos.IVUCutPos.Choosed = false;
                                                            // Same insertion as the opposing-direction branch,
                                                            // using the other source endpoint.
                                                            Tglocus.PosList[m].PosList.Insert(n + 1, TgPos);
                                                            Tglocus.PosList[m].PosList[n + 2].PosID = FenGeID;
                                                            n++;
                                                            retb = true;
                                                        }
                                                    }
                                                }
                                                else if ((ts.X >= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) || ts.X <= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) || ts.Y >= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) || ts.Y <= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y)) && (Per.X <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && Per.X >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && Per.Y <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && Per.Y >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y)))              //一点在线段内另一点不在
                                                {
                                                    // Reached when ts is outside and Per is inside: the
                                                    // target ends beside the source but starts beyond
                                                    // it. With opposing directions, the end it starts
                                                    // past is source point j + 1.
                                                    if (Slope_SX * ETGX + Slope_SY * ETGY < 0)      //角度小于90度
                                                    {
                                                        // Here the test is against Per, since Per is the
                                                        // result that lies on the segment.
                                                        if (Per.X != Sclocus.PosList[i].PosList[j + 1].Pos.X || Per.Y != Sclocus.PosList[i].PosList[j + 1].Pos.Y)    //投影点不与线段终点重合
                                                        {
                                                            LocusPos TgPos = new LocusPos();
                                                            TgPos.Pos.X = Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                                            TgPos.Pos.Y = Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                                            TgPos.PosID = FenGeID;
                                                            TgPos.Choosed = false;
                                                            TgPos.CutDown = false;
                                                            TgPos.StartCutPos = false;
                                                            TgPos.Pointtype = PointType.Locuspos;
                                                            TgPos.IVUCutPos.Choosed = false;
                                                            // Same insertion pattern: the source endpoint goes
                                                            // in after target point n, and the original end
                                                            // moves to n + 2 and is tagged.
                                                            Tglocus.PosList[m].PosList.Insert(n + 1, TgPos);
                                                            Tglocus.PosList[m].PosList[n + 2].PosID = FenGeID;
                                                            n++;
                                                            retb = true;
                                                        }
                                                    }
                                                    else if (Slope_SX * ETGX + Slope_SY * ETGY > 0)  //大于90度
                                                    {
                                                        // Same direction, so the target starts before source
                                                        // point j, and that is the point copied in.
                                                        if (Per.X != Sclocus.PosList[i].PosList[j].Pos.X || Per.Y != Sclocus.PosList[i].PosList[j].Pos.Y)    //投影点不与线段终点重合
                                                        {
                                                            LocusPos TgPos = new LocusPos();
                                                            TgPos.Pos.X = Sclocus.PosList[i].PosList[j].Pos.X;
                                                            TgPos.Pos.Y = Sclocus.PosList[i].PosList[j].Pos.Y;
                                                            TgPos.PosID = FenGeID;
                                                            TgPos.Choosed = false;
                                                            TgPos.CutDown = false;
                                                            TgPos.StartCutPos = false;
                                                            TgPos.Pointtype = PointType.Locuspos;
                                                            TgPos.IVUCutPos.Choosed = false;
                                                            Tglocus.PosList[m].PosList.Insert(n + 1, TgPos);
                                                            Tglocus.PosList[m].PosList[n + 2].PosID = FenGeID;
                                                            n++;
                                                            retb = true;
                                                        }
                                                    }
                                                }
                                                else if (Sclocus.PosList[i].PosList[j].Pos.X <= Math.Max(ts.X, Per.X) && Sclocus.PosList[i].PosList[j].Pos.X >= Math.Min(ts.X, Per.X) && Sclocus.PosList[i].PosList[j].Pos.Y <= Math.Max(ts.Y, Per.Y) && Sclocus.PosList[i].PosList[j].Pos.Y >= Math.Min(ts.Y, Per.Y) && Sclocus.PosList[i].PosList[j + 1].Pos.X <= Math.Max(ts.X, Per.X) && Sclocus.PosList[i].PosList[j + 1].Pos.X >= Math.Min(ts.X, Per.X) && Sclocus.PosList[i].PosList[j + 1].Pos.Y <= Math.Max(ts.Y, Per.Y) && Sclocus.PosList[i].PosList[j + 1].Pos.Y >= Math.Min(ts.Y, Per.Y))
                                                {
                                                    // Reached when neither result is inside but both
                                                    // source endpoints fall within the box spanned by ts
                                                    // and Per: the target spans the whole source
                                                    // segment. This case always inserts two points, so
                                                    // retb is set up front.
                                                    retb = true;
                                                    // Opposing directions, so moving along the target
                                                    // you meet source point j + 1 before point j. Both
                                                    // are inserted at n + 1, so the second insert ends
                                                    // up first.
                                                    if (Slope_SX * ETGX + Slope_SY * ETGY < 0)      //角度小于90度
                                                    {
                                                        // The first insert, a copy of source point j, is
                                                        // pushed one place later by the next insert.
                                                        LocusPos TgPos = new LocusPos();
                                                        TgPos.Pos.X = Sclocus.PosList[i].PosList[j].Pos.X;
                                                        TgPos.Pos.Y = Sclocus.PosList[i].PosList[j].Pos.Y;
                                                        TgPos.PosID = FenGeID;
                                                        TgPos.Choosed = false;
                                                        TgPos.CutDown = false;
                                                        TgPos.StartCutPos = false;
                                                        TgPos.Pointtype = PointType.Locuspos;
                                                        TgPos.IVUCutPos.Choosed = false;
                                                        // After the next insert, the order is target n,
                                                        // source j + 1, source j, original target n + 1.
                                                        Tglocus.PosList[m].PosList.Insert(n + 1, TgPos);
                                                        LocusPos TesgPos = new LocusPos();
                                                        TesgPos.Pos.X = Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                                        TesgPos.Pos.Y = Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                                        TesgPos.PosID = FenGeID;
                                                        TesgPos.Choosed = false;
                                                        TesgPos.CutDown = false;
                                                        TesgPos.StartCutPos = false;
                                                        TesgPos.Pointtype = PointType.Locuspos;
                                                        TesgPos.IVUCutPos.Choosed = false;
                                                        // In this branch the original target endpoints keep
                                                        // their PosID; only the two inserted copies are
                                                        // tagged FenGeID.
                                                        Tglocus.PosList[m].PosList.Insert(n + 1, TesgPos);
                                                        // Skips both inserted points, so the loop resumes at
                                                        // the original target end point.
                                                        n += 2;
                                                    }
                                                    else    //目标角度大于90度
                                                    {
                                                        // Covers same-direction segments and a zero dot
                                                        // product. Example: source (2,0)→(8,0), target
                                                        // (0,1)→(10,1), ts = (0,0), Per = (10,0). The result
                                                        // is (0,1),(2,0),(8,0),(10,1).
                                                        LocusPos TesgPos = new LocusPos();
                                                        TesgPos.Pos.X = Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                                        TesgPos.Pos.Y = Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                                        TesgPos.PosID = FenGeID;
                                                        TesgPos.Choosed = false;
                                                        TesgPos.CutDown = false;
                                                        TesgPos.StartCutPos = false;
                                                        TesgPos.Pointtype = PointType.Locuspos;
                                                        TesgPos.IVUCutPos.Choosed = false;
                                                        // Source point j + 1 is inserted first so that the
                                                        // later insert of point j lands before it.
                                                        Tglocus.PosList[m].PosList.Insert(n + 1, TesgPos);
                                                        LocusPos TgPos = new LocusPos();
                                                        TgPos.Pos.X = Sclocus.PosList[i].PosList[j].Pos.X;
                                                        TgPos.Pos.Y = Sclocus.PosList[i].PosList[j].Pos.Y;
                                                        TgPos.PosID = FenGeID;
                                                        TgPos.Choosed = false;
                                                        TgPos.CutDown = false;
                                                        TgPos.StartCutPos = false;
                                                        TgPos.Pointtype = PointType.Locuspos;
                                                        TgPos.IVUCutPos.Choosed = false;
                                                        // The final order along the target is start, source
                                                        // j, source j + 1, end, which follows the shared
                                                        // direction.
                                                        Tglocus.PosList[m].PosList.Insert(n + 1, TgPos);
                                                        // As in the other two-point branch, both inserted
                                                        // points are skipped before the next target segment
                                                        // is tested.
                                                        n += 2;
                                                    }

                                                }
                                            }
                                        }
                                     }



                                }

                            }
                        }
                    }
                    }



                }

            }
            // True if at least one pair was tagged or split. Tglocus is changed in place either
            // way; no new list is returned.
            return retb;
        }
    }
}
