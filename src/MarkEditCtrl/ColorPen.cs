namespace MarkEditCtrl
{
    /// <summary>
    /// Palette indexes (see ShowLocus.GetColor) of the drawing colours. Loaded by ColorParaFile.
    /// </summary>
    public static class ColorPen
    {
        /// <summary>
        /// DrawShow picks the odd-bed alternate by comparing the drawn colour with
        /// GetColor(NonChoosed). Any other field set to the same index as NonChoosed therefore also
        /// switches to NonChoosed2 on odd beds.
        /// </summary>
        public static int NonChoosed = 1;       // Green
        public static int NonChoosed2 = 7;      // Turquoise: alternate outline for odd beds
        public static int Choosed = 11;         // Red
        public static int Knife = 3;            // Yellow: notch / V points
        public static int InnerLine = 6;        // SteelBlue
        public static int NonLocus = 15;        // Gray
        public static int EmptyRunPath = 15;    // Gray: dashed travel moves
        public static int BoundBox = 4;         // DarkRed
        public static int Pen_CutBeginPos = 10; // Orange
        public static int Pen_Label = 8;        // Pink: repeat lines
        public static int Pen_SerialNum = 5;    // White
    }
}
