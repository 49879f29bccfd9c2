/*
 * Resizes the image in the attached box to a typed width and height, and rotates it by 90° or
 * flips it. The two text boxes hold either an unsigned integer or nothing. Every text change and
 * every image change rechecks in ParametriModificati whether Ridimensiona is enabled, while the
 * rotate and flip buttons call the box directly.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace Lanbevex.VaStd
{
	public class irdImageToolStripTool2 : irdImageToolStripStdTool
	{
		#region Dispose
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
		#endregion

		#region Variabili di form
		private ToolStripTextBox stxtWidth;
		private ToolStripTextBox stxtHeight;
		private ToolStripLabel slblAltezza;
		private ToolStripButton sbtnRidimensiona;
		private ToolStripLabel slblLarghezza;
		private ToolStripSeparator sSeparatore1;
		private ToolStripButton sbtnRuotaAntiorario;
		private ToolStripButton sbtnCapovolgiVerticalmente;
		private ToolStripButton sbtnCapovolgiOrizzontalmente;
		private ToolStripButton sbtnRuotaOrario;
		#endregion

	
		#region Costruttore

		
		public irdImageToolStripTool2()
		{
			InitializeComponent();
			// The defaults are set before TextChanged is wired, so they trigger no check;
			// ParametriModificati also copes with a missing box.
			stxtWidth.Text = "800";
			stxtHeight.Text = "600";
			stxtWidth.TextChanged += new EventHandler(stxtWidth_TextChanged);
			stxtHeight.TextChanged += new EventHandler(stxtHeight_TextChanged);
			sbtnRidimensiona.Click += new EventHandler(sbtnRidimensiona_Click);

			sbtnRuotaOrario.Click += new EventHandler(sbtnRuotaOrario_Click);
			sbtnRuotaAntiorario.Click += new EventHandler(sbtnRuotaAntiorario_Click);
			sbtnCapovolgiOrizzontalmente.Click += new EventHandler(sbtnCapovolgiOrizzontalmente_Click);
			sbtnCapovolgiVerticalmente.Click += new EventHandler(sbtnCapovolgiVerticalmente_Click);

			ImageBoxChanged += new ImageBoxChangeEventHandler(irdImageToolStripTool2_ImageBoxChanged);
		}

		private void sbtnCapovolgiVerticalmente_Click(object sender, EventArgs e)
		{
			imgBox.CapovolgiVerticalmente();
		}

		private void sbtnCapovolgiOrizzontalmente_Click(object sender, EventArgs e)
		{
			imgBox.CapovolgiOrizzontalmente();
		}

		private void sbtnRuotaAntiorario_Click(object sender, EventArgs e)
		{
			imgBox.RuotaSensoAntiorario();
		}

		private void sbtnRuotaOrario_Click(object sender, EventArgs e)
		{
			imgBox.RuotaSensoOrario();
		}
		#endregion

		#region Eventi immagine
		private	void irdImageToolStripTool2_ImageBoxChanged(object sender, EventArgs e)
		{
			// Runs after the StdTool handler that enables every item, so Ridimensiona is turned
			// back off when the sizes or the bitmap are not usable.
			imgBox.ImageChanged += new irdImageBox.ImageChangedEventHandler(imgBox_ImageChanged);
		}

		private void imgBox_ImageChanged(object sender, EventArgs e)
		{
			ParametriModificati();
		}
		#endregion

		#region Proprietà

		[System.ComponentModel.Description("Larghezza proposta per ridimensionare l'immagine")]
		[System.ComponentModel.Category("lanbevex")]
		[System.ComponentModel.DefaultValue(800)]
		public uint ResizeWidth
		{
			// Empty or invalid text reads as 0, because TryParse sets its out value to 0 when it
			// fails.
			get
			{
				uint sParametroUint=0;
				uint.TryParse(stxtWidth.Text, out sParametroUint);
				return sParametroUint;
			}
			set
			{
				stxtWidth.Text = value.ToString();
			}
		}

		[System.ComponentModel.Description("Altezza proposta per ridimensionare l'immagine")]
		[System.ComponentModel.Category("lanbevex")]
		[System.ComponentModel.DefaultValue(600)]
		public uint ResizeHeight
		{
			get
			{
				uint sParametroUint = 0;
				uint.TryParse(stxtHeight.Text, out sParametroUint);
				return sParametroUint;
			}
			set
			{
				stxtHeight.Text = value.ToString();
			}
		}
		#endregion

		#region Eventi pulsanti

		private void sbtnRidimensiona_Click(object sender, EventArgs e)
		{
			// uint.Parse relies on ParametriModificati, which enables this button only when both
			// texts parse to values above 0.
			imgBox.Ridimensiona(uint.Parse(stxtWidth.Text), uint.Parse(stxtHeight.Text));
		}

		private void stxtHeight_TextChanged(object sender, EventArgs e)
		{
			uint sParametroUint;
			// Non-empty text that is not an unsigned integer, such as "80x" or "-5", is cleared;
			// that assignment raises TextChanged again, which sees empty text and only rechecks.
			// Empty text is allowed so the user can retype.
			if (stxtHeight.Text != "" && !uint.TryParse(stxtHeight.Text, out sParametroUint))
			{
				stxtHeight.Text = "";
			}
			ParametriModificati();
		}

		private void stxtWidth_TextChanged(object sender, EventArgs e)
		{
			uint sParametroUint;
			if (stxtWidth.Text != "" && !uint.TryParse(stxtWidth.Text, out sParametroUint))
			{
				stxtWidth.Text = "";
			}
			ParametriModificati();
		}
		#endregion

		private void ParametriModificati()
		{
			uint sParametroUint;
			// Needs a box with a bitmap and both sizes above 0, so a width of "0" or an empty
			// height disables the button; uint.Parse cannot throw once TryParse has succeeded.
			if (imgBox != null && imgBox.IrdBitmap != null && imgBox.IrdBitmap.Bitmap != null && uint.TryParse(stxtHeight.Text, out sParametroUint) && uint.Parse(stxtHeight.Text) > 0 
				&& uint.TryParse(stxtWidth.Text, out sParametroUint) && uint.Parse(stxtWidth.Text) > 0
				&& imgBox.IrdBitmap != null)
			{
				sbtnRidimensiona.Enabled = true;
			}
			else
			{
				sbtnRidimensiona.Enabled = false;
			}
		}

		#region Codice generato dalla finestra di disegno
		private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(irdImageToolStripTool2));
			this.slblLarghezza = new System.Windows.Forms.ToolStripLabel();
			this.stxtWidth = new System.Windows.Forms.ToolStripTextBox();
			this.stxtHeight = new System.Windows.Forms.ToolStripTextBox();
			this.slblAltezza = new System.Windows.Forms.ToolStripLabel();
			this.sbtnRidimensiona = new System.Windows.Forms.ToolStripButton();
			this.sSeparatore1 = new System.Windows.Forms.ToolStripSeparator();
			this.sbtnRuotaAntiorario = new System.Windows.Forms.ToolStripButton();
			this.sbtnCapovolgiVerticalmente = new System.Windows.Forms.ToolStripButton();
			this.sbtnCapovolgiOrizzontalmente = new System.Windows.Forms.ToolStripButton();
			this.sbtnRuotaOrario = new System.Windows.Forms.ToolStripButton();
			this.SuspendLayout();
			// 
			// slblLarghezza
			// 
			this.slblLarghezza.Image = ((System.Drawing.Image)(resources.GetObject("slblLarghezza.Image")));
			this.slblLarghezza.Name = "slblLarghezza";
			this.slblLarghezza.Size = new System.Drawing.Size(16, 22);
			// 
			// stxtWidth
			// 
			this.stxtWidth.Name = "stxtWidth";
			this.stxtWidth.Size = new System.Drawing.Size(40, 25);
			this.stxtWidth.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.stxtWidth.ToolTipText = "Larghezza per ridimensionamento";
			// 
			// stxtHeight
			// 
			this.stxtHeight.Name = "stxtHeight";
			this.stxtHeight.Size = new System.Drawing.Size(40, 21);
			this.stxtHeight.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.stxtHeight.ToolTipText = "Altezza per ridimensionamento";
			// 
			// slblAltezza
			// 
			this.slblAltezza.Image = ((System.Drawing.Image)(resources.GetObject("slblAltezza.Image")));
			this.slblAltezza.Name = "slblAltezza";
			this.slblAltezza.Size = new System.Drawing.Size(16, 16);
			// 
			// sbtnRidimensiona
			// 
			this.sbtnRidimensiona.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.sbtnRidimensiona.Image = ((System.Drawing.Image)(resources.GetObject("sbtnRidimensiona.Image")));
			this.sbtnRidimensiona.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sbtnRidimensiona.Name = "sbtnRidimensiona";
			this.sbtnRidimensiona.Size = new System.Drawing.Size(23, 20);
			this.sbtnRidimensiona.Text = "Ridimensiona";
			// 
			// sSeparatore1
			// 
			this.sSeparatore1.Name = "sSeparatore1";
			this.sSeparatore1.Size = new System.Drawing.Size(6, 6);
			// 
			// sbtnRuotaAntiorario
			// 
			this.sbtnRuotaAntiorario.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.sbtnRuotaAntiorario.Image = ((System.Drawing.Image)(resources.GetObject("sbtnRuotaAntiorario.Image")));
			this.sbtnRuotaAntiorario.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sbtnRuotaAntiorario.Name = "sbtnRuotaAntiorario";
			this.sbtnRuotaAntiorario.Size = new System.Drawing.Size(23, 20);
			this.sbtnRuotaAntiorario.ToolTipText = "Ruota di 90° in senso antiorario";
			// 
			// sbtnCapovolgiVerticalmente
			// 
			this.sbtnCapovolgiVerticalmente.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.sbtnCapovolgiVerticalmente.Image = ((System.Drawing.Image)(resources.GetObject("sbtnCapovolgiVerticalmente.Image")));
			this.sbtnCapovolgiVerticalmente.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sbtnCapovolgiVerticalmente.Name = "sbtnCapovolgiVerticalmente";
			this.sbtnCapovolgiVerticalmente.Size = new System.Drawing.Size(23, 20);
			this.sbtnCapovolgiVerticalmente.ToolTipText = "Capovolge l\'immagine verticalmente";
			// 
			// sbtnCapovolgiOrizzontalmente
			// 
			this.sbtnCapovolgiOrizzontalmente.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.sbtnCapovolgiOrizzontalmente.Image = ((System.Drawing.Image)(resources.GetObject("sbtnCapovolgiOrizzontalmente.Image")));
			this.sbtnCapovolgiOrizzontalmente.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sbtnCapovolgiOrizzontalmente.Name = "sbtnCapovolgiOrizzontalmente";
			this.sbtnCapovolgiOrizzontalmente.Size = new System.Drawing.Size(23, 20);
			this.sbtnCapovolgiOrizzontalmente.ToolTipText = "Capovolge l\'immagine orizzontalmente";
			// 
			// sbtnRuotaOrario
			// 
			this.sbtnRuotaOrario.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.sbtnRuotaOrario.Image = ((System.Drawing.Image)(resources.GetObject("sbtnRuotaOrario.Image")));
			this.sbtnRuotaOrario.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sbtnRuotaOrario.Name = "sbtnRuotaOrario";
			this.sbtnRuotaOrario.Size = new System.Drawing.Size(23, 20);
			this.sbtnRuotaOrario.ToolTipText = "Ruota di 90° in senso orario";
			// 
			// irdImageToolStripTool2
			// 
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slblLarghezza,
            this.stxtWidth,
            this.slblAltezza,
            this.stxtHeight,
            this.sbtnRidimensiona,
            this.sSeparatore1,
            this.sbtnRuotaOrario,
            this.sbtnRuotaAntiorario,
            this.sbtnCapovolgiVerticalmente,
            this.sbtnCapovolgiOrizzontalmente});
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion
	}
}
