/*
 * Maps data values onto a chart area inside margins and draws axes, lines, points and text there
 * with GDI+. Values first pass through ToPixelX and ToPixelY into plot pixels that grow right and
 * up from the plot's lower-left corner, then through ScreenX and ScreenY into Graphics coordinates
 * that grow downward. Two value ranges are kept, and ScaleSelect picks the one that every later
 * value-based call uses, so it has to be set before a series is drawn against the right axis. A
 * static helper renders a control and its children into a bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// グラフ描画 (値の座標 ⇔ 描画領域のピクセル)
    /// 描画領域は左下が原点、上向きが正のピクセル座標
    /// </summary>
    public class clsGraphic
    {
        #region "メンバー変数"
        private Graphics m_g;
        private int m_width;
        private int m_height;
        private int m_left;
        private int m_top;
        private int m_right;
        private int m_bottom;

        //スケール1 (左軸) とスケール2 (右軸)
        private float[] m_scale1;
        private float[] m_scale2;
        /// <summary>
        /// Starts at 1; any value other than 2 selects the left-axis scale.
        /// </summary>
        private int m_scaleSelect = 1;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="g">描画先</param>
        /// <param name="width">全体の幅</param>
        /// <param name="height">全体の高さ</param>
        /// <param name="xmin">X最小値</param>
        /// <param name="xmax">X最大値</param>
        /// <param name="ymin">Y最小値</param>
        /// <param name="ymax">Y最大値</param>
        /// <param name="left">左余白</param>
        /// <param name="top">上余白</param>
        /// <param name="right">右余白</param>
        /// <param name="bottom">下余白</param>
        public clsGraphic(Graphics g, int width, int height, float xmin, float xmax, float ymin, float ymax,
            int left, int top, int right, int bottom)
        {
            m_g = g;
            m_width = width;
            m_height = height;
            m_left = left;
            m_top = top;
            m_right = right;
            m_bottom = bottom;
            // Both scales start out equal, so right-axis drawing matches the left until SetScale2
            // is called; each array holds xmin, xmax, ymin, ymax in that order.
            m_scale1 = new float[] { xmin, xmax, ymin, ymax };
            m_scale2 = new float[] { xmin, xmax, ymin, ymax };
        }

        #region "プロパティ"
        /// <summary>
        /// 描画領域の幅
        /// </summary>
        public float DrawWidth
        {
            // Example: a width of 600 with a left margin of 50 and a right margin of 20 gives a
            // 530-pixel plot width.
            get { return m_width - m_left - m_right; }
        }

        /// <summary>
        /// 描画領域の高さ
        /// </summary>
        public float DrawHeight
        {
            get { return m_height - m_top - m_bottom; }
        }

        /// <summary>
        /// 使用するスケール (1:左軸, 2:右軸)
        /// </summary>
        public int ScaleSelect
        {
            get { return m_scaleSelect; }
            set { m_scaleSelect = value; }
        }
        #endregion

        #region "スケール"
        public void SetScale1(float xmin, float xmax, float ymin, float ymax)
        {
            m_scale1 = new float[] { xmin, xmax, ymin, ymax };
        }

        public void SetScale2(float xmin, float xmax, float ymin, float ymax)
        {
            m_scale2 = new float[] { xmin, xmax, ymin, ymax };
        }
        #endregion

        #region "描画"
        /// <summary>
        /// 軸 (描画領域の枠) を描く
        /// </summary>
        public void AxisPixcel(float xmin, float xmax, Color c)
        {
            float x1 = ToPixelX(xmin);
            float x2 = ToPixelX(xmax);
            using (Pen p = new Pen(c))
            {
                // ScreenY(DrawHeight) is the top edge of the plot, so the rectangle spans the full
                // plot height between the pixel positions of xmin and xmax in the selected scale.
                m_g.DrawRectangle(p, ScreenX(x1), ScreenY(DrawHeight), x2 - x1, DrawHeight);
            }
        }

        /// <summary>
        /// 線 (描画領域のピクセル座標)
        /// </summary>
        /// <param name="n">線の番号 (線種は ds で決まる)</param>
        public void LinePixcel(float x1, float y1, float x2, float y2, Color c, float width, DashStyle ds, LineCap cap, int n)
        {
            using (Pen p = CreatePen(c, width, ds, cap))
            {
                // The coordinates are already plot pixels, so only the margin shift and the Y flip
                // apply, and nothing is clipped.
                m_g.DrawLine(p, ScreenX(x1), ScreenY(y1), ScreenX(x2), ScreenY(y2));
            }
        }

        /// <summary>
        /// 線 (値の座標、選択中のスケール)
        /// </summary>
        /// <param name="n">線の番号 (線種は ds で決まる)</param>
        public void Line(float x1, float y1, float x2, float y2, Color c, float width, DashStyle ds, LineCap cap, int n)
        {
            using (Pen p = CreatePen(c, width, ds, cap))
            {
                Line(x1, y1, x2, y2, p);
            }
        }

        /// <summary>
        /// 線 (値の座標、選択中のスケール、描画領域で切り取り)
        /// </summary>
        public void Line(float x1, float y1, float x2, float y2, Pen p)
        {
            // Saving and restoring the graphics state limits the plot-area clip to this one line,
            // so later drawing is not cut to the plot.
            GraphicsState state = m_g.Save();
            m_g.SetClip(PlotArea());
            // Example: scale x 0 to 10 and y 0 to 100, a 400-pixel-high image with top 70, bottom
            // 30, left 50 and plot width 530: the value (5, 50) becomes plot pixel (265, 150) and
            // screen point (315, 220).
            m_g.DrawLine(p, ScreenX(ToPixelX(x1)), ScreenY(ToPixelY(y1)), ScreenX(ToPixelX(x2)), ScreenY(ToPixelY(y2)));
            m_g.Restore(state);
        }

        /// <summary>
        /// 点 (値の座標、選択中のスケール)
        /// </summary>
        /// <param name="size">点の大きさ</param>
        /// <param name="n">形 (1:四角, それ以外:丸)</param>
        public void Plot(int size, float x, float y, Color c, int n)
        {
            // Subtracting half the size centres the square or circle on the value's screen point.
            float sx = ScreenX(ToPixelX(x)) - size / 2f;
            float sy = ScreenY(ToPixelY(y)) - size / 2f;
            GraphicsState state = m_g.Save();
            m_g.SetClip(PlotArea());
            using (SolidBrush b = new SolidBrush(c))
            {
                if (n == 1)
                {
                    m_g.FillRectangle(b, sx, sy, size, size);
                }
                else
                {
                    m_g.FillEllipse(b, sx, sy, size, size);
                }
            }
            m_g.Restore(state);
        }

        /// <summary>
        /// 文字 (描画領域のピクセル座標、文字の上端が y)
        /// </summary>
        /// <param name="align">1:x から左寄せ, 2:x を中心, 3:x から軸までの間に右寄せ</param>
        public void DrawtextPixcel(string s, float x, float y, Color c, Font f, StringFormat sf, int align)
        {
            // Measures with the same StringFormat that is used for drawing, so the width used for
            // alignment matches the drawn text.
            SizeF size = m_g.MeasureString(s, f, new PointF(0, 0), sf);
            float sx;
            switch (align)
            {
                case 2:
                    sx = x - size.Width / 2f;
                    break;
                // Example: a label 30 pixels wide with x = -5 starts at -32 and ends 2 pixels left
                // of the axis; with x = 100 it ends at 100.
                case 3:
                    // 左軸の目盛: x から軸 (0) の手前までに右寄せ
                    sx = ((x < 0) ? -2f : x) - size.Width;
                    break;
                default:
                    sx = x;
                    break;
            }
            using (SolidBrush b = new SolidBrush(c))
            {
                // ScreenY flips y, and DrawString places text below its point, so the top edge of
                // the text sits at plot height y.
                m_g.DrawString(s, f, b, ScreenX(sx), ScreenY(y), sf);
            }
        }

        /// <summary>
        /// 文字 (値の座標、選択中のスケール、文字の左上が (x, y))
        /// </summary>
        /// <param name="frame">枠線も描く</param>
        public void Drawtext(string s, float x, float y, Color c, Font f, StringFormat sf, bool frame)
        {
            // No clip is set on this path, so the text and its frame can extend past the plot area
            // into the margins.
            float sx = ScreenX(ToPixelX(x));
            float sy = ScreenY(ToPixelY(y));
            using (SolidBrush b = new SolidBrush(c))
            {
                m_g.DrawString(s, f, b, sx, sy, sf);
            }
            if (frame)
            {
                SizeF size = m_g.MeasureString(s, f, new PointF(0, 0), sf);
                using (Pen p = new Pen(c))
                {
                    m_g.DrawRectangle(p, sx, sy, size.Width, size.Height);
                }
            }
        }
        #endregion

        #region "座標変換"
        private float[] Scale
        {
            // Any ScaleSelect other than 2 reads the left-axis scale.
            get { return (m_scaleSelect == 2) ? m_scale2 : m_scale1; }
        }

        /// <summary>
        /// X値 → 描画領域のピクセル
        /// </summary>
        private float ToPixelX(float x)
        {
            float[] s = Scale;
            // A zero-width X range maps every value to the plot's left edge instead of dividing by
            // zero.
            if (s[1] == s[0]) { return 0f; }
            return (x - s[0]) / (s[1] - s[0]) * DrawWidth;
        }

        /// <summary>
        /// Y値 → 描画領域のピクセル (上向き)
        /// </summary>
        private float ToPixelY(float y)
        {
            float[] s = Scale;
            // A zero-height Y range maps every value to the plot's bottom edge instead of dividing
            // by zero.
            if (s[3] == s[2]) { return 0f; }
            return (y - s[2]) / (s[3] - s[2]) * DrawHeight;
        }

        /// <summary>
        /// 描画領域のピクセル → 画面の座標
        /// </summary>
        private float ScreenX(float px)
        {
            return m_left + px;
        }

        private float ScreenY(float py)
        {
            // Flips Y: plot pixel 0 lands on the bottom margin line, and DrawHeight lands on the
            // top margin line.
            return m_height - m_bottom - py;
        }

        private RectangleF PlotArea()
        {
            // One extra pixel in width and height keeps lines and points on the right and bottom
            // border pixels, where xmax and ymin map, inside the clip.
            return new RectangleF(m_left, m_top, DrawWidth + 1, DrawHeight + 1);
        }

        private static Pen CreatePen(Color c, float width, DashStyle ds, LineCap cap)
        {
            Pen p = new Pen(c, width);
            p.DashStyle = ds;
            p.StartCap = cap;
            p.EndCap = cap;
            // The caller owns the returned pen and disposes of it.
            return p;
        }
        #endregion

        #region "コントロールの画像"
        /// <summary>
        /// コントロールを子コントロールも含めてビットマップに描く（印刷用）
        /// Mono の Control.DrawToBitmap はそのコントロール自身しか描かないので、Mono では子を奥から順に描き重ねる。
        /// </summary>
        public static void DrawControlToBitmap(Control c, Bitmap bmp, Rectangle rect)
        {
            // The Mono.Runtime type exists only under Mono, so on other runtimes the control's own
            // DrawToBitmap handles children.
            if (Type.GetType("Mono.Runtime") == null)
            {
                c.DrawToBitmap(bmp, rect);
                return;
            }
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Clipping to rect keeps all of the recursive painting inside the target area of
                // the bitmap.
                g.SetClip(rect);
                PaintControl(c, g, rect.Location);
            }
        }

        /// <summary>
        /// コントロールの背景と内容を (x, y) に描き、子コントロールを続けて描く
        /// </summary>
        private static void PaintControl(Control c, Graphics g, Point p)
        {
            GraphicsState state = g.Save();
            // Translating moves the origin to the control's position, so its paint code can draw
            // in its own coordinates, and the intersected clip keeps that drawing within its
            // bounds.
            g.TranslateTransform(p.X, p.Y);
            g.IntersectClip(new Rectangle(0, 0, c.Width, c.Height));
            PaintEventArgs pe = new PaintEventArgs(g, new Rectangle(0, 0, c.Width, c.Height));
            // OnPaintBackground and OnPaint are protected, so they are invoked through reflection,
            // background first, with a PaintEventArgs covering the whole control.
            typeof(Control).GetMethod("OnPaintBackground", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { pe });
            typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { pe });
            // Restoring resets the transform and clip before the children are drawn, because each
            // child call builds its own absolute offset from p.
            g.Restore(state);

            // Controls[0] が最前面なので、後ろから描く
            for (int i = c.Controls.Count - 1; i >= 0; i--)
            {
                Control child = c.Controls[i];
                if (child.Visible)
                {
                    // The child's Left and Top are added to the parent's offset, so nested
                    // controls land at their absolute position in the bitmap; hidden children are
                    // skipped along with all their descendants.
                    PaintControl(child, g, new Point(p.X + child.Left, p.Y + child.Top));
                }
            }
        }
        #endregion
    }
}
