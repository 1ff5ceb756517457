/*
 * One segment of a residual cut line: start and end points, created at the origin, plus an
 * inner/outer flag.
 */
namespace MarkEditCtrl
{
    /// <summary>
    /// 余布切断线的一段
    /// </summary>
    public class OnePartResidualLine
    {
        public Point StartPoint;
        public Point EndPoint;
        public ResidualInnerOuter InnerOrOuter;              //外：OC，内：C

        public OnePartResidualLine()
        {
            StartPoint = new Point();
            EndPoint = new Point();
        }
    }
}
