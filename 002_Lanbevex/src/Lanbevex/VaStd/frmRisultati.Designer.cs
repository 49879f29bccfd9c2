namespace Lanbevex.VaStd
{
    public partial class frmRisultati
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lanbevex.VaStd.frmRisultati));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.odsDb = new Lanbevex.VaStd.dsDb();
            this.grvRisultati = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.sbtnSalva = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportXml = new System.Windows.Forms.ToolStripButton();
            this.ExportTxt = new System.Windows.Forms.ToolStripButton();
            this.ExportXls = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.scmbVisualizzaImmagini = new System.Windows.Forms.ToolStripComboBox();
            this.oSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.btnApri = new System.Windows.Forms.DataGridViewButtonColumn();
            this.filePathDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImgOrig = new System.Windows.Forms.DataGridViewImageColumn();
            this.ImgAtt = new System.Windows.Forms.DataGridViewImageColumn();
            this.NTubiRil = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nTubiEffDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Lunghezza = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pesoTotDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pesoSpeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diametroDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sviluppoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spessoreDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DtOraCre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DtOraMod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlPulsanti.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odsDb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvRisultati)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(626, 1);
            // 
            // pnlPulsanti
            // 
            this.pnlPulsanti.Location = new System.Drawing.Point(0, 314);
            this.pnlPulsanti.Size = new System.Drawing.Size(782, 26);
            // 
            // btnChiudi
            // 
            this.btnChiudi.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnChiudi.Location = new System.Drawing.Point(704, 1);
            // 
            // odsDb
            // 
            this.odsDb.DataSetName = "dsDb";
            this.odsDb.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grvRisultati
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grvRisultati.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grvRisultati.AutoGenerateColumns = false;
            this.grvRisultati.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(123)))), ((int)(((byte)(127)))));
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Khaki;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grvRisultati.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grvRisultati.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grvRisultati.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.btnApri,
            this.filePathDataGridViewTextBoxColumn,
            this.fileNameDataGridViewTextBoxColumn,
            this.ImgOrig,
            this.ImgAtt,
            this.NTubiRil,
            this.nTubiEffDataGridViewTextBoxColumn,
            this.Lunghezza,
            this.pesoTotDataGridViewTextBoxColumn,
            this.pesoSpeDataGridViewTextBoxColumn,
            this.diametroDataGridViewTextBoxColumn,
            this.sviluppoDataGridViewTextBoxColumn,
            this.spessoreDataGridViewTextBoxColumn,
            this.DtOraCre,
            this.DtOraMod});
            this.grvRisultati.DataMember = "tImmagini";
            this.grvRisultati.DataSource = this.odsDb;
            this.grvRisultati.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grvRisultati.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(227)))));
            this.grvRisultati.Location = new System.Drawing.Point(0, 25);
            this.grvRisultati.Name = "grvRisultati";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Khaki;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grvRisultati.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grvRisultati.Size = new System.Drawing.Size(782, 289);
            this.grvRisultati.TabIndex = 0;
            this.grvRisultati.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grvRisultati_CellClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbtnSalva,
            this.toolStripSeparator1,
            this.ExportXml,
            this.ExportTxt,
            this.ExportXls,
            this.toolStripSeparator2,
            this.scmbVisualizzaImmagini});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(782, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // sbtnSalva
            // 
            this.sbtnSalva.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnSalva.Image = ((System.Drawing.Image)(resources.GetObject("sbtnSalva.Image")));
            this.sbtnSalva.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnSalva.Name = "sbtnSalva";
            this.sbtnSalva.Size = new System.Drawing.Size(23, 22);
            this.sbtnSalva.ToolTipText = "Salva dati";
            this.sbtnSalva.Click += new System.EventHandler(this.sbtnSalva_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ExportXml
            // 
            this.ExportXml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportXml.Image = ((System.Drawing.Image)(resources.GetObject("ExportXml.Image")));
            this.ExportXml.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportXml.Name = "ExportXml";
            this.ExportXml.Size = new System.Drawing.Size(23, 22);
            this.ExportXml.ToolTipText = "Esporta in XML";
            this.ExportXml.Click += new System.EventHandler(this.ExportXml_Click);
            // 
            // ExportTxt
            // 
            this.ExportTxt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportTxt.Image = ((System.Drawing.Image)(resources.GetObject("ExportTxt.Image")));
            this.ExportTxt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportTxt.Name = "ExportTxt";
            this.ExportTxt.Size = new System.Drawing.Size(23, 22);
            this.ExportTxt.ToolTipText = "Esporta in file testo";
            this.ExportTxt.Click += new System.EventHandler(this.ExportTxt_Click);
            // 
            // ExportXls
            // 
            this.ExportXls.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportXls.Image = ((System.Drawing.Image)(resources.GetObject("ExportXls.Image")));
            this.ExportXls.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportXls.Name = "ExportXls";
            this.ExportXls.Size = new System.Drawing.Size(23, 22);
            this.ExportXls.ToolTipText = "Esporta in file compatibile XLS";
            this.ExportXls.Click += new System.EventHandler(this.ExportXls_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // scmbVisualizzaImmagini
            // 
            this.scmbVisualizzaImmagini.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scmbVisualizzaImmagini.Items.AddRange(new object[] {
            "Visualizza immagini",
            "Nascondi immagini"});
            this.scmbVisualizzaImmagini.Name = "scmbVisualizzaImmagini";
            this.scmbVisualizzaImmagini.Size = new System.Drawing.Size(121, 25);
            this.scmbVisualizzaImmagini.SelectedIndexChanged += new System.EventHandler(this.scmbVisualizzaImmagini_SelectedIndexChanged);
            // 
            // btnApri
            // 
            this.btnApri.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApri.HeaderText = "";
            this.btnApri.MinimumWidth = 20;
            this.btnApri.Name = "btnApri";
            this.btnApri.Text = "...";
            this.btnApri.UseColumnTextForButtonValue = true;
            this.btnApri.Width = 20;
            // 
            // filePathDataGridViewTextBoxColumn
            // 
            this.filePathDataGridViewTextBoxColumn.DataPropertyName = "FilePath";
            this.filePathDataGridViewTextBoxColumn.HeaderText = "Percorso";
            this.filePathDataGridViewTextBoxColumn.Name = "filePathDataGridViewTextBoxColumn";
            this.filePathDataGridViewTextBoxColumn.ReadOnly = true;
            this.filePathDataGridViewTextBoxColumn.ToolTipText = "Percorso originale";
            // 
            // fileNameDataGridViewTextBoxColumn
            // 
            this.fileNameDataGridViewTextBoxColumn.DataPropertyName = "FileName";
            this.fileNameDataGridViewTextBoxColumn.HeaderText = "Nome";
            this.fileNameDataGridViewTextBoxColumn.Name = "fileNameDataGridViewTextBoxColumn";
            this.fileNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.fileNameDataGridViewTextBoxColumn.ToolTipText = "Nome del file";
            // 
            // ImgOrig
            // 
            this.ImgOrig.DataPropertyName = "ImgOrig";
            this.ImgOrig.HeaderText = "Img. originale";
            this.ImgOrig.Name = "ImgOrig";
            this.ImgOrig.ToolTipText = "Immagine originale";
            // 
            // ImgAtt
            // 
            this.ImgAtt.DataPropertyName = "ImgAtt";
            this.ImgAtt.HeaderText = "Img. calcolata";
            this.ImgAtt.Name = "ImgAtt";
            this.ImgAtt.ReadOnly = true;
            this.ImgAtt.ToolTipText = "Immagine calcolata";
            // 
            // NTubiRil
            // 
            this.NTubiRil.DataPropertyName = "NTubiRil";
            this.NTubiRil.HeaderText = "N. tubi rilevati";
            this.NTubiRil.Name = "NTubiRil";
            // 
            // nTubiEffDataGridViewTextBoxColumn
            // 
            this.nTubiEffDataGridViewTextBoxColumn.DataPropertyName = "NTubiEff";
            this.nTubiEffDataGridViewTextBoxColumn.HeaderText = "N. tubi totale";
            this.nTubiEffDataGridViewTextBoxColumn.Name = "nTubiEffDataGridViewTextBoxColumn";
            this.nTubiEffDataGridViewTextBoxColumn.ToolTipText = "Numero tubi";
            // 
            // Lunghezza
            // 
            this.Lunghezza.DataPropertyName = "Lunghezza";
            this.Lunghezza.HeaderText = "Lunghezza [m]";
            this.Lunghezza.Name = "Lunghezza";
            this.Lunghezza.ToolTipText = "Lunghezza del tubo [m]";
            this.Lunghezza.Visible = false;
            // 
            // pesoTotDataGridViewTextBoxColumn
            // 
            this.pesoTotDataGridViewTextBoxColumn.DataPropertyName = "PesoTot";
            this.pesoTotDataGridViewTextBoxColumn.HeaderText = "Peso del fascio [kg]";
            this.pesoTotDataGridViewTextBoxColumn.Name = "pesoTotDataGridViewTextBoxColumn";
            this.pesoTotDataGridViewTextBoxColumn.ToolTipText = "Peso del fascio [kg]";
            this.pesoTotDataGridViewTextBoxColumn.Visible = false;
            // 
            // pesoSpeDataGridViewTextBoxColumn
            // 
            this.pesoSpeDataGridViewTextBoxColumn.DataPropertyName = "PesoSpe";
            this.pesoSpeDataGridViewTextBoxColumn.HeaderText = "Peso spec. [kg/m3]";
            this.pesoSpeDataGridViewTextBoxColumn.Name = "pesoSpeDataGridViewTextBoxColumn";
            this.pesoSpeDataGridViewTextBoxColumn.ToolTipText = "Peso specifico [kg/m3]";
            this.pesoSpeDataGridViewTextBoxColumn.Visible = false;
            // 
            // diametroDataGridViewTextBoxColumn
            // 
            this.diametroDataGridViewTextBoxColumn.DataPropertyName = "Diametro";
            this.diametroDataGridViewTextBoxColumn.HeaderText = "Diametro [mm]";
            this.diametroDataGridViewTextBoxColumn.Name = "diametroDataGridViewTextBoxColumn";
            this.diametroDataGridViewTextBoxColumn.ToolTipText = "Diametro esterno del tubo [mm]";
            this.diametroDataGridViewTextBoxColumn.Visible = false;
            // 
            // sviluppoDataGridViewTextBoxColumn
            // 
            this.sviluppoDataGridViewTextBoxColumn.DataPropertyName = "Sviluppo";
            this.sviluppoDataGridViewTextBoxColumn.HeaderText = "Sviluppo [m]";
            this.sviluppoDataGridViewTextBoxColumn.Name = "sviluppoDataGridViewTextBoxColumn";
            this.sviluppoDataGridViewTextBoxColumn.ToolTipText = "Sviluppo lineare del fascio [m]";
            this.sviluppoDataGridViewTextBoxColumn.Visible = false;
            // 
            // spessoreDataGridViewTextBoxColumn
            // 
            this.spessoreDataGridViewTextBoxColumn.DataPropertyName = "Spessore";
            this.spessoreDataGridViewTextBoxColumn.HeaderText = "Spessore [mm]";
            this.spessoreDataGridViewTextBoxColumn.Name = "spessoreDataGridViewTextBoxColumn";
            this.spessoreDataGridViewTextBoxColumn.ToolTipText = "Spessore medio [mm]";
            this.spessoreDataGridViewTextBoxColumn.Visible = false;
            // 
            // DtOraCre
            // 
            this.DtOraCre.DataPropertyName = "DtOraCre";
            dataGridViewCellStyle4.Format = "dd/MM/yyyy HH:mm:ss";
            this.DtOraCre.DefaultCellStyle = dataGridViewCellStyle4;
            this.DtOraCre.HeaderText = "Creazione";
            this.DtOraCre.Name = "DtOraCre";
            this.DtOraCre.ToolTipText = "Data ora di creazione";
            this.DtOraCre.Width = 120;
            // 
            // DtOraMod
            // 
            this.DtOraMod.DataPropertyName = "DtOraMod";
            dataGridViewCellStyle5.Format = "dd/MM/yyyy HH:mm:ss";
            dataGridViewCellStyle5.NullValue = null;
            this.DtOraMod.DefaultCellStyle = dataGridViewCellStyle5;
            this.DtOraMod.HeaderText = "Ultima modifica";
            this.DtOraMod.Name = "DtOraMod";
            this.DtOraMod.ToolTipText = "Data ora dell\'ultima modifica";
            this.DtOraMod.Width = 120;
            // 
            // frmRisultati
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(782, 340);
            this.Controls.Add(this.grvRisultati);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRisultati";
            this.Text = "Risultati";
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.pnlPulsanti, 0);
            this.Controls.SetChildIndex(this.grvRisultati, 0);
            this.pnlPulsanti.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.odsDb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvRisultati)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private dsDb odsDb;
        private System.Windows.Forms.DataGridView grvRisultati;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton ExportXml;
        private System.Windows.Forms.ToolStripButton ExportTxt;
        private System.Windows.Forms.ToolStripButton ExportXls;
        private System.Windows.Forms.SaveFileDialog oSaveFileDialog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox scmbVisualizzaImmagini;
        private System.Windows.Forms.ToolStripButton sbtnSalva;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.DataGridViewButtonColumn btnApri;
        private System.Windows.Forms.DataGridViewTextBoxColumn filePathDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewImageColumn ImgOrig;
        private System.Windows.Forms.DataGridViewImageColumn ImgAtt;
        private System.Windows.Forms.DataGridViewTextBoxColumn NTubiRil;
        private System.Windows.Forms.DataGridViewTextBoxColumn nTubiEffDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Lunghezza;
        private System.Windows.Forms.DataGridViewTextBoxColumn pesoTotDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pesoSpeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn diametroDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sviluppoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spessoreDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DtOraCre;
        private System.Windows.Forms.DataGridViewTextBoxColumn DtOraMod;
    }
}
