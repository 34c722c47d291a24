/*
 * Draws a string aligned inside a rectangle with GDI+, and can outline that rectangle with a pen
 * made from the same brush.
 */
using System.Drawing;

namespace AnalysisMD
{
    /// <summary>
    /// 枠の中に揃えて文字を描く
    /// </summary>
    public class clsDrawText
    {
        /// <summary>
        /// 横方向の揃え
        /// </summary>
        public enum WidthAlign
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// 縦方向の揃え
        /// </summary>
        public enum HeightAlign
        {
            Top,
            Middle,
            Bottom
        }

        /// <summary>
        /// 枠 (x, y, width, height) の中に揃えて文字を描く
        /// </summary>
        /// <param name="frame">枠線も描く</param>
        public void DrawAlignString(Graphics g, string text, float x, float y, float width, float height,
            Font font, Brush brush, bool frame, WidthAlign wa, HeightAlign ha)
        {
            RectangleF rect = new RectangleF(x, y, width, height);
            using (StringFormat sf = new StringFormat())
            {
                // Left and any value outside the enum map to Near, Center maps to Center, and
                // Right maps to Far; the vertical switch maps Top, Middle and Bottom the same way.
                switch (wa)
                {
                    case WidthAlign.Center: sf.Alignment = StringAlignment.Center; break;
                    case WidthAlign.Right: sf.Alignment = StringAlignment.Far; break;
                    default: sf.Alignment = StringAlignment.Near; break;
                }
                switch (ha)
                {
                    case HeightAlign.Middle: sf.LineAlignment = StringAlignment.Center; break;
                    case HeightAlign.Bottom: sf.LineAlignment = StringAlignment.Far; break;
                    default: sf.LineAlignment = StringAlignment.Near; break;
                }
                // Passing a rectangle lets StringFormat place the text inside it; text longer than
                // the rectangle is wrapped and clipped by GDI+.
                g.DrawString(text, font, brush, rect, sf);
            }
            if (frame)
            {
                using (Pen p = new Pen(brush))
                {
                    // The outline is drawn after the text, so it sits on top; GDI+ DrawRectangle
                    // reaches one pixel past width and height on the right and bottom edges.
                    g.DrawRectangle(p, x, y, width, height);
                }
            }
        }
    }
}
