/*
 * A DataGrid text column that paints an integer cell as a progress display in three styles. Values
 * up to 1 get a light red cell with dark red text, 2 to 99 get a blue gradient bar over part of a
 * white cell, and 100 or more get a full green gradient with white text. A null value paints
 * nothing, and any exception while painting is swallowed.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MivaLor
{
    public class asDataGridColoredTextBoxColumn : DataGridTextBoxColumn
    {
        #region metodi
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            try
            {
                object objValue = GetColumnValueAtRow(source, rowNum);
                if (objValue != null)
                {
                    // The white cell is painted first so the part to the right of a partial bar
                    // stays white.
                    base.Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Black, alignToRight);
                    // Only a boxed int passes this cast; any other value throws, and the empty
                    // catch keeps whatever was painted so far.
                    int progress = (int)objValue;
                    if (progress <= 1)
                    {
                        // The brushes passed in are replaced in every branch, so the grid's own
                        // colours are never used for valued cells.
                        backBrush = new SolidBrush(Color.FromArgb(255, 225, 225));
                        foreBrush = new SolidBrush(Color.DarkRed);
                        base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
                    }
                    else if (progress > 1 && progress < 100)
                    {
                        // The bar width is proportional to the value: a 200-pixel cell at 40 gets
                        // an 80-pixel bar, while the gradient is still laid out over the whole
                        // cell.
                        Rectangle rettangoloBarra = new Rectangle(bounds.X, bounds.Y, bounds.Width * progress / 100, bounds.Height);
                        backBrush = new LinearGradientBrush(bounds, Color.FromArgb(200, 200, 255), Color.FromArgb(20, 20, 128), LinearGradientMode.BackwardDiagonal);
                        foreBrush = new SolidBrush(Color.FromArgb(225, 225, 0));
                        base.Paint(g, rettangoloBarra, source, rowNum, backBrush, foreBrush, alignToRight);
                    }
                    else
                    {
                        backBrush = new LinearGradientBrush(bounds, Color.FromArgb(200, 255, 200), Color.FromArgb(20, 128, 20), LinearGradientMode.BackwardDiagonal);
                        foreBrush = new SolidBrush(Color.White);
                        base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
                    }
                    // Every branch made its own brushes.
                    backBrush.Dispose();
                    foreBrush.Dispose();
                }
            }
            catch { }
        }
        #endregion
    }
}
