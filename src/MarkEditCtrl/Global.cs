using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// Static fields shared by every caller; nothing here locks them.
    /// </summary>
    public static class Global
    {
        /// <summary>Beds the marker is split into (filled by changebed()).</summary>
        public static List<OneBedLocus> BedList = new List<OneBedLocus>();
        /// <summary>Tolerance (mm) for "first point == last point", i.e. a closed polyline.</summary>
        public static double jingduCal = 0.1;
    }
}
