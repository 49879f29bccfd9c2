/*
 * Shows the tImmagini table of the caller's dsDb in a grid, where the user can edit rows, export
 * them, save the dataset or pick one row with its "..." button. The constructor accepts pending
 * changes, so Ok keeps later edits with AcceptChanges and Chiudi reverts them with RejectChanges.
 * The text and XLS exports both go through ScriviFileTesto, which writes tab-separated lines and
 * then opens the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Lanbevex.VaStd
{
    public partial class frmRisultati : frmStdOkAnnulla
    {
        /// <summary>
        /// One shared 1x1 bitmap stands in for every DBNull image value in CellFormatting, so no
        /// bitmap is made per cell.
        /// </summary>
        private static readonly Image immagineVuota = new Bitmap(1, 1);

        public frmRisultati(dsDb DB)
        {
            InitializeComponent();

            // The caller's dataset replaces the one built by the designer, so edits made here
            // change the caller's data directly.
            odsDb = DB;
            // This sets the baseline that RejectChanges in btnChiudi_Click returns to, so only
            // edits made in this form are undone.
            odsDb.AcceptChanges();
            // The grid is bound again because the designer bound it to the dataset that odsDb no
            // longer refers to.
            grvRisultati.DataSource = odsDb;
            grvRisultati.DataMember = "tImmagini";

            ImgOrig.ImageLayout = DataGridViewImageCellLayout.Zoom;
            ImgAtt.ImageLayout = DataGridViewImageCellLayout.Zoom;
            // A row saved without an image shows an empty cell: Mono's image cell cannot convert
            // DBNull.
            grvRisultati.CellFormatting += delegate(object sender, DataGridViewCellFormattingEventArgs e)
            {
                if (e.Value == DBNull.Value && e.DesiredType == typeof(Image)) { e.Value = immagineVuota; e.FormattingApplied = true; }
            };
            // Mono's grid adds two rows for one click on the new-row line and commits the first
            // with no key, so there rows are not added by hand.
            grvRisultati.AllowUserToAddRows = Type.GetType("Mono.Runtime") == null;
            // Index 1 is "Nascondi immagini", and setting it raises SelectedIndexChanged, so the
            // form opens with both image columns removed and rows 21 pixels high.
            scmbVisualizzaImmagini.SelectedIndex = 1;

        }

        protected override void btnOk_Click(object sender, EventArgs e)
        {
            base.btnOk_Click(sender, e);

            odsDb.AcceptChanges();
        }

        protected override void btnChiudi_Click(object sender, EventArgs e)
        {
            base.btnChiudi_Click(sender, e);
            // The table returns to its last AcceptChanges state (constructor, Ok or save), so
            // added rows are dropped and deleted rows come back.
            odsDb.RejectChanges();
        }



        private void ExportXml_Click(object sender, EventArgs e)
        {
            oSaveFileDialog.Filter = "File XML (*.xml)|*.xml";
            oSaveFileDialog.FilterIndex = 0;
            oSaveFileDialog.FileName = "eXtraVisionExport.xml";
            if (DialogResult.OK == oSaveFileDialog.ShowDialog())
            {
                // Every table of the dataset is written, whatever rows are selected in the grid.
                odsDb.WriteXml(oSaveFileDialog.FileName);
            }
        }

        private void ExportTxt_Click(object sender, EventArgs e)
        {
            oSaveFileDialog.Filter = "File TXT (*.txt)|*.txt";
            oSaveFileDialog.FilterIndex = 0;
            oSaveFileDialog.FileName = "eXtraVisionExport.txt";
            if (DialogResult.OK == oSaveFileDialog.ShowDialog())
            {
                // The extension is forced, so a name typed as "dati.csv" is written as "dati.txt".
                ScriviFileTesto(NomeFileConEstensioneSpecifica(oSaveFileDialog.FileName, ".txt"));
            }
        }

        private void ExportXls_Click(object sender, EventArgs e)
        {
            oSaveFileDialog.Filter = "File Microsoft Excel (*.xls)|*.xls";
            oSaveFileDialog.FilterIndex = 0;
            oSaveFileDialog.FileName = "eXtraVisionExport.xls";
            if (DialogResult.OK == oSaveFileDialog.ShowDialog())
            {
                // The XLS export writes the same tab-separated text as the TXT export; only the
                // extension differs.
                ScriviFileTesto(NomeFileConEstensioneSpecifica(oSaveFileDialog.FileName, ".xls"));
            }

        }


        private void ScriviFileTesto(string FilePathName)
        {
            StreamWriter sw = null;
            try
            {
                FileInfo myfile = new FileInfo(FilePathName);
                // CreateText creates or empties the file; it is then reopened for appending, so
                // the header is the first line.
                sw = myfile.CreateText();
                sw.Flush();
                sw.Close();

                sw = myfile.AppendText();
                sw.WriteLine("Percorso\tNome file\tNumero tubi\tPeso totale (kg)\tPeso specifico (kg/m3)\tDiametro (mm)\tSviluppo lineare (m)\tSpessore medio (mm)");

                // Numbers use the Italian format whatever the machine's culture, so 12.5 is
                // written as "12,5".
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("it-IT");
                if (grvRisultati.SelectedRows.Count == 0)
                {
                    foreach (dsDb.tImmaginiRow rr in odsDb.tImmagini.Rows)
                    {
                        // Deleted rows are skipped because reading their fields throws.
                        if (rr.RowState != DataRowState.Deleted)
                        {
                            sw.WriteLine(rr.FilePath + "\t" + rr.FileName + "\t" + rr.NTubiEff.ToString(ci) + "\t" + rr.PesoTot.ToString(ci) + "\t" + rr.PesoSpe.ToString(ci) +
                                "\t" + rr.Diametro.ToString(ci) + "\t" + rr.Sviluppo.ToString(ci) + "\t" + rr.Spessore.ToString(ci));
                        }
                    }
                }
                else
                {
                    foreach (DataGridViewRow rsel in grvRisultati.SelectedRows)
                    {
                        // Each selected grid row is matched to its table row through the FilePath
                        // and FileName values shown in the path and name columns.
                        dsDb.tImmaginiRow ric = odsDb.tImmagini.FindByFilePathFileName(
                            rsel.Cells["filePathDataGridViewTextBoxColumn"].Value.ToString(),
                            rsel.Cells["fileNameDataGridViewTextBoxColumn"].Value.ToString());
                        sw.WriteLine(ric.FilePath + "\t" + ric.FileName + "\t" + ric.NTubiEff.ToString(ci) + "\t" + ric.PesoTot.ToString(ci) + "\t" + ric.PesoSpe.ToString(ci) +
                            "\t" + ric.Diametro.ToString(ci) + "\t" + ric.Sviluppo.ToString(ci) + "\t" + ric.Spessore.ToString(ci));
                    }
                }
                sw.Flush();
            }
            catch (System.Exception oEx)
            {
                SelreLin.clsGestioneErrori.Errore(oEx);
            }
            finally
            {
                try
                {
                    // This Close has its own try because sw is still null when the file could not
                    // be created.
                    sw.Close();
                }
                catch
                {
                }
            }
            try
            {
                // The file opens in the program the shell links to its extension, even after a
                // failed write.
                System.Diagnostics.Process.Start(FilePathName);
            }
            catch (System.Exception oEx)
            {
                SelreLin.clsGestioneErrori.Errore(oEx);
            }

        }


        /// <summary>
        /// Any extension is swapped for the given one: "C:\out\report.dat" with "xls" becomes
        /// "C:\out\report.xls", and a name with no extension gets ".xls" appended.
        /// </summary>
        string NomeFileConEstensioneSpecifica(string NomeFile, string Estensione)
        {
            if (!Estensione.StartsWith("."))
            {
                Estensione = "." + Estensione;
            }
            FileInfo fi = new FileInfo(NomeFile);

            return NomeFile.Substring(0, NomeFile.Length - fi.Extension.Length) + Estensione;
        }

        private void scmbVisualizzaImmagini_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (scmbVisualizzaImmagini.SelectedIndex == 0)
            {
                if (!grvRisultati.Columns.Contains(ImgAtt))
                {
                    grvRisultati.Columns.Insert(2, ImgAtt);
                }
                if (!grvRisultati.Columns.Contains(ImgOrig))
                {
                    // ImgAtt goes in at index 2 first and ImgOrig is then put in front of it, so
                    // the order is ImgOrig, ImgAtt.
                    grvRisultati.Columns.Insert(2, ImgOrig);
                }
                foreach (DataGridViewRow rr in grvRisultati.Rows)
                {
                    // The taller rows give the zoomed images room; only rows already in the grid
                    // are resized.
                    rr.Height = 80;
                }
            }
            else
            {
                if (grvRisultati.Columns.Contains(ImgOrig))
                {
                    grvRisultati.Columns.Remove(ImgOrig);
                }
                if (grvRisultati.Columns.Contains(ImgAtt))
                {
                    grvRisultati.Columns.Remove(ImgAtt);
                }
                foreach (DataGridViewRow rr in grvRisultati.Rows)
                {
                    rr.Height = 21;
                }
            }
        }

        private void sbtnSalva_Click(object sender, EventArgs e)
        {
            String fn = "DB.ird";
            // The relative name writes into the process's current working directory; the
            // AcceptChanges after it keeps a later Chiudi from undoing what was saved.
            odsDb.WriteXml(fn);
            odsDb.AcceptChanges();
        }

        public dsDb.tImmaginiRow RigaCorrente
        {
            get
            {
                // The form's BindingContext for the grid's source and member gives the position
                // the grid itself uses, so Current is the grid's current row.
                BindingManagerBase cm = BindingContext[grvRisultati.DataSource, grvRisultati.DataMember];
                dsDb.tImmaginiRow r = (dsDb.tImmaginiRow)((DataRowView)cm.Current).Row;
                return r;
            }
        }

        private void grvRisultati_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // ColumnIndex is -1 for clicks on the row header. A click on "..." closes the form
            // with DialogResult.Yes, and the caller then reads the chosen row through
            // RigaCorrente.
            if (e.ColumnIndex >= 0 && grvRisultati.Columns[e.ColumnIndex].Name == "btnApri")
            {
                try
                {
                    this.DialogResult = DialogResult.Yes;
                    this.Close();
                }
                catch (System.Exception oEx)
                {
                    SelreLin.clsGestioneErrori.Errore(oEx);
                }
            }
        }
    }
}
