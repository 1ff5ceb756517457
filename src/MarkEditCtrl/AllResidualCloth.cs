/*
 * Holds every residual-cloth line of one file in a single list, which the constructor creates
 * empty.
 */
using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// 文件的全部余布线
    /// </summary>
    public class AllResidualCloth
    {
        public List<OneResidualClothLine> AllResidualClothLines;

        public AllResidualCloth()
        {
            AllResidualClothLines = new List<OneResidualClothLine>();
        }
    }
}
