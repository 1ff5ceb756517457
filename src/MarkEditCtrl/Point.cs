namespace MarkEditCtrl
{
    /// <summary>
    /// 点坐标（mm）。结构体：按值复制，字段可逐个赋值
    /// </summary>
    public struct Point
    {
        public double X;                                     //X坐标，mm
        public double Y;                                     //Y坐标，mm
    }
}
