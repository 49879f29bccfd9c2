/*
 * Adds four text-only edge-detection buttons to the inherited image tool strip, and each one
 * forwards its click to a method of the current imgBox. InitializeComponent creates the buttons
 * disabled and leaves the Hough button hidden. After that, the constructor attaches the click
 * handlers. It also listens for the strip's ImageBoxChanged event so that it can subscribe to the
 * ImageLoad event of each newly assigned image box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lanbevex.VaStd {
  public class irdImageToolStripEdge : irdImageToolStripStdTool {

    #region VADD Variabili spostate
    #endregion
    private ToolStripButton sbtnEdgeDetectionQuick;
    private ToolStripButton sbtnEdgeDetectionDifference;
    private ToolStripButton sbtnEdgeDetectionDifference2;
    private ToolStripButton sbtnTrasformataDiHough;

    #region Inizializzazione
    public irdImageToolStripEdge() {

      InitializeComponent();

      #region VADD Assegnazioni eventhondlers delle toolstrip locali
      // The buttons exist only after InitializeComponent, so the handlers must be attached after
      // that call.
      this.sbtnEdgeDetectionQuick.Click += new System.EventHandler(this.sbtnEdgeDetectionQuick_Click);
      this.sbtnEdgeDetectionDifference.Click += new System.EventHandler(this.sbtnEdgeDetectionDifference_Click);
      this.sbtnEdgeDetectionDifference2.Click += new System.EventHandler(this.sbtnEdgeDetectionDifference2_Click);
      this.sbtnTrasformataDiHough.Click += new System.EventHandler(this.sbtnTrasformataDiHough_Click);
      // Eventhandler su cambio imgbox
      this.ImageBoxChanged += new irdImageToolStripStd.ImageBoxChangeEventHandler(this.irdImageToolStripEdge_ImageBoxChanged);
      #endregion

      #region VADD Codice di inizializzazione aggiunto manualmente
      #endregion
    }

    #region VADD Eventhandlers spostati
    #endregion
    private void irdImageToolStripEdge_ImageBoxChanged(object sender, EventArgs e) {
      // Subscribes on the image box that is current when the event fires, so each change of box
      // adds one more subscription.
      imgBox.ImageLoad += new irdImageBox.ImageLoadEventHandler(imgBox_ImageLoad);
    }

    private void imgBox_ImageLoad(object sender, EventArgs e) {
    }
    #endregion

    #region EdgeDetectionsQuick
    private void sbtnEdgeDetectionQuick_Click(object sender, EventArgs e) {
      imgBox.EdgeDetectionQuick();
    }
    #endregion

    #region EdgeDetectionDifference
    private void sbtnEdgeDetectionDifference_Click(object sender, EventArgs e) {
      imgBox.EdgeDetectionDifference();
    }
    #endregion

    #region EdgeDetectionDifference2
    private void sbtnEdgeDetectionDifference2_Click(object sender, EventArgs e) {
      // Unlike the other two detections, this one is always called with the fixed argument 80.
      imgBox.EdgeDetectionDifference2(80);
    }
    #endregion

    #region EdgeDetectionHought
    private void sbtnTrasformataDiHough_Click(object sender, EventArgs e) {
      imgBox.TrasformataHough();
    }
    #endregion

    #region VADD Toolstrip locali
    // tuttioggetti delle toolstrip locali

		protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
	/// <summary>
	/// Creates the four buttons with Enabled set to false, hides the Hough button, and appends them
	/// in this order after the items the base strip already holds.
	/// </summary>
	private void InitializeComponent()
	{
      this.sbtnEdgeDetectionQuick = new System.Windows.Forms.ToolStripButton();
      this.sbtnEdgeDetectionDifference = new System.Windows.Forms.ToolStripButton();
      this.sbtnEdgeDetectionDifference2 = new System.Windows.Forms.ToolStripButton();
      this.sbtnTrasformataDiHough = new System.Windows.Forms.ToolStripButton();
      this.SuspendLayout();
      // 
      // sbtnEdgeDetectionQuick
      // 
      this.sbtnEdgeDetectionQuick.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.sbtnEdgeDetectionQuick.Enabled = false;
      this.sbtnEdgeDetectionQuick.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.sbtnEdgeDetectionQuick.Name = "sbtnEdgeDetectionQuick";
      this.sbtnEdgeDetectionQuick.Size = new System.Drawing.Size(32, 22);
      this.sbtnEdgeDetectionQuick.Text = "EDQ";
      this.sbtnEdgeDetectionQuick.ToolTipText = "Edge Detection Q";
      // 
      // sbtnEdgeDetectionDifference
      // 
      this.sbtnEdgeDetectionDifference.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.sbtnEdgeDetectionDifference.Enabled = false;
      this.sbtnEdgeDetectionDifference.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.sbtnEdgeDetectionDifference.Name = "sbtnEdgeDetectionDifference";
      this.sbtnEdgeDetectionDifference.Size = new System.Drawing.Size(31, 22);
      this.sbtnEdgeDetectionDifference.Text = "EDD";
      this.sbtnEdgeDetectionDifference.ToolTipText = "Edge Detection D";
      // 
      // sbtnEdgeDetectionDifference2
      // 
      this.sbtnEdgeDetectionDifference2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.sbtnEdgeDetectionDifference2.Enabled = false;
      this.sbtnEdgeDetectionDifference2.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.sbtnEdgeDetectionDifference2.Name = "sbtnEdgeDetectionDifference2";
      this.sbtnEdgeDetectionDifference2.Size = new System.Drawing.Size(37, 17);
      this.sbtnEdgeDetectionDifference2.Text = "EDD2";
      this.sbtnEdgeDetectionDifference2.ToolTipText = "Edge Detection D2";
	  
      // 
      // sbtnTrasformataDiHough
      // 
      this.sbtnTrasformataDiHough.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.sbtnTrasformataDiHough.Enabled = false;
      this.sbtnTrasformataDiHough.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.sbtnTrasformataDiHough.Name = "sbtnTrasformataDiHough";
      this.sbtnTrasformataDiHough.Size = new System.Drawing.Size(23, 23);
      this.sbtnTrasformataDiHough.Text = "TH";
      this.sbtnTrasformataDiHough.Visible = false;
      // 
      // irdImageToolStrip
      // 
      this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
	  	  this.sbtnEdgeDetectionQuick,
		  this.sbtnEdgeDetectionDifference,
		  this.sbtnEdgeDetectionDifference2,
          this.sbtnTrasformataDiHough});
      this.ResumeLayout(false);
	}
    #endregion

    #endregion
  }
}
