using System;
using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// Geometry of the marker data: bounding boxes, areas, cutting direction, notch points,
    /// point-to-segment distances and angles. Coordinates are mm with Y pointing up.
    /// </summary>
    public static class CaculateHelper
    {
        #region bounding boxes

        /// <summary>Bounding boxes of every part and piece, each piece's centre, and the file's box.</summary>
        public static void GetBoundRect(OneFileData fd)
        {
            if (fd == null) return;
            // Piece boxes are computed first because the file box below is built as the union of
            // them.
            CaculateOneLocus_B_Rect(fd);
            bool any = false;
            double minX = 0, maxX = 0, minY = 0, maxY = 0;
            foreach (OneLocus locus in fd.LocusList)
            {
                // A piece with no points keeps an all-zero box; skipping it stops the origin from
                // stretching the file box.
                if (!HasPoints(locus)) continue;
                if (!any)
                {
                    minX = locus.B_Rect.MinX; maxX = locus.B_Rect.MaxX;
                    minY = locus.B_Rect.MinY; maxY = locus.B_Rect.MaxY;
                    any = true;
                }
                else
                {
                    minX = Math.Min(minX, locus.B_Rect.MinX); maxX = Math.Max(maxX, locus.B_Rect.MaxX);
                    minY = Math.Min(minY, locus.B_Rect.MinY); maxY = Math.Max(maxY, locus.B_Rect.MaxY);
                }
            }
            // If no piece has any point, the file box stays all zeros.
            SetRect(fd.B_Rect, minX, maxX, minY, maxY);
        }

        /// <summary>
        /// For every piece: the box of each part and of the piece, the piece's CenterPos and
        /// Circumference (total length of its lines); the file's Circumference is their sum.
        /// </summary>
        public static void CaculateOneLocus_B_Rect(OneFileData fd)
        {
            if (fd == null) return;
            double total = 0;
            foreach (OneLocus locus in fd.LocusList)
            {
                CalLocusRect(locus);
                total += locus.B_Rect.Circumference;
            }
            // Only the file's Circumference is set here and its box is left alone, so a box
            // already set from DXF limits is kept.
            fd.B_Rect.Circumference = total;
        }

        /// <summary>The file's box from the limits a DXF library reports.</summary>
        public static void CaculateDXF_B_Rect(OneFileData fd, double minX, double maxX, double minY, double maxY)
        {
            if (fd == null) return;
            SetRect(fd.B_Rect, minX, maxX, minY, maxY);
        }

        static bool HasPoints(OneLocus locus)
        {
            foreach (OnePosList part in locus.PosList)
                if (part.PosList.Count > 0) return true;
            // A piece with only punches still counts as having points.
            return locus.PolePosList.Count > 0;
        }

        static void CalLocusRect(OneLocus locus)
        {
            bool any = false;
            double minX = 0, maxX = 0, minY = 0, maxY = 0, length = 0;
            foreach (OnePosList part in locus.PosList)
            {
                List<LocusPos> pts = part.PosList;
                // An empty part gets a zero box and zero length, and it does not widen the piece's
                // box.
                if (pts.Count == 0) { SetRect(part.B_Rect, 0, 0, 0, 0); part.B_Rect.Circumference = 0; continue; }
                double pMinX = pts[0].Pos.X, pMaxX = pMinX, pMinY = pts[0].Pos.Y, pMaxY = pMinY;
                foreach (LocusPos p in pts)
                {
                    pMinX = Math.Min(pMinX, p.Pos.X); pMaxX = Math.Max(pMaxX, p.Pos.X);
                    pMinY = Math.Min(pMinY, p.Pos.Y); pMaxY = Math.Max(pMaxY, p.Pos.Y);
                }
                SetRect(part.B_Rect, pMinX, pMaxX, pMinY, pMaxY);
                // This is the open-line length, so the closing segment counts only if the last
                // point repeats the first. Example: (0,0),(3,0),(3,4) gives 7, not 12.
                part.B_Rect.Circumference = PolylineLength(pts);
                length += part.B_Rect.Circumference;
                if (!any) { minX = pMinX; maxX = pMaxX; minY = pMinY; maxY = pMaxY; any = true; }
                else
                {
                    minX = Math.Min(minX, pMinX); maxX = Math.Max(maxX, pMaxX);
                    minY = Math.Min(minY, pMinY); maxY = Math.Max(maxY, pMaxY);
                }
            }
            if (!any) // a piece of punches only: its box holds its punches
            {
                foreach (PolePos pole in locus.PolePosList)
                {
                    if (!any) { minX = maxX = pole.Pos.X; minY = maxY = pole.Pos.Y; any = true; }
                    else
                    {
                        minX = Math.Min(minX, pole.Pos.X); maxX = Math.Max(maxX, pole.Pos.X);
                        minY = Math.Min(minY, pole.Pos.Y); maxY = Math.Max(maxY, pole.Pos.Y);
                    }
                }
            }
            // A piece with neither line points nor punches gets an all-zero box and a centre of
            // (0,0).
            SetRect(locus.B_Rect, minX, maxX, minY, maxY);
            locus.B_Rect.Circumference = length;
            // The centre is the middle of the box, not a centroid, so for a C-shaped piece it can
            // fall outside the material.
            locus.CenterPos.X = (minX + maxX) / 2;
            locus.CenterPos.Y = (minY + maxY) / 2;
        }

        static void SetRect(bound_Rect r, double minX, double maxX, double minY, double maxY)
        {
            r.MinX = minX; r.MaxX = maxX; r.MinY = minY; r.MaxY = maxY;
            r.Width = maxX - minX; r.Height = maxY - minY;
        }

        static double PolylineLength(List<LocusPos> pts)
        {
            double len = 0;
            for (int k = 0; k + 1 < pts.Count; k++) len += Dist(pts[k].Pos, pts[k + 1].Pos);
            return len;
        }

        #endregion

        #region area and direction

        /// <summary>Area of every piece (mm², not negative): the largest area enclosed by one of its lines.</summary>
        public static void CaculateOneLocus_Area(OneFileData fd)
        {
            if (fd == null) return;
            foreach (OneLocus locus in fd.LocusList)
            {
                double area = 0;
                foreach (OnePosList part in locus.PosList)
                    area = Math.Max(area, Math.Abs(SignedArea(part.PosList)));
                locus.Area = area;
            }
        }

        /// <summary>CutDir of every part from the order of its points: counter-clockwise (Y up) = CCW, else CW.</summary>
        public static void CaculateOneLocus_Dir(OneFileData fd)
        {
            if (fd == null) return;
            foreach (OneLocus locus in fd.LocusList)
                foreach (OnePosList part in locus.PosList)
                    part.CutDir = SignedArea(part.PosList) > 0 ? Direction.CCW : Direction.CW;
        }

        /// <summary>Shoelace area of the line taken as closed; positive when counter-clockwise.</summary>
        static double SignedArea(List<LocusPos> pts)
        {
            double s = 0;
            for (int k = 0; k < pts.Count; k++)
            {
                // The modulo joins the last point back to the first, so the line need not repeat
                // its start. Example: (0,0),(4,0),(4,3),(0,3) gives 12, and the reverse order
                // gives -12.
                Point a = pts[k].Pos, b = pts[(k + 1) % pts.Count].Pos;
                s += a.X * b.Y - b.X * a.Y;
            }
            return s / 2;
        }

        #endregion

        #region notch points

        /// <summary>
        /// Base point of a notch: dist from p towards neighbour (true), or neighbour itself
        /// when it is not farther than dist (false).
        /// </summary>
        public static bool BottomLocusPoint(Point p, Point neighbour, double dist, out Point result)
        {
            double len = Dist(p, neighbour);
            // Example: p (0,0), neighbour (10,0). dist 3 gives (3,0) and true; dist 10 or 12 gives
            // (10,0) and false.
            if (len > dist)
            {
                result = Along(p, p, neighbour, dist);
                return true;
            }
            result = neighbour;
            return false;
        }

        /// <summary>Apex of a V notch: len from p along p→q.</summary>
        public static void VLocusPoint(Point p, Point q, double len, out Point result)
        {
            result = Along(p, p, q, len);
        }

        /// <summary>Apex of an A notch: len from p, away from q.</summary>
        public static void ALocusPoint(Point p, Point q, double len, out Point result)
        {
            // The negative length steps backwards along p→q. Example: p (0,0), q (10,0), len 2
            // gives (-2,0).
            result = Along(p, p, q, -len);
        }

        /// <summary>Corner of a U notch: len from basePt along p→q.</summary>
        public static void UPLocusPoint(Point p, Point q, Point basePt, double len, out Point result)
        {
            result = Along(basePt, p, q, len);
        }

        /// <summary>Corner of an outward U notch: len from basePt, against p→q.</summary>
        public static void DOWNLocusPoint(Point p, Point q, Point basePt, double len, out Point result)
        {
            result = Along(basePt, p, q, -len);
        }

        /// <summary>start + unit(to - from) * len; start itself when from == to.</summary>
        static Point Along(Point start, Point from, Point to, double len)
        {
            Point r = start;
            double d = Dist(from, to);
            // A zero-length direction returns start unchanged instead of dividing by zero.
            if (d > 0)
            {
                r.X += (to.X - from.X) / d * len;
                r.Y += (to.Y - from.Y) / d * len;
            }
            return r;
        }

        #endregion

        #region point and segment

        /// <summary>
        /// Foot of the perpendicular from (x,y) on the line through the segment, and its distance;
        /// true when the foot lies within the segment.
        /// </summary>
        public static bool PointToLineDis(double x, double y, double x1, double y1, double x2, double y2,
            out double footX, out double footY, out double dist)
        {
            dist = PointToSegDist(x, y, x1, y1, x2, y2, out footX, out footY);
            return IsPointProjectionInLine(x, y, x1, y1, x2, y2);
        }

        /// <summary>True when the projection of (x,y) on the segment's line falls within the segment.</summary>
        public static bool IsPointProjectionInLine(double x, double y, double x1, double y1, double x2, double y2)
        {
            double len2 = (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
            // A zero-length segment counts only when the point sits exactly on it.
            if (len2 == 0) return x == x1 && y == y1;
            // t places the projection along the segment: 0 at (x1,y1), 1 at (x2,y2). Example: for
            // segment (0,0)-(10,0), point (5,3) gives 0.5 (inside) and point (12,3) gives 1.2
            // (outside).
            double t = ((x - x1) * (x2 - x1) + (y - y1) * (y2 - y1)) / len2;
            return t >= 0 && t <= 1;
        }

        /// <summary>
        /// Distance from (x,y) to the (infinite) line through the segment, with the foot of the
        /// perpendicular (not clamped); a zero-length segment gives the distance to its point.
        /// </summary>
        public static double PointToSegDist(double x, double y, double x1, double y1, double x2, double y2,
            out double footX, out double footY)
        {
            double len2 = (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
            // t is not clamped, so the foot can lie beyond either end, and the distance is to the
            // infinite line rather than to the nearest endpoint.
            double t = len2 == 0 ? 0 : ((x - x1) * (x2 - x1) + (y - y1) * (y2 - y1)) / len2;
            footX = x1 + t * (x2 - x1);
            footY = y1 + t * (y2 - y1);
            return Math.Sqrt((x - footX) * (x - footX) + (y - footY) * (y - footY));
        }

        #endregion

        #region misc

        /// <summary>Signed counter-clockwise angle in degrees, (-180, 180], from C→P1 to C→P2.</summary>
        public static double CalCornerAngle(double cx, double cy, double x1, double y1, double x2, double y2)
        {
            double ax = x1 - cx, ay = y1 - cy, bx = x2 - cx, by = y2 - cy;
            // Atan2(cross, dot) gives the signed turn. Example: C (0,0), P1 (1,0), P2 (0,1) gives
            // 90; P2 (0,-1) gives -90.
            return Math.Atan2(ax * by - ay * bx, ax * bx + ay * by) * 180 / Math.PI;
        }

        /// <summary>Number of cut-off lines at min + i*step (i = 1..n) strictly inside (min, max).</summary>
        public static int CutOffTimes(double max, double min, double step)
        {
            if (step <= 0) return 0;
            // Example: max 100, min 0, step 30 gives Ceiling(3.33) - 1 = 3 lines (30, 60, 90).
            // Step 25 also gives 3, because 100 itself is not strictly inside. max ≤ min gives 0.
            return Math.Max(0, (int)Math.Ceiling((max - min) / step) - 1);
        }

        internal static double Dist(Point a, Point b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        #endregion
    }
}
