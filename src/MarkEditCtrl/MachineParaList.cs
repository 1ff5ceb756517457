namespace MarkEditCtrl
{
    /// <summary>
    /// Machine parameters (mm). Loaded by MachineParaListFile at start-up and only read by the code.
    /// </summary>
    public static class MachineParaList
    {
        /// <summary>Cutting-table length: the X window of one bed.</summary>
        public static double MacBedHeigth_X = 1000;
        /// <summary>Cutting-table width.</summary>
        public static double MacBedWidth_Y = 1600;
        /// <summary>Reserved margin at a bed change.</summary>
        public static double ObligateDis_ChangeBed = 10;

        /// <summary>Notch width (half of it is the base offset).</summary>
        public static double VUCutWidth = 2;
        /// <summary>Notch length / depth.</summary>
        public static double VUCutLenth = 3;

        /// <summary>V-notch recognition ranges (float: passed to RecognizeVKnife).</summary>
        public static float VWidthMax = 6;
        /// <summary>
        /// ReadFile keeps this default when the ini key is missing or unparsable.
        /// </summary>
        public static float VWidthMin = 1;
        /// <summary>
        /// A float like the width pair, so it goes through ReadFloat and the float WriteNumber.
        /// </summary>
        public static float VDepthMax = 5;
        public static float VDepthMin = 1;

        /// <summary>Minimum length for repeated-line removal.</summary>
        public static double RepeatCutMinLen = 10;
        /// <summary>Maximum gap counted as a repeated line (must be &gt; 0.1).</summary>
        public static double RepeatCutMaxWidth = 1;
        /// <summary>Maximum distance between neighbouring pieces for sharp-corner / close-cut handling.</summary>
        public static double JianJiaoCutMaxWidth = 2;

        /// <summary>Residual-cloth cut interval in X / Y.</summary>
        public static double CutOff_XLenth = 300;
        /// <summary>
        /// ReadFile overwrites both interval values from the ini at start-up.
        /// </summary>
        public static double CutOff_YLenth = 300;
        /// <summary>Overrun of residual lines beyond the marker in X / Y.</summary>
        public static double Extra_XLength = 10;
        /// <summary>
        /// Read values are kept as they are: only NaN and infinity are rejected, not negatives.
        /// </summary>
        public static double Extra_YLength = 10;
        /// <summary>Minimum residual line length.</summary>
        public static double CutOff_MinLenth = 20;

        /// <summary>Overlap-detection tolerance; 0 means any inside vertex counts.</summary>
        public static double OverLapValue = 0.5;
        /// <summary>Run overlap detection?</summary>
        public static bool IsOverlapDo = true;

        /// <summary>Unit of the CAD (Gerber) file.</summary>
        public static CutDataUnit_Enum DataUnit = CutDataUnit_Enum.MM_10;
    }
}
