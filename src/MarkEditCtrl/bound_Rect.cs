namespace MarkEditCtrl
{
    /// <summary>
    /// 包围盒：左下、右上坐标及尺寸（mm）
    /// </summary>
    public class bound_Rect
    {
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
        public double Width;                                 //宽度
        public double Height;                                //高度
        public double Circumference;                         //周长

        public bound_Rect()
        {
        }
    }
}
