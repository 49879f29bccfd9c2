/*
 * Shows the program's information dialog: the designer code lays out a logo, a panel of labels and
 * a link label on top of the inherited close-button form. The constructor then fills the labels at
 * run time and turns parts of the address text into clickable links. A link click opens whatever
 * target was stored in that link.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Lanbevex;

using SelreLin;

#endregion

namespace Lanbevex.VaStd {
	
  //{{ CONSTRUCTOR, DESTRUCTOR, OVERRIDE METHODS, EVENT HANDLERS 
  public class frmInfoSu : Lanbevex.VaStd.frmStdChiudi {

    //{{ KERNEL - Fields declaration
		private System.ComponentModel.IContainer components;
    private PictureBox picLogo;
    private Panel pnlInfo;
    private Label lblNomeApplicazione;
    private LinkLabel lnkWeb;
    private Label lblCliente;
    private Label lblVersione;
		
		
    //{{ KERNEL - Constructor, Destructor, Private Fields
    public frmInfoSu() {
      
			// Must run before the links are added, because each link's start is found by searching
			// the text that the designer assigns to lnkWeb.
			InitializeComponent();
      //{{ MANUAL - Agganci
      this.lnkWeb.Links.Add(this.lnkWeb.Text.IndexOf("www.software.example"), 20, "http:\\\\www.software.example");
      this.lnkWeb.Links.Add(this.lnkWeb.Text.IndexOf("info@software.example"), 29, "mailto:info@software.example");
      this.lblNomeApplicazione.Text = "Nome applicazione: " + System.Windows.Forms.Application.ProductName;
      this.lblVersione.Text = "Versione: " + System.Windows.Forms.Application.ProductVersion;
      // Overwrites the designer placeholder "Cliente:" with the value of clsChiave.Cliente.
      this.lblCliente.Text = clsChiave.Cliente;
    }
    //}}
    private void lnkWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      //{{ METHODS - Manual - Metodi di ... Collegamento con un sito web
      this.lnkWeb.Links[this.lnkWeb.Links.IndexOf(e.Link)].Visited = true;
      // Hands the stored link data to the shell, so the system's default handler for that target
      // opens it.
      System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
      //}}
    }
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInfoSu));
      this.picLogo = new System.Windows.Forms.PictureBox();
      this.pnlInfo = new System.Windows.Forms.Panel();
      this.lnkWeb = new System.Windows.Forms.LinkLabel();
      this.lblCliente = new System.Windows.Forms.Label();
      this.lblVersione = new System.Windows.Forms.Label();
      this.lblNomeApplicazione = new System.Windows.Forms.Label();
      this.pnlPulsanti.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
      this.pnlInfo.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlPulsanti
      // 
      this.pnlPulsanti.Location = new System.Drawing.Point(0, 176);
      this.pnlPulsanti.Size = new System.Drawing.Size(501, 26);
      // 
      // btnChiudi
      // 
      this.btnChiudi.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.btnChiudi.Location = new System.Drawing.Point(423, 1);
      // 
      // picLogo
      // 
      this.picLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picLogo.BackgroundImage")));
      this.picLogo.Dock = System.Windows.Forms.DockStyle.Left;
      this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
      this.picLogo.Location = new System.Drawing.Point(0, 0);
      this.picLogo.Name = "picLogo";
      this.picLogo.Size = new System.Drawing.Size(134, 176);
      this.picLogo.TabIndex = 1;
      this.picLogo.TabStop = false;
      // 
      // pnlInfo
      // 
      this.pnlInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlInfo.BackgroundImage")));
      this.pnlInfo.Controls.Add(this.lnkWeb);
      this.pnlInfo.Controls.Add(this.lblCliente);
      this.pnlInfo.Controls.Add(this.lblVersione);
      this.pnlInfo.Controls.Add(this.lblNomeApplicazione);
      this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlInfo.Location = new System.Drawing.Point(134, 0);
      this.pnlInfo.Name = "pnlInfo";
      this.pnlInfo.Size = new System.Drawing.Size(367, 176);
      this.pnlInfo.TabIndex = 2;
      // 
      // lnkWeb
      // 
      this.lnkWeb.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.lnkWeb.Location = new System.Drawing.Point(3, 115);
      this.lnkWeb.Name = "lnkWeb";
      this.lnkWeb.Size = new System.Drawing.Size(361, 53);
      this.lnkWeb.TabIndex = 5;
      this.lnkWeb.TabStop = true;
      this.lnkWeb.Text = "Via Esempio, 1 - 00000 - Cittadina - XX \nweb: www.software.example\ne-mail: " +
        "info@software.example";
      this.lnkWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWeb_LinkClicked);
      // 
      // lblCliente
      // 
      this.lblCliente.Location = new System.Drawing.Point(3, 49);
      this.lblCliente.Name = "lblCliente";
      this.lblCliente.Size = new System.Drawing.Size(361, 44);
      this.lblCliente.TabIndex = 4;
      this.lblCliente.Text = "Cliente:";
      // 
      // lblVersione
      // 
      this.lblVersione.Location = new System.Drawing.Point(3, 29);
      this.lblVersione.Name = "lblVersione";
      this.lblVersione.Size = new System.Drawing.Size(361, 19);
      this.lblVersione.TabIndex = 3;
      this.lblVersione.Text = "Versione:";
      // 
      // lblNomeApplicazione
      // 
      this.lblNomeApplicazione.Location = new System.Drawing.Point(3, 9);
      this.lblNomeApplicazione.Name = "lblNomeApplicazione";
      this.lblNomeApplicazione.Size = new System.Drawing.Size(361, 19);
      this.lblNomeApplicazione.TabIndex = 0;
      this.lblNomeApplicazione.Text = "Nome applicazione:";
      // 
      // frmInfoSu
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(501, 202);
      this.Controls.Add(this.pnlInfo);
      this.Controls.Add(this.picLogo);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmInfoSu";
      this.Text = "Informazioni";
      this.Controls.SetChildIndex(this.pnlPulsanti, 0);
      this.Controls.SetChildIndex(this.picLogo, 0);
      this.Controls.SetChildIndex(this.pnlInfo, 0);
      this.pnlPulsanti.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
      this.pnlInfo.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
  //}}
}
