/*
 * A segment from StartPos to EndPos; the constructor sets both to new Points.
 */
namespace MarkEditCtrl
{
    /// <summary>
    /// 线段
    /// </summary>
    public class Line
    {
        public Point StartPos;
        public Point EndPos;

        public Line()
        {
            StartPos = new Point();
            EndPos = new Point();
        }
    }
}
