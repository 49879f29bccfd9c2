/*
 * Lets a PictureBox sit in a ToolStrip or StatusStrip as a tool-strip item. A static factory
 * builds the picture control, and a typed property exposes it.
 */
namespace Lanbevex.VaStd
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    [DesignerCategory("code"), ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class irdToolStripPicture : ToolStripControlHost
    {
        private IContainer components;

        public irdToolStripPicture() : base(CreateControlInstance())
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This is static because it runs inside the base constructor call, before the instance
        /// exists. The fixed 22-pixel height with StretchImage scales any image to fit the strip
        /// row.
        /// </summary>
        private static Control CreateControlInstance()
        {
            return new PictureBox
            {
                AutoSize = false,
                Top = 1,
                Height = 22,
                BorderStyle = BorderStyle.Fixed3D,
                SizeMode = PictureBoxSizeMode.StretchImage
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        public PictureBox PictureBox
        {
            get
            {
                // Casts the hosted control back to the PictureBox that CreateControlInstance
                // built.
                return (this.Control as PictureBox);
            }
        }
    }
}
