/*
 * Groups the OnePartResidualLine parts of one line with its direction. The constructor creates the
 * list empty, and Direction simply reads and writes the public field.
 */
using System.Collections.Generic;

namespace MarkEditCtrl
{
    public class OneResidualClothLine
    {

        public List<OnePartResidualLine> ADirResidualClothLine;
        public string direction;//方向:X、Y

        public OneResidualClothLine()
        {
            this.ADirResidualClothLine = new List<OnePartResidualLine>();
        }


        public string Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
            }
        }
    }
}
