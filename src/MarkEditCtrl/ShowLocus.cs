using System.Drawing;

namespace MarkEditCtrl
{
    /// <summary>
    /// Drawing primitives used by DrawShow. Markers are centred on (x, y); size is their full width.
    /// </summary>
    public static class ShowLocus
    {
        /// <summary>Palette of the host colour dialog, in label order. Index = ColorPen value.</summary>
        private static readonly Color[] Palette =
        {
            Color.Black,       // 0
            Color.Green,       // 1
            Color.Blue,        // 2
            Color.Yellow,      // 3
            Color.DarkRed,     // 4
            Color.White,       // 5
            Color.SteelBlue,   // 6
            Color.Turquoise,   // 7
            Color.Pink,        // 8
            Color.LightGreen,  // 9
            Color.Orange,      // 10
            Color.Red,         // 11
            Color.YellowGreen, // 12
            Color.Purple,      // 13
            Color.DarkBlue,    // 14
            Color.Gray,        // 15
        };

        /// <summary>Font family of the texts; needs CJK glyphs for the Chinese texts.</summary>
        private const string FontName = "SimSun";

        /// <summary>Named colour of a palette index; White when the index is out of range.</summary>
        public static Color GetColor(int colorNum)
        {
            if (colorNum < 0 || colorNum >= Palette.Length) return Color.White;
            return Palette[colorNum];
        }

        /// <summary>Draws text (may contain '\n') with its top-left corner at (x, y), em-size size, in color1.</summary>
        public static void DrawString(Graphics g, float x, float y, Color color1, Color color2, float size, string text)
        {
            if (string.IsNullOrEmpty(text) || size <= 0) return;
            using (Font font = new Font(FontName, size))
            using (SolidBrush brush = new SolidBrush(color1))
            {
                g.DrawString(text, font, brush, x, y);
            }
        }

        /// <summary>'+' centred on (x, y).</summary>
        public static void DrawCross(Graphics g, Pen pen, float x, float y, double size)
        {
            float h = (float)(size / 2);
            g.DrawLine(pen, x - h, y, x + h, y);
            g.DrawLine(pen, x, y - h, x, y + h);
        }

        /// <summary>Circle of diameter size centred on (x, y).</summary>
        public static void DrawCircle(Graphics g, Pen pen, float x, float y, double size)
        {
            float h = (float)(size / 2);
            g.DrawEllipse(pen, x - h, y - h, (float)size, (float)size);
        }

        /// <summary>Square of side size centred on (x, y).</summary>
        public static void DrawSquare(Graphics g, Pen pen, float x, float y, double size)
        {
            float h = (float)(size / 2);
            g.DrawRectangle(pen, x - h, y - h, (float)size, (float)size);
        }

        /// <summary>Upward triangle filling a size x size box centred on (x, y).</summary>
        public static void DrawTriangle(Graphics g, Pen pen, float x, float y, double size)
        {
            float h = (float)(size / 2);
            PointF[] corners =
            {
                new PointF(x, y - h),
                new PointF(x + h, y + h),
                new PointF(x - h, y + h),
            };
            g.DrawPolygon(pen, corners);
        }

        /// <summary>Filled disc of diameter size centred on (x, y), in the pen's colour.</summary>
        public static void DrawSolidPoint(Graphics g, Pen pen, float x, float y, double size)
        {
            float h = (float)(size / 2);
            using (SolidBrush brush = new SolidBrush(pen.Color))
            {
                g.FillEllipse(brush, x - h, y - h, (float)size, (float)size);
            }
        }
    }
}
