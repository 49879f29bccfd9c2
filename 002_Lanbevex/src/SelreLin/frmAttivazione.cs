/*
 * Shows a borderless activation dialog filled in with the machine identifier, customer and product
 * name. It returns the typed code, the expiry and the demo choice through read-only properties. A
 * link emails a request built from the displayed fields. While the demo box is checked, the code
 * panel is disabled. With no title bar, the top panel, toolbar and title label move the window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SelreLin;



namespace SelreLin
{
	public class frmAttivazione : Lanbevex.VaStd.frmStdOkAnnulla
	{
		/// <summary>
		/// Pointer offset inside the pressed control. It is recorded on mouse down and subtracted
		/// on mouse up so that this point stays under the pointer.
		/// </summary>
		private Int32 DeltaX;
		private Int32 DeltaY;
		protected System.Windows.Forms.Panel pnlBottoni;
        private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.ImageList imlTlbFinestra;
		private System.Windows.Forms.ToolBar tlbFinestra;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton tbtnChiudi;
		private System.Windows.Forms.Label lblCliente;
		private System.Windows.Forms.TextBox txtCodiceAttivazione;
		private System.Windows.Forms.Label lblIdentificativoMacchina;
		private System.Windows.Forms.TextBox txtIdMacchina;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel pnlTitolo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtCliente;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlChiudi;
		private System.Windows.Forms.LinkLabel lnkInviaRichiesta;
		private System.Windows.Forms.Label lblDataScadenza;
		private System.Windows.Forms.CheckBox chkScadenza;
		private System.Windows.Forms.DateTimePicker dtScadenza;
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.TextBox txtProdotto;
		private System.Windows.Forms.Label lblProdotto;
		private System.Windows.Forms.CheckBox chkDemo;
		private System.Windows.Forms.Label lblDemo;
		private System.Windows.Forms.Panel pnlCodiceAttivazione;
		private System.Windows.Forms.ToolBar tlbTop;

		public frmAttivazione (string IdMacchina, string Cliente, bool Temporaneo, DateTime Scadenza)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Imposto i valori letti della macchina nel box di richiesta
			txtIdMacchina.Text = IdMacchina;
			txtCliente.Text = Cliente;
			txtProdotto.Text = Application.ProductName;
			// Setting this raises chkScadenza_CheckedChanged, which enables the date picker when
			// true. The date is only copied for a temporary activation; otherwise the picker keeps
			// its default.
			chkScadenza.Checked = Temporaneo;
			if (Temporaneo)
			{
				dtScadenza.Value = Scadenza;
			}

			// link per l'invio della mail
			lnkInviaRichiesta.Links.Add(0, lnkInviaRichiesta.Text.Length, "");

			// This runs last because chkDemo starts checked from the designer. The code panel
			// therefore opens disabled and the link hidden until demo is cleared.
			this.ImpostazioniPannelloAttivazione();
		}



		private void frmAttivazione_Load(object sender, System.EventArgs e)
		{
			this.BringToFront();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione Windows Form

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAttivazione));
            this.pnlBottoni = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.tlbTop = new System.Windows.Forms.ToolBar();
            this.imlTlbFinestra = new System.Windows.Forms.ImageList(this.components);
            this.tlbFinestra = new System.Windows.Forms.ToolBar();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.tbtnChiudi = new System.Windows.Forms.ToolBarButton();
            this.pnlChiudi = new System.Windows.Forms.Panel();
            this.lblCliente = new System.Windows.Forms.Label();
            this.txtCodiceAttivazione = new System.Windows.Forms.TextBox();
            this.lblIdentificativoMacchina = new System.Windows.Forms.Label();
            this.txtIdMacchina = new System.Windows.Forms.TextBox();
            this.txtCliente = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlTitolo = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lnkInviaRichiesta = new System.Windows.Forms.LinkLabel();
            this.lblDataScadenza = new System.Windows.Forms.Label();
            this.dtScadenza = new System.Windows.Forms.DateTimePicker();
            this.chkScadenza = new System.Windows.Forms.CheckBox();
            this.txtProdotto = new System.Windows.Forms.TextBox();
            this.lblProdotto = new System.Windows.Forms.Label();
            this.chkDemo = new System.Windows.Forms.CheckBox();
            this.lblDemo = new System.Windows.Forms.Label();
            this.pnlCodiceAttivazione = new System.Windows.Forms.Panel();
            this.pnlPulsanti.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlChiudi.SuspendLayout();
            this.pnlTitolo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.pnlCodiceAttivazione.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(477, 1);
            // 
            // pnlPulsanti
            // 
            this.pnlPulsanti.Location = new System.Drawing.Point(0, 337);
            this.pnlPulsanti.Size = new System.Drawing.Size(633, 26);
            // 
            // btnChiudi
            // 
            this.btnChiudi.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnChiudi.Location = new System.Drawing.Point(555, 1);
            // 
            // pnlBottoni
            // 
            this.pnlBottoni.Location = new System.Drawing.Point(0, 3);
            this.pnlBottoni.Name = "pnlBottoni";
            this.pnlBottoni.Size = new System.Drawing.Size(154, 40);
            this.pnlBottoni.TabIndex = 21;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.tlbTop);
            this.pnlTop.Controls.Add(this.pnlBottoni);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(633, 8);
            this.pnlTop.TabIndex = 7;
            this.pnlTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseDown);
            this.pnlTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseUp);
            // 
            // tlbTop
            // 
            this.tlbTop.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.tlbTop.ButtonSize = new System.Drawing.Size(23, 20);
            this.tlbTop.Cursor = System.Windows.Forms.Cursors.Default;
            this.tlbTop.DropDownArrows = true;
            this.tlbTop.Font = new System.Drawing.Font("Arial", 12F);
            this.tlbTop.ImageList = this.imlTlbFinestra;
            this.tlbTop.Location = new System.Drawing.Point(0, 0);
            this.tlbTop.Name = "tlbTop";
            this.tlbTop.ShowToolTips = true;
            this.tlbTop.Size = new System.Drawing.Size(633, 26);
            this.tlbTop.TabIndex = 9;
            this.tlbTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseDown);
            this.tlbTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseUp);
            // 
            // imlTlbFinestra
            // 
            this.imlTlbFinestra.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTlbFinestra.ImageStream")));
            this.imlTlbFinestra.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTlbFinestra.Images.SetKeyName(0, "");
            this.imlTlbFinestra.Images.SetKeyName(1, "");
            // 
            // tlbFinestra
            // 
            this.tlbFinestra.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.tlbFinestra.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButton1,
            this.tbtnChiudi});
            this.tlbFinestra.ButtonSize = new System.Drawing.Size(23, 20);
            this.tlbFinestra.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tlbFinestra.DropDownArrows = true;
            this.tlbFinestra.Font = new System.Drawing.Font("Arial", 12F);
            this.tlbFinestra.ImageList = this.imlTlbFinestra;
            this.tlbFinestra.Location = new System.Drawing.Point(0, 0);
            this.tlbFinestra.Name = "tlbFinestra";
            this.tlbFinestra.ShowToolTips = true;
            this.tlbFinestra.Size = new System.Drawing.Size(32, 28);
            this.tlbFinestra.TabIndex = 8;
            this.tlbFinestra.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbFinestra_ButtonClick);
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnChiudi
            // 
            this.tbtnChiudi.ImageIndex = 1;
            this.tbtnChiudi.Name = "tbtnChiudi";
            this.tbtnChiudi.ToolTipText = "Chiudi";
            // 
            // pnlChiudi
            // 
            this.pnlChiudi.Controls.Add(this.tlbFinestra);
            this.pnlChiudi.Location = new System.Drawing.Point(600, 0);
            this.pnlChiudi.Name = "pnlChiudi";
            this.pnlChiudi.Size = new System.Drawing.Size(32, 26);
            this.pnlChiudi.TabIndex = 9;
            // 
            // lblCliente
            // 
            this.lblCliente.Location = new System.Drawing.Point(160, 64);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new System.Drawing.Size(128, 24);
            this.lblCliente.TabIndex = 13;
            this.lblCliente.Text = "Cliente:";
            this.lblCliente.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCodiceAttivazione
            // 
            this.txtCodiceAttivazione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCodiceAttivazione.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCodiceAttivazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCodiceAttivazione.Location = new System.Drawing.Point(3, 86);
            this.txtCodiceAttivazione.Name = "txtCodiceAttivazione";
            this.txtCodiceAttivazione.Size = new System.Drawing.Size(434, 19);
            this.txtCodiceAttivazione.TabIndex = 12;
            this.txtCodiceAttivazione.TextChanged += new System.EventHandler(this.txtCodiceAttivazione_TextChanged);
            // 
            // lblIdentificativoMacchina
            // 
            this.lblIdentificativoMacchina.Location = new System.Drawing.Point(160, 16);
            this.lblIdentificativoMacchina.Name = "lblIdentificativoMacchina";
            this.lblIdentificativoMacchina.Size = new System.Drawing.Size(128, 24);
            this.lblIdentificativoMacchina.TabIndex = 11;
            this.lblIdentificativoMacchina.Text = "Identificativo Macchina:";
            this.lblIdentificativoMacchina.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtIdMacchina
            // 
            this.txtIdMacchina.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIdMacchina.BackColor = System.Drawing.Color.White;
            this.txtIdMacchina.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtIdMacchina.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIdMacchina.Location = new System.Drawing.Point(160, 40);
            this.txtIdMacchina.Name = "txtIdMacchina";
            this.txtIdMacchina.ReadOnly = true;
            this.txtIdMacchina.Size = new System.Drawing.Size(441, 19);
            this.txtIdMacchina.TabIndex = 10;
            // 
            // txtCliente
            // 
            this.txtCliente.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCliente.BackColor = System.Drawing.Color.White;
            this.txtCliente.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCliente.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCliente.Location = new System.Drawing.Point(160, 88);
            this.txtCliente.Name = "txtCliente";
            this.txtCliente.ReadOnly = true;
            this.txtCliente.Size = new System.Drawing.Size(441, 19);
            this.txtCliente.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(223)), ((System.Byte)(227)));
            this.label3.Location = new System.Drawing.Point(3, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 24);
            this.label3.TabIndex = 15;
            this.label3.Text = "Codice Attivazione:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTitolo
            // 
            this.pnlTitolo.Controls.Add(this.picLogo);
            this.pnlTitolo.Controls.Add(this.label4);
            this.pnlTitolo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTitolo.Location = new System.Drawing.Point(0, 8);
            this.pnlTitolo.Name = "pnlTitolo";
            this.pnlTitolo.Size = new System.Drawing.Size(154, 329);
            this.pnlTitolo.TabIndex = 16;
            // 
            // picLogo
            // 
            this.picLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picLogo.BackgroundImage")));
            this.picLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(0, 24);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(151, 305);
            this.picLogo.TabIndex = 8;
            this.picLogo.TabStop = false;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(154, 24);
            this.label4.TabIndex = 7;
            this.label4.Text = "ATTIVAZIONE";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseDown);
            this.label4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlTop_MouseUp);
            // 
            // lnkInviaRichiesta
            // 
            this.lnkInviaRichiesta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkInviaRichiesta.BackColor = System.Drawing.Color.White;
            this.lnkInviaRichiesta.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Italic);
            this.lnkInviaRichiesta.Location = new System.Drawing.Point(216, 86);
            this.lnkInviaRichiesta.Name = "lnkInviaRichiesta";
            this.lnkInviaRichiesta.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lnkInviaRichiesta.Size = new System.Drawing.Size(224, 19);
            this.lnkInviaRichiesta.TabIndex = 17;
            this.lnkInviaRichiesta.TabStop = true;
            this.lnkInviaRichiesta.Text = "Fare clic qui per inviare la richiesta";
            this.lnkInviaRichiesta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkInviaRichiesta.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkInviaRichiesta_LinkClicked);
            // 
            // lblDataScadenza
            // 
            this.lblDataScadenza.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(223)), ((System.Byte)(227)));
            this.lblDataScadenza.Location = new System.Drawing.Point(3, 10);
            this.lblDataScadenza.Name = "lblDataScadenza";
            this.lblDataScadenza.Size = new System.Drawing.Size(128, 24);
            this.lblDataScadenza.TabIndex = 18;
            this.lblDataScadenza.Text = "Data scadenza:";
            this.lblDataScadenza.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtScadenza
            // 
            this.dtScadenza.Enabled = false;
            this.dtScadenza.Location = new System.Drawing.Point(19, 34);
            this.dtScadenza.Name = "dtScadenza";
            this.dtScadenza.Size = new System.Drawing.Size(192, 20);
            this.dtScadenza.TabIndex = 19;
            // 
            // chkScadenza
            // 
            this.chkScadenza.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(223)), ((System.Byte)(227)));
            this.chkScadenza.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkScadenza.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkScadenza.Location = new System.Drawing.Point(3, 34);
            this.chkScadenza.Name = "chkScadenza";
            this.chkScadenza.Size = new System.Drawing.Size(16, 20);
            this.chkScadenza.TabIndex = 20;
            this.chkScadenza.UseVisualStyleBackColor = false;
            this.chkScadenza.CheckedChanged += new System.EventHandler(this.chkScadenza_CheckedChanged);
            // 
            // txtProdotto
            // 
            this.txtProdotto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProdotto.BackColor = System.Drawing.Color.White;
            this.txtProdotto.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtProdotto.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProdotto.Location = new System.Drawing.Point(160, 137);
            this.txtProdotto.Name = "txtProdotto";
            this.txtProdotto.ReadOnly = true;
            this.txtProdotto.Size = new System.Drawing.Size(441, 19);
            this.txtProdotto.TabIndex = 23;
            // 
            // lblProdotto
            // 
            this.lblProdotto.Location = new System.Drawing.Point(160, 113);
            this.lblProdotto.Name = "lblProdotto";
            this.lblProdotto.Size = new System.Drawing.Size(128, 24);
            this.lblProdotto.TabIndex = 22;
            this.lblProdotto.Text = "Prodotto:";
            this.lblProdotto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkDemo
            // 
            this.chkDemo.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkDemo.Checked = true;
            this.chkDemo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDemo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkDemo.Location = new System.Drawing.Point(160, 187);
            this.chkDemo.Name = "chkDemo";
            this.chkDemo.Size = new System.Drawing.Size(16, 20);
            this.chkDemo.TabIndex = 25;
            this.chkDemo.CheckedChanged += new System.EventHandler(this.chkDemo_CheckedChanged);
            // 
            // lblDemo
            // 
            this.lblDemo.Location = new System.Drawing.Point(160, 163);
            this.lblDemo.Name = "lblDemo";
            this.lblDemo.Size = new System.Drawing.Size(128, 24);
            this.lblDemo.TabIndex = 24;
            this.lblDemo.Text = "Demo:";
            this.lblDemo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlCodiceAttivazione
            // 
            this.pnlCodiceAttivazione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCodiceAttivazione.BackColor = System.Drawing.Color.Transparent;
            this.pnlCodiceAttivazione.Controls.Add(this.lnkInviaRichiesta);
            this.pnlCodiceAttivazione.Controls.Add(this.lblDataScadenza);
            this.pnlCodiceAttivazione.Controls.Add(this.txtCodiceAttivazione);
            this.pnlCodiceAttivazione.Controls.Add(this.label3);
            this.pnlCodiceAttivazione.Controls.Add(this.dtScadenza);
            this.pnlCodiceAttivazione.Controls.Add(this.chkScadenza);
            this.pnlCodiceAttivazione.Location = new System.Drawing.Point(157, 213);
            this.pnlCodiceAttivazione.Name = "pnlCodiceAttivazione";
            this.pnlCodiceAttivazione.Size = new System.Drawing.Size(444, 118);
            this.pnlCodiceAttivazione.TabIndex = 26;
            // 
            // frmAttivazione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(223)), ((System.Byte)(227)));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(633, 363);
            this.Controls.Add(this.pnlCodiceAttivazione);
            this.Controls.Add(this.chkDemo);
            this.Controls.Add(this.lblDemo);
            this.Controls.Add(this.txtProdotto);
            this.Controls.Add(this.lblProdotto);
            this.Controls.Add(this.pnlTitolo);
            this.Controls.Add(this.txtCliente);
            this.Controls.Add(this.txtIdMacchina);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.lblIdentificativoMacchina);
            this.Controls.Add(this.pnlChiudi);
            this.Controls.Add(this.pnlTop);
            this.ForeColor = System.Drawing.Color.MidnightBlue;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAttivazione";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Attivazione";
            this.Load += new System.EventHandler(this.frmAttivazione_Load);
            this.Controls.SetChildIndex(this.pnlPulsanti, 0);
            this.Controls.SetChildIndex(this.pnlTop, 0);
            this.Controls.SetChildIndex(this.pnlChiudi, 0);
            this.Controls.SetChildIndex(this.lblIdentificativoMacchina, 0);
            this.Controls.SetChildIndex(this.lblCliente, 0);
            this.Controls.SetChildIndex(this.txtIdMacchina, 0);
            this.Controls.SetChildIndex(this.txtCliente, 0);
            this.Controls.SetChildIndex(this.pnlTitolo, 0);
            this.Controls.SetChildIndex(this.lblProdotto, 0);
            this.Controls.SetChildIndex(this.txtProdotto, 0);
            this.Controls.SetChildIndex(this.lblDemo, 0);
            this.Controls.SetChildIndex(this.chkDemo, 0);
            this.Controls.SetChildIndex(this.pnlCodiceAttivazione, 0);
            this.pnlPulsanti.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlChiudi.ResumeLayout(false);
            this.pnlChiudi.PerformLayout();
            this.pnlTitolo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.pnlCodiceAttivazione.ResumeLayout(false);
            this.pnlCodiceAttivazione.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		private void tlbFinestra_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			this.Close();
		}
		public string CodiceAttivazione
		{
			get
			{
				return txtCodiceAttivazione.Text;
			}
		}

		public bool Temporaneo
		{
			get
			{
				return this.chkScadenza.Checked;
			}
		}
		/// <summary>
		/// Returns the picker value even when Temporaneo is false, so read it only together with
		/// Temporaneo.
		/// </summary>
		public DateTime DataScadenza
		{
			get
			{
				return this.dtScadenza.Value;
			}
		}

		public bool Demo
		{
			get
			{
				return this.chkDemo.Checked;
			}
		}


		private void pnlTop_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.SizeAll;
			DeltaX = e.X;
			DeltaY = e.Y;
		}

		private void pnlTop_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int X, Y;
			// The form moves only on release, not during the drag. For example, a press at (10,5)
			// and a release at screen (300,200) put the form's corner at (290,195).
			Point xy = this.PointToScreen(new Point(e.X, e.Y));
			X = xy.X;
			Y = this.PointToScreen(new Point(e.X, e.Y)).Y;
	
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Left = X - DeltaX;
			this.Top = Y - DeltaY;
		}

		private void lnkInviaRichiesta_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string Comando ="mailto:attivazione@fornitore.example";
			Comando += "?subject=Richiesta%20attivazione";
			Comando += "&body=Richiesta%20codice%20di%20attivazione%0A";
			Comando += "=======================================%0A";
			// Each value is percent-encoded so spaces or ampersands cannot split the query string.
			// The %0A sequences put each field on its own body line.
			Comando += "ID%20%20Macchina:%20%20%20%20" + Uri.EscapeDataString(txtIdMacchina.Text) + "%0A";
			Comando += "Cliente:%20%20%20%20" + Uri.EscapeDataString(txtCliente.Text) + "%0A";
			Comando += "Prodotto:%20%20%20%20" + Uri.EscapeDataString(txtProdotto.Text) + "%0A";
			if (this.chkScadenza.Checked) 
			{
				Comando += "Scadenza:%20%20%20%20" + Uri.EscapeDataString(dtScadenza.Value.ToShortDateString()) + "%0A";
			}
			Comando += "=======================================%0A";

			// Hands the mailto URI to the shell, which opens the default mail client with the
			// message filled in.
			System.Diagnostics.Process.Start(Comando);
		}

		private void txtCodiceAttivazione_TextChanged(object sender, System.EventArgs e)
		{
			// Five or more characters, such as a pasted code, hide the request link. Four or fewer
			// show it again.
			if (this.txtCodiceAttivazione.Text.Length > 4)
			{
				this.lnkInviaRichiesta.Visible = false;
			}
			else
			{
				this.lnkInviaRichiesta.Visible = true;
			}
		}

		private void chkScadenza_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dtScadenza.Enabled = this.chkScadenza.Checked;
		}

		private void chkDemo_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ImpostazioniPannelloAttivazione();		
		}

		private void ImpostazioniPannelloAttivazione ()
		{
			// Checking demo disables the whole code panel, including the expiry fields.
			this.pnlCodiceAttivazione.Enabled = !(this.chkDemo.Checked);
			this.lnkInviaRichiesta.Visible = this.pnlCodiceAttivazione.Enabled;
		}

		/// <summary>
		/// Adds nothing; the base form's OK handling runs unchanged.
		/// </summary>
		protected override void btnOk_Click(object sender, System.EventArgs e)
		{
			base.btnOk_Click (sender, e);
		}
	}
}
