/*
 * Holds a list of MarkEditCtrl points, created empty so callers can add to it straight away.
 */
using System.Collections.Generic;

namespace MarkEditCtrl
{
    public class ResidualClothLinePoints
    {
        public List<MarkEditCtrl.Point> ResidualClothPoints ;

        public ResidualClothLinePoints()
        {
            this.ResidualClothPoints = new List<MarkEditCtrl.Point>();
        }
    }
}
