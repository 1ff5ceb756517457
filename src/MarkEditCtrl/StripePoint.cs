/*
 * Wraps one MarkEditCtrl point, created at construction so Pos starts non-null.
 */
namespace MarkEditCtrl
{
    public class StripePoint
    {
        public Point Pos;

        public StripePoint()
        {
            this.Pos = new MarkEditCtrl.Point();
        }
    }
}
