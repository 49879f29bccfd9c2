using System;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Base toolbar bound to one irdImageBox; subclasses hook that box's events when
    /// ImageBoxChanged fires.
    /// </summary>
    public class irdImageToolStripStd : ToolStrip
    {
        public delegate void ImageBoxChangeEventHandler(object sender, EventArgs e);

        protected internal irdImageBox imgBox;
        protected internal System.ComponentModel.IContainer components;
        /// <summary>
        /// Backing delegate for ImageBoxChanged; add and remove are synchronized so concurrent
        /// subscriptions do not lose handlers.
        /// </summary>
        private ImageBoxChangeEventHandler ImageBoxChangedEvent;
        [System.ComponentModel.Description("Occorre alla modifica dell'ImageBox associato")]
        [System.ComponentModel.Category("lanbevex")]
        public event ImageBoxChangeEventHandler ImageBoxChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                ImageBoxChangedEvent += value;
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                ImageBoxChangedEvent -= value;
            }
        }

        public irdImageToolStripStd()
        {
            InitializeComponent();
        }

        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Description("Indica se la finestra indicata deve essere aperta al click sul menu")]
        [System.ComponentModel.Category("lanbevex")]
        public irdImageBox IrdImageBox
        {
            get
            {
                return imgBox;
            }
            // Every assignment of a box raises ImageBoxChanged, even for the same box, so
            // subscribers run again each time; null only unbinds the strip.
            set
            {
                imgBox = value;
                // The items start disabled in the designer: an image in the box enables them, and
                // the strips' own handlers, which run after this one, disable what must wait.
                if (imgBox != null) imgBox.ImageChanged += delegate { if (imgBox.ViewedImage != null) foreach (ToolStripItem i in Items) i.Enabled = true; };
                if (imgBox != null) OnImageBoxChange();
            }
        }

        /// <summary>
        /// Raised only when at least one handler is attached.
        /// </summary>
        protected void OnImageBoxChange()
        {
            if (ImageBoxChangedEvent != null)
            {
                ImageBoxChangedEvent(this, new System.EventArgs());
            }
        }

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
            // irdImageToolStripStd
            // 
            this.ResumeLayout(false);

        }
    }
}
