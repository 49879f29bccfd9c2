/*
 * Keeps the program's settings as key/value rows in a typed DataSet that is loaded once from
 * Impostazioni.ird and rewritten in full after every change, and shows a dialog for a few of those
 * settings. The static constructor loads the file before any static member runs, so the getters,
 * setters and detail-list helpers find odsImpostazioni already created. Typed properties turn the
 * stored strings into bools and sizes, with defaults for missing values. The dialog's controls
 * write back through those properties on every change, so there is no confirm step and each click
 * or spin is saved to disk at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

using MivaLor;
using SelreLin;
using System.Xml.Serialization;
using System.IO;

namespace Lanbevex.VaStd
{
    public class frmOpzioni : frmStdChiudi
    {
        private System.ComponentModel.IContainer components;
        private CheckBox chkSalvaImgOrig;
        private CheckBox chkSalvaImgAtt;
        private CheckBox chkRidimensionaImmagine;
        private GroupBox grpRidimensionaImmagine;
        private Label label2;
        private Label label1;
        private NumericUpDown numRidimensionaAltezza;
        private NumericUpDown numRidimensionaLarghezza;
        /// <summary>
        /// Shared by every instance and by static callers; tImpStd holds one value per key, and
        /// tImpStdDet holds a list of values linked to a tImpStd row.
        /// </summary>
        public static dsImpostazioni odsImpostazioni;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOpzioni));
            this.chkSalvaImgOrig = new System.Windows.Forms.CheckBox();
            this.chkSalvaImgAtt = new System.Windows.Forms.CheckBox();
            this.chkRidimensionaImmagine = new System.Windows.Forms.CheckBox();
            this.grpRidimensionaImmagine = new System.Windows.Forms.GroupBox();
            this.numRidimensionaAltezza = new System.Windows.Forms.NumericUpDown();
            this.numRidimensionaLarghezza = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlPulsanti.SuspendLayout();
            this.grpRidimensionaImmagine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRidimensionaAltezza)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRidimensionaLarghezza)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPulsanti
            // 
            this.pnlPulsanti.Location = new System.Drawing.Point(0, 145);
            this.pnlPulsanti.Size = new System.Drawing.Size(412, 26);
            // 
            // btnChiudi
            // 
            this.btnChiudi.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnChiudi.Location = new System.Drawing.Point(334, 1);
            // 
            // chkSalvaImgOrig
            // 
            this.chkSalvaImgOrig.AutoSize = true;
            this.chkSalvaImgOrig.Location = new System.Drawing.Point(12, 12);
            this.chkSalvaImgOrig.Name = "chkSalvaImgOrig";
            this.chkSalvaImgOrig.Size = new System.Drawing.Size(142, 17);
            this.chkSalvaImgOrig.TabIndex = 1;
            this.chkSalvaImgOrig.Text = "Salva immagine originale";
            this.chkSalvaImgOrig.UseVisualStyleBackColor = true;
            this.chkSalvaImgOrig.CheckedChanged += new System.EventHandler(this.chkSalvaImgOrig_CheckedChanged);
            // 
            // chkSalvaImgAtt
            // 
            this.chkSalvaImgAtt.AutoSize = true;
            this.chkSalvaImgAtt.Location = new System.Drawing.Point(12, 35);
            this.chkSalvaImgAtt.Name = "chkSalvaImgAtt";
            this.chkSalvaImgAtt.Size = new System.Drawing.Size(147, 17);
            this.chkSalvaImgAtt.TabIndex = 2;
            this.chkSalvaImgAtt.Text = "Salva immagine elaborata";
            this.chkSalvaImgAtt.UseVisualStyleBackColor = true;
            this.chkSalvaImgAtt.CheckedChanged += new System.EventHandler(this.chkSalvaImgAtt_CheckedChanged);
            // 
            // chkRidimensionaImmagine
            // 
            this.chkRidimensionaImmagine.AutoSize = true;
            this.chkRidimensionaImmagine.Location = new System.Drawing.Point(12, 58);
            this.chkRidimensionaImmagine.Name = "chkRidimensionaImmagine";
            this.chkRidimensionaImmagine.Size = new System.Drawing.Size(190, 17);
            this.chkRidimensionaImmagine.TabIndex = 3;
            this.chkRidimensionaImmagine.Text = "Ridimensiona immagine all\'apertura";
            this.chkRidimensionaImmagine.UseVisualStyleBackColor = true;
            this.chkRidimensionaImmagine.CheckedChanged += new System.EventHandler(this.chkRidimensionaImmagine_CheckedChanged);
            // 
            // grpRidimensionaImmagine
            // 
            this.grpRidimensionaImmagine.Controls.Add(this.numRidimensionaAltezza);
            this.grpRidimensionaImmagine.Controls.Add(this.numRidimensionaLarghezza);
            this.grpRidimensionaImmagine.Controls.Add(this.label2);
            this.grpRidimensionaImmagine.Controls.Add(this.label1);
            this.grpRidimensionaImmagine.Location = new System.Drawing.Point(18, 62);
            this.grpRidimensionaImmagine.Name = "grpRidimensionaImmagine";
            this.grpRidimensionaImmagine.Size = new System.Drawing.Size(358, 57);
            this.grpRidimensionaImmagine.TabIndex = 4;
            this.grpRidimensionaImmagine.TabStop = false;
            // 
            // numRidimensionaAltezza
            // 
            this.numRidimensionaAltezza.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numRidimensionaAltezza.Location = new System.Drawing.Point(144, 17);
            this.numRidimensionaAltezza.Maximum = new decimal(new int[] {
            1600,
            0,
            0,
            0});
            this.numRidimensionaAltezza.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRidimensionaAltezza.Name = "numRidimensionaAltezza";
            this.numRidimensionaAltezza.Size = new System.Drawing.Size(71, 20);
            this.numRidimensionaAltezza.TabIndex = 5;
            this.numRidimensionaAltezza.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numRidimensionaAltezza.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRidimensionaAltezza.ValueChanged += new System.EventHandler(this.numRidimensionaAltezza_ValueChanged);
            // 
            // numRidimensionaLarghezza
            // 
            this.numRidimensionaLarghezza.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numRidimensionaLarghezza.Location = new System.Drawing.Point(35, 17);
            this.numRidimensionaLarghezza.Maximum = new decimal(new int[] {
            1600,
            0,
            0,
            0});
            this.numRidimensionaLarghezza.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRidimensionaLarghezza.Name = "numRidimensionaLarghezza";
            this.numRidimensionaLarghezza.Size = new System.Drawing.Size(71, 20);
            this.numRidimensionaLarghezza.TabIndex = 4;
            this.numRidimensionaLarghezza.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numRidimensionaLarghezza.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRidimensionaLarghezza.ValueChanged += new System.EventHandler(this.numRidimensionaLarghezza_ValueChanged);
            // 
            // label2
            // 
            this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
            this.label2.Location = new System.Drawing.Point(125, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 20);
            this.label2.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.Location = new System.Drawing.Point(9, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 20);
            this.label1.TabIndex = 0;
            // 
            // frmOpzioni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 171);
            this.Controls.Add(this.chkRidimensionaImmagine);
            this.Controls.Add(this.grpRidimensionaImmagine);
            this.Controls.Add(this.chkSalvaImgAtt);
            this.Controls.Add(this.chkSalvaImgOrig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOpzioni";
            this.Text = "frmOpzioni";
            this.Controls.SetChildIndex(this.chkSalvaImgOrig, 0);
            this.Controls.SetChildIndex(this.pnlPulsanti, 0);
            this.Controls.SetChildIndex(this.chkSalvaImgAtt, 0);
            this.Controls.SetChildIndex(this.grpRidimensionaImmagine, 0);
            this.Controls.SetChildIndex(this.chkRidimensionaImmagine, 0);
            this.pnlPulsanti.ResumeLayout(false);
            this.grpRidimensionaImmagine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numRidimensionaAltezza)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRidimensionaLarghezza)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// Runs once, before the first static or instance use, so the settings are in memory before
        /// any property reads them.
        /// </summary>
        static frmOpzioni()
        {
            CaricaImpostazioni();
        }

        public frmOpzioni()
        {
            InitializeComponent();

            // Assigning Checked raises CheckedChanged only when the state actually changes, and
            // those handlers write the value straight back, which saves the file again.
            chkSalvaImgOrig.Checked = SalvaImgOrig;
            chkSalvaImgAtt.Checked = SalvaImgAtt;
            chkRidimensionaImmagine.Checked = RidimensionaImmagine;
            // Called by hand because a stored false leaves the box unchanged, so no event fires
            // and the group's enabled state would otherwise stay at its designer default.
            chkRidimensionaImmagine_CheckedChanged(null, new EventArgs());
            // The getters return 800 and 600 when nothing is stored, which falls inside the
            // spinners' 1 to 1600 range.
            numRidimensionaLarghezza.Text = RidimensionaLarghezza.ToString();
            numRidimensionaAltezza.Text = RidimensionaAltezza.ToString();
        }

        /// <summary>
        /// Updates the row with this key or adds a new one, then rewrites the whole file, so
        /// repeated calls with the same key overwrite the value instead of duplicating it.
        /// </summary>
        public static void ImpostazioniSet(string Chiave, string valore)
        {
            dsImpostazioni.tImpStdRow oRiga = odsImpostazioni.tImpStd.FindByImpCod(Chiave);
            if (oRiga != null)
            {
                oRiga.ImpVal = valore;
            }
            else
            {
                odsImpostazioni.tImpStd.AddtImpStdRow(Chiave, valore);
            }

            SalvaImpostazioni();
        }

        /// <summary>
        /// A missing key gives an empty string rather than null, which the typed properties below
        /// treat as their default.
        /// </summary>
        public static string ImpostazioniGet(string Chiave)
        {
            dsImpostazioni.tImpStdRow oRiga = odsImpostazioni.tImpStd.FindByImpCod(Chiave);
            if (oRiga != null)
            {
                return oRiga.ImpVal;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// A detail value needs a parent row, so a new key first gets one with an empty value. The
        /// pair is added only if it is absent, so adding 'a' twice for one key keeps a single row.
        /// The file is saved even when nothing changed.
        /// </summary>
        public static void ImpDetSet(string Chiave, string valore)
        {
            dsImpostazioni.tImpStdRow oRiga = odsImpostazioni.tImpStd.FindByImpCod(Chiave);
            if (oRiga == null)
            {
                odsImpostazioni.tImpStd.AddtImpStdRow(Chiave, "");
                oRiga = odsImpostazioni.tImpStd.FindByImpCod(Chiave);
            }
            if (odsImpostazioni.tImpStdDet.FindByImpCodDetVal(Chiave, valore) == null)
            {
                odsImpostazioni.tImpStdDet.AddtImpStdDetRow(oRiga, valore);
            }

            SalvaImpostazioni();
        }

        /// <summary>
        /// A missing pair is ignored, and the file is saved in either case.
        /// </summary>
        public static void ImpDetDelete(string Chiave, string valore)
        {
            dsImpostazioni.tImpStdDetRow oRiga = odsImpostazioni.tImpStdDet.FindByImpCodDetVal(Chiave, valore);
            if (oRiga != null)
            {
                oRiga.Delete();
            }

            SalvaImpostazioni();
        }

        public static string[] ImpDetGet(string Chiave)
        {
            // Single quotes are doubled so the key cannot break the filter expression: O'Neil
            // becomes ImpCod = 'O''Neil'. A null key becomes an empty string. Select with only a
            // filter returns current rows, so values removed by ImpDetDelete are left out.
            DataRow[] rows = odsImpostazioni.tImpStdDet.Select("ImpCod = '" + (Chiave ?? "").Replace("'", "''") + "'");
            string[] vsRet = new string[rows.Length];
            int i = 0;
            foreach (DataRow oRow in rows)
            {
                dsImpostazioni.tImpStdDetRow oRiga = (dsImpostazioni.tImpStdDetRow)oRow;
                vsRet[i] = oRiga.DetVal;
                i++;
            }
            return vsRet;
        }

        private static void CaricaImpostazioni()
        {
            try
            {
                // The dataset is created before the read, so if ReadXml fails the error is
                // reported and an empty dataset stays in place.
                odsImpostazioni = new dsImpostazioni();
                // The relative name resolves against the process's current directory, and a
                // missing file simply means nothing is stored yet.
                string strPathFile = "Impostazioni.ird";
                System.IO.FileInfo oPathFile = new System.IO.FileInfo(strPathFile);
                if (oPathFile.Exists)
                {
                    odsImpostazioni.ReadXml(strPathFile);
                }
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
        }

        public static void SalvaImpostazioni()
        {
            try
            {
                string strPathFile = "Impostazioni.ird";
                // WriteXml overwrites the file with the full contents each time; on failure the
                // error is reported and the in-memory values are kept.
                odsImpostazioni.WriteXml(strPathFile);
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
        }

        public static bool SalvaImgOrig
        {
            get
            {
                // Anything other than a stored false, including an empty or missing value, counts
                // as true, so this option starts on.
                if (ImpostazioniGet("SalvaImgOrig").ToLower() == "false")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                ImpostazioniSet("SalvaImgOrig", value.ToString());
            }
        }

        public static bool SalvaImgAtt
        {
            get
            {
                if (ImpostazioniGet("SalvaImgAtt").ToLower() == "false")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                ImpostazioniSet("SalvaImgAtt", value.ToString());
            }
        }

        public static bool RidimensionaImmagine
        {
            get
            {
                // The opposite rule: only a stored true, in any case, enables resizing, so a
                // missing value leaves it off.
                if (ImpostazioniGet("RidimensionaImmagine").ToLower() == "true")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                ImpostazioniSet("RidimensionaImmagine", value.ToString());
            }
        }

        public static uint RidimensionaLarghezza
        {
            get
            {
                double d = 0;
                string str = ImpostazioniGet("RidimensionaLarghezza");
                // TryParse leaves d at 0 on empty or non-numeric text, so with the check below a
                // missing key gives 800, and a stored 0 or -5 gives 800 as well.
                double.TryParse(str, out d);
                if (d <= 0) d = 800;
                return (uint)d;
            }
            set
            {
                ImpostazioniSet("RidimensionaLarghezza", value.ToString());
            }
        }

        public static uint RidimensionaAltezza
        {
            get
            {
                double d = 0;
                string str = ImpostazioniGet("RidimensionaAltezza");
                double.TryParse(str, out d);
                // Same rule as the width, with 600 as the default.
                if (d <= 0) d = 600;
                return (uint)d;
            }
            set
            {
                ImpostazioniSet("RidimensionaAltezza", value.ToString());
            }
        }
        #region Controlli
        #region funzioni

        /// <summary>
        /// Each handler writes through the static property, so every change is saved at once.
        /// </summary>
        private void chkSalvaImgOrig_CheckedChanged(object sender, EventArgs e)
        {
            SalvaImgOrig = chkSalvaImgOrig.Checked;
        }
        private void chkSalvaImgAtt_CheckedChanged(object sender, EventArgs e)
        {
            SalvaImgAtt = chkSalvaImgAtt.Checked;
        }
        private void chkRidimensionaImmagine_CheckedChanged(object sender, EventArgs e)
        {
            // The size spinners can be used only while resizing is on, and the setting is saved in
            // the same step.
            grpRidimensionaImmagine.Enabled = chkRidimensionaImmagine.Checked;
            RidimensionaImmagine = chkRidimensionaImmagine.Checked;
        }
        private void numRidimensionaLarghezza_ValueChanged(object sender, EventArgs e)
        {
            // The spinner's Minimum of 1 keeps the value positive before the cast to uint.
            RidimensionaLarghezza = (uint)numRidimensionaLarghezza.Value;
        }
        private void numRidimensionaAltezza_ValueChanged(object sender, EventArgs e)
        {
            RidimensionaAltezza = (uint)numRidimensionaAltezza.Value;
        }
        #endregion
        #endregion

    }
}
