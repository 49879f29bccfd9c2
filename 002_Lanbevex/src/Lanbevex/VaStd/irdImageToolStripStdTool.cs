/*
 * Base toolbar for tools that act on an attached irdImageBox: each item is disabled as it is
 * added, and each image change in the box enables all items when the box holds a bitmap and
 * disables them otherwise.
 */
using System;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    public class irdImageToolStripStdTool : irdImageToolStripStd
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // irdImageToolStripStdTool
            // 
            this.ItemAdded += new ToolStripItemEventHandler(irdImageToolStripStdTool_ItemAdded);
            this.ResumeLayout(false);
        }

        public irdImageToolStripStdTool()
        {
            InitializeComponent();
            // Attached in the constructor, so this handler runs before the ones that derived
            // strips attach later, and its ImageChanged handler comes before theirs.
            ImageBoxChanged += new ImageBoxChangeEventHandler(irdImageToolStripStdTool_ImageBoxChanged);
        }

        private void irdImageToolStripStdTool_ImageBoxChanged(object sender, EventArgs e)
        {
            // Runs only for a box; assigning the same box again attaches a second handler.
            imgBox.ImageChanged += new irdImageBox.ImageChangedEventHandler(imgBox_ImageChanged);
        }

        private void imgBox_ImageChanged(object sender, EventArgs e)
        {
            if (imgBox.IrdBitmap != null && imgBox.IrdBitmap.Bitmap != null)
            {
                AbilitaPulsanti(true);
            }
            else
            {
                AbilitaPulsanti(false);
            }
        }

        /// <summary>
        /// Reaches labels and text boxes as well as buttons; derived strips' later handlers disable
        /// again whatever must wait.
        /// </summary>
        protected void AbilitaPulsanti(bool valore)
        {
            foreach (ToolStripItem sTsi in Items)
            {
                sTsi.Enabled = valore;
            }
        }

        private void irdImageToolStripStdTool_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
            e.Item.Enabled = false;
        }
    }
}
