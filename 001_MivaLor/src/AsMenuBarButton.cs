/*
 * A Button with a hand cursor that clips itself to a rounded rectangle and draws a thin rounded
 * border in its ForeColor while focused or hovered. The focus and mouse overrides only flip
 * DisegnaBordo and invalidate, so OnPaint draws the current state on the next repaint.
 * RettangoloSmussato gives the shape for both the border and the clip region.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MivaLor
{
    public class AsMenuBarButton : Button
    {
        /// <summary>
        /// The border flag is set on focus gain and mouse enter and cleared on focus loss and mouse
        /// leave. The last of these events wins, so moving the mouse away hides the border even
        /// while the button keeps focus.
        /// </summary>
        private bool DisegnaBordo;
        public AsMenuBarButton()
        {
            base.Cursor = Cursors.Hand;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (base.Controls != null))
            {
                // Count is read once because disposing a child removes it from Controls, so each
                // pass disposes whatever is now at index 0.
                int count = base.Controls.Count;
                for (int i = 0; i < count; i++)
                {
                    base.Controls[0].Dispose();
                }
            }
            base.Dispose(disposing);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.DisegnaBordo)
            {
                // The border sits 3 pixels in and the clip region 2 pixels in, so the pen stays
                // inside the visible shape. For an 80x24 button the border is (3,3,74,18) and the
                // region (2,2,76,20).
                Rectangle rettangoloCircoscritto = new Rectangle(3, 3, this.Width - 6, this.Height - 6);
                using (Pen penna = new Pen(this.ForeColor, 1f))
                using (GraphicsPath contorno = this.RettangoloSmussato(rettangoloCircoscritto, 2))
                    e.Graphics.DrawPath(penna, contorno);
            }
            // The region is rebuilt on every paint so it follows the current size.
            base.Region = new Region(this.RettangoloSmussato(new Rectangle(2, 2, (this.Width - 4), (this.Height - 4)), 2));
        }
        protected override void OnGotFocus(EventArgs e)
        {
            this.DisegnaBordo = true;
            this.Invalidate();
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            this.DisegnaBordo = false;
            this.Invalidate();
            base.OnLostFocus(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            this.DisegnaBordo = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            this.DisegnaBordo = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// Builds a closed path with rounded corners of radius raggio. A radius below 1 yields
        /// a plain rectangle.
        /// </summary>
        private GraphicsPath RettangoloSmussato(Rectangle rettangoloCircoscritto, int raggio)
        {
            GraphicsPath path = new GraphicsPath();
            if (raggio >= 1)
            {
                path.AddArc(new Rectangle(rettangoloCircoscritto.Left, rettangoloCircoscritto.Top, raggio * 2, raggio * 2), 180f, 90f);
                path.AddArc(new Rectangle((rettangoloCircoscritto.Right - raggio * 2) - 1, rettangoloCircoscritto.Top, raggio * 2, raggio * 2), 270f, 90f);
                path.AddArc(new Rectangle((rettangoloCircoscritto.Right - raggio * 2) - 1, (rettangoloCircoscritto.Bottom - raggio * 2) - 1, raggio * 2, raggio * 2), 0f, 90f);
                path.AddArc(new Rectangle(rettangoloCircoscritto.Left, (rettangoloCircoscritto.Bottom - raggio * 2) - 1, raggio * 2, raggio * 2), 90f, 90f);
                path.CloseFigure();
            }
            else
            {
                path.AddRectangle(rettangoloCircoscritto);
            }
            return path;
        }
    }
}
