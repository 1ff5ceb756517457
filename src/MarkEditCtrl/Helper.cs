using System;
using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// Per-point corner data of the pieces (segment lengths, directions and turning angles).
    /// Pure computation: it may run on a worker thread.
    /// </summary>
    public static class Helper
    {
        /// <summary>Fills LineDis, AbsCorner, RelCorner and Dis_BefAft of every point of the file.</summary>
        public static void GetCorner(OneFileData fd)
        {
            if (fd == null) return;
            for (int i = 0; i < fd.LocusList.Count; i++)
                GetCorner(fd, i);
        }

        /// <summary>The same for the piece fd.LocusList[locusIndex] only.</summary>
        public static void GetCorner(OneFileData fd, int locusIndex)
        {
            if (fd == null || locusIndex < 0 || locusIndex >= fd.LocusList.Count) return;
            foreach (OnePosList part in fd.LocusList[locusIndex].PosList)
                GetCorner(part.PosList);
        }

        /// <summary>
        /// Each point is computed from its neighbours in the same list; an empty list does nothing.
        /// </summary>
        static void GetCorner(List<LocusPos> pts)
        {
            int n = pts.Count;
            // Forward order matters: a repeated point copies AbsCorner from the previous point,
            // which was set one step earlier.
            for (int k = 0; k < n; k++)
            {
                LocusPos cur = pts[k];
                if (k < n - 1)
                {
                    Point next = pts[k + 1].Pos;
                    cur.LineDis = CaculateHelper.Dist(cur.Pos, next);
                    // k == 0 always takes atan2, since there is no earlier direction to copy;
                    // atan2(0,0) gives 0.
                    cur.AbsCorner = cur.LineDis > 0 || k == 0
                        ? Math.Atan2(next.Y - cur.Pos.Y, next.X - cur.Pos.X) * 180 / Math.PI
                        : pts[k - 1].AbsCorner;   // a repeated point keeps the direction
                }
                else
                {
                    cur.LineDis = 0;
                    // The last point has no outgoing segment, so it keeps the incoming direction;
                    // a single point gets 0.
                    cur.AbsCorner = k > 0 ? pts[k - 1].AbsCorner : 0;
                }
                // Ends clamp to the point itself; e.g. (0,0),(3,4),(6,0) gives 6 at the middle
                // point and 5 at each end.
                Point before = pts[k > 0 ? k - 1 : k].Pos, after = pts[k < n - 1 ? k + 1 : k].Pos;
                cur.Dis_BefAft = CaculateHelper.Dist(before, after);
                // Open ends get 0 here; only the closed-line case below overwrites them.
                cur.RelCorner = k > 0 && k < n - 1 ? Turn(pts[k - 1].Pos, cur.Pos, pts[k + 1].Pos) : 0;
            }
            // a closed line turns at its start/end point as well
            if (n >= 3 && CaculateHelper.Dist(pts[0].Pos, pts[n - 1].Pos) <= Global.jingduCal)
            {
                // The last point repeats the first within tolerance, so the turn runs from segment
                // n-2→n-1 to segment 0→1.
                Point a = pts[n - 2].Pos, b = pts[n - 1].Pos, c = pts[0].Pos, d = pts[1].Pos;
                double turn = CalAngle(a.X, a.Y, b.X, b.Y, c.X, c.Y, d.X, d.Y);
                pts[0].RelCorner = turn;
                pts[n - 1].RelCorner = turn;
            }
        }

        static double Turn(Point a, Point b, Point c)
        {
            return CalAngle(a.X, a.Y, b.X, b.Y, b.X, b.Y, c.X, c.Y);
        }

        /// <summary>
        /// Signed angle in degrees, (-180, 180], from vector (x1,y1)→(x2,y2) to vector (x3,y3)→(x4,y4)
        /// (positive = counter-clockwise); 0 when a vector has no length.
        /// </summary>
        public static double CalAngle(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            double ax = x2 - x1, ay = y2 - y1, bx = x4 - x3, by = y4 - y3;
            if ((ax == 0 && ay == 0) || (bx == 0 && by == 0)) return 0;
            // atan2(cross, dot); e.g. (1,0) to (0,1): cross 1, dot 0, giving +90.
            return Math.Atan2(ax * by - ay * bx, ax * bx + ay * by) * 180 / Math.PI;
        }
    }
}
