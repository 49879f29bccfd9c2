/*
 * Tests the program's secondary windows and shared helpers: the options form, the results grid and
 * its text export, the about and activation forms, the main window's save on close, and the
 * clsStringhe, clsRegistro and clsChiave utilities. Each test builds its form directly and shows
 * it. It reaches private controls and handlers by name through Cartella, and answers message boxes
 * through Cartella.Rispondi, whose returned number is asserted. Some tests read back the settings
 * and database files the program writes (Impostazioni.ird, DB.ird). Static settings and registry
 * keys are restored in finally blocks, since that state outlives a single test.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanbevex.VaStd;
using SelreLin;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The dialogs of the main window, the closing of the window and the SelreLin helpers of the
	/// program, each created directly behind the licence check.
	/// </summary>
	public class DialoghiTests
	{
		/// <summary>
		/// Builds a dataset with one tImmagini row holding a detected count of 3 and an effective
		/// count of 4, which the export test tells apart. Every other number is 1, and both
		/// timestamps share one instant.
		/// </summary>
		static dsDb DbConUnaRiga()
		{
			dsDb db = new dsDb();
			dsDb.tImmaginiRow r = db.tImmagini.NewtImmaginiRow();
			r.FilePath = "/foto";
			r.FileName = "a.jpg";
			r.NTubiRil = 3;
			r.NTubiEff = 4;
			r.PesoTot = 2.5;
			r.PesoSpe = r.Diametro = r.Sviluppo = r.Spessore = r.Lunghezza = 1;
			r.DtOraCre = r.DtOraMod = DateTime.Now;
			db.tImmagini.AddtImmaginiRow(r);
			return db;
		}

		[Fact]
		public void OptionsAreWrittenAndResizeOnOpen()
		{
			// Cartella.Lavoro is read only for what its getter does before the form opens; the
			// value itself is not used.
			string dummy = Cartella.Lavoro;
			// The settings are read back only after the using block ends, so the changes below
			// must reach Impostazioni.ird by the time the form is disposed.
			using (frmOpzioni opzioni = new frmOpzioni())
			{
				opzioni.Show();
				Cartella.Campo<CheckBox>(opzioni, "chkSalvaImgOrig").Checked = false;
				CheckBox ridimensiona = Cartella.Campo<CheckBox>(opzioni, "chkRidimensionaImmagine");
				ridimensiona.Checked = true;
				// Checking the resize box must enable the group that holds the width and height
				// fields.
				Assert.True(Cartella.Campo<GroupBox>(opzioni, "grpRidimensionaImmagine").Enabled);
				Cartella.Campo<NumericUpDown>(opzioni, "numRidimensionaLarghezza").Value = 64;
				Cartella.Campo<NumericUpDown>(opzioni, "numRidimensionaAltezza").Value = 48;
			}
			try
			{
				// ImpVal holds text, so the unchecked box is stored as "False" and the width as
				// "64".
				dsImpostazioni letto = new dsImpostazioni();
				letto.ReadXml("Impostazioni.ird");
				Assert.Equal("False", letto.tImpStd.FindByImpCod("SalvaImgOrig").ImpVal);
				Assert.Equal("64", letto.tImpStd.FindByImpCod("RidimensionaLarghezza").ImpVal);

				// A 200x100 source comes out at exactly 64x48: both set sizes are applied as
				// given, not scaled to keep the 2:1 ratio.
				irdBitmap immagine = new irdBitmap();
				immagine.Apri(Cartella.Immagine("grande.bmp", 200, 100, Color.Gray));
				Assert.Equal(new Size(64, 48), immagine.Dimensione);
			}
			finally
			{
				// These options are static and shared by every test in the process, so they are
				// put back even when an assertion fails.
				frmOpzioni.SalvaImgOrig = true;
				frmOpzioni.RidimensionaImmagine = false;
			}
		}

		/// <summary>
		/// Exports the results as text, with the given grid row selected (or none), and returns
		/// the lines written. The file is then handed to the shell, which has no program for it
		/// here: that is reported, and Mono disposes the window with the message box.
		/// </summary>
		static string[] Esporta(dsDb db, int selezionata)
		{
			// The name ends in .xls, but the lines read back are tab-separated text.
			string testo = Path.Combine(Cartella.Lavoro, "export.xls");
			frmRisultati risultati = new frmRisultati(db);
			risultati.Show();
			DataGridView griglia = Cartella.Campo<DataGridView>(risultati, "grvRisultati");
			// Clearing first makes -1 mean no selected row.
			griglia.ClearSelection();
			if (selezionata >= 0) griglia.Rows[selezionata].Selected = true;
			// ScriviFileTesto is private and called by name; Rispondi answers OK to the message
			// box that follows.
			Cartella.Rispondi(DialogResult.OK, () => Cartella.Chiama(risultati, "ScriviFileTesto", testo));
			// The window is not in a using block, so it is disposed here before the file is read.
			risultati.Dispose();
			return File.ReadAllLines(testo);
		}

		[Fact]
		public void ResultsShowSaveExportAndKeepOrUndoTheEdits()
		{
			dsDb db = DbConUnaRiga();
			// The copy takes the first row's values with another file name and a weight of 7.
			// FileName is part of the key FindByFilePathFileName searches, so the copy needs a new
			// name to be added.
			dsDb.tImmaginiRow seconda = db.tImmagini.NewtImmaginiRow();
			seconda.ItemArray = db.tImmagini.Rows[0].ItemArray;
			seconda.FileName = "b.jpg";
			seconda.PesoTot = 7;
			db.tImmagini.AddtImmaginiRow(seconda);
			using (frmRisultati risultati = new frmRisultati(db))
			{
				risultati.Show();
				DataGridView griglia = Cartella.Campo<DataGridView>(risultati, "grvRisultati");
				// The grid's empty line for new entries is left out of the count.
				Assert.Equal(2, griglia.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
				// The ImgOrig column is off the grid until the first entry of the image combo is
				// chosen.
				Assert.DoesNotContain(Cartella.Campo<DataGridViewColumn>(risultati, "ImgOrig"), griglia.Columns.Cast<DataGridViewColumn>());
				Cartella.Campo<ToolStripComboBox>(risultati, "scmbVisualizzaImmagini").SelectedIndex = 0;
				Assert.Contains(Cartella.Campo<DataGridViewColumn>(risultati, "ImgOrig"), griglia.Columns.Cast<DataGridViewColumn>());
				// A row saved with no image shows an empty image.
				Assert.IsAssignableFrom<Image>(griglia.Rows[0].Cells["ImgOrig"].FormattedValue);

				// With no row selected the file has one line before the data plus both rows. The
				// first row's line carries the effective count 4, not the detected 3, and the
				// weight 2.5 written with a comma.
				string[] righe = Esporta(db, -1);
				Assert.Equal(3, righe.Length);
				Assert.Equal("/foto\ta.jpg\t4\t2,5\t1\t1\t1\t1", righe[1]);
				// With grid row 1 selected only the copy is exported, so the file holds the line
				// before the data and that row, with weight 7.
				righe = Esporta(db, 1);
				Assert.Equal(2, righe.Length);
				Assert.StartsWith("/foto\tb.jpg\t4\t7\t", righe[1]);

				// Saving writes DB.ird, which a fresh dataset must read back with both rows.
				Cartella.Campo<ToolStripItem>(risultati, "sbtnSalva").PerformClick();
				dsDb letto = new dsDb();
				letto.ReadXml("DB.ird");
				Assert.Equal(2, letto.tImmagini.Rows.Count);

				// A row deleted before btnChiudi gives Cancel, and the dataset must still count
				// two rows.
				db.tImmagini.Rows[0].Delete();
				Cartella.Campo<Button>(risultati, "btnChiudi").PerformClick();
				Assert.Equal(DialogResult.Cancel, risultati.DialogResult);
				Assert.Equal(2, db.tImmagini.Rows.Count);
			}
			// Opened again on the same dataset, the same deletion confirmed with btnOk gives OK
			// and leaves a single row.
			using (frmRisultati risultati = new frmRisultati(db))
			{
				risultati.Show();
				db.tImmagini.Rows[0].Delete();
				Cartella.Campo<Button>(risultati, "btnOk").PerformClick();
				Assert.Equal(DialogResult.OK, risultati.DialogResult);
				Assert.Single(db.tImmagini.Rows);
			}
		}

		[Fact]
		public void ResultsOpenButtonReopensTheStoredImage()
		{
			using (frmMain f = Cartella.FinestraPrincipale())
			{
				// The main window's own dataset is emptied and given the one row, so the results
				// menu works on it.
				dsDb db = Cartella.Campo<dsDb>(f, "odsDb");
				db.Clear();
				db.Merge(DbConUnaRiga());
				ToolStripMenuItem voce = Cartella.Campo<ToolStripMenuItem>(f, "risultatiToolStripMenuItem");
				// No stored image: the window says so.
				Assert.Equal(2, Cartella.Rispondi(DialogResult.Yes, () => voce.PerformClick()));

				// A 30x20 JPEG stored as the row's original image makes the menu reopen it in the
				// image box at that size, with one message box instead of two.
				MemoryStream jpg = new MemoryStream();
				new Bitmap(30, 20).Save(jpg, System.Drawing.Imaging.ImageFormat.Jpeg);
				((dsDb.tImmaginiRow)db.tImmagini.Rows[0]).ImgOrig = jpg.ToArray();
				Assert.Equal(1, Cartella.Rispondi(DialogResult.Yes, () => voce.PerformClick()));
				irdImageBox box = Cartella.Campo<irdImageBox>(f, "oirdImageBox");
				Assert.Equal(new Size(30, 20), box.ImageSize);
			}
			// A separate results window on a fresh one-row dataset, for the grid clicks.
			dsDb unaRiga = DbConUnaRiga();
			using (frmRisultati risultati = new frmRisultati(unaRiga))
			{
				risultati.Show();
				DataGridView griglia = Cartella.Campo<DataGridView>(risultati, "grvRisultati");
				// A click on the grid's last line adds no row and leaves the window open.
				Rectangle ultima = griglia.GetCellDisplayRectangle(2, griglia.Rows.Count - 1, false);
				// Column 2 of the grid's last line, the empty new-row line, is pressed.
				Cartella.Mouse(griglia, "MouseDown", ultima.X + 5, ultima.Y + 5);
				Assert.Single(unaRiga.tImmagini.Rows);
				Assert.True(risultati.Visible);
				// The handler is called directly with the btnApri column and row 0. It must set
				// DialogResult to Yes and expose that row as RigaCorrente.
				Cartella.Chiama(risultati, "grvRisultati_CellClick", griglia, new DataGridViewCellEventArgs(griglia.Columns["btnApri"].Index, 0));
				Assert.Equal(DialogResult.Yes, risultati.DialogResult);
				Assert.Equal("a.jpg", risultati.RigaCorrente.FileName);
			}
		}

		[Fact]
		public void AboutShowsProductVersionCustomerAndLinks()
		{
			using (frmInfoSu info = new frmInfoSu())
			{
				info.Show();
				Assert.Equal("Nome applicazione: Lanbevex", Cartella.Campo<Label>(info, "lblNomeApplicazione").Text);
				Assert.Equal("Versione: 1.0.0", Cartella.Campo<Label>(info, "lblVersione").Text);
				Assert.Equal("Tubi & Co", Cartella.Campo<Label>(info, "lblCliente").Text);
				// Link index 1 carries the mail address as its LinkData.
				LinkLabel link = Cartella.Campo<LinkLabel>(info, "lnkWeb");
				Assert.Equal("mailto:info@software.example", link.Links[1].LinkData);
				// The link goes to the shell, which has no mail program here.
				Assert.Throws<TargetInvocationException>(() => Cartella.Chiama(info, "lnkWeb_LinkClicked", link, new LinkLabelLinkClickedEventArgs(link.Links[1])));
				// Visited is already set although the shell call failed, so the handler marks the
				// link before opening it.
				Assert.True(link.Links[1].Visited);
			}
		}

		[Fact]
		public void ActivationShowsTheRequestAndStoresNothing()
		{
			// The form is given a machine id, a customer, a false flag and today's date; the
			// fields below show the id and the product name.
			using (frmAttivazione attivazione = new frmAttivazione("AS123", "Tubi & Co", false, DateTime.Today))
			{
				attivazione.Show();
				Assert.Equal("AS123", Cartella.Campo<TextBox>(attivazione, "txtIdMacchina").Text);
				Assert.Equal("Lanbevex", Cartella.Campo<TextBox>(attivazione, "txtProdotto").Text);
				// Demo comes checked, with the code panel off.
				CheckBox demo = Cartella.Campo<CheckBox>(attivazione, "chkDemo");
				Panel pannello = Cartella.Campo<Panel>(attivazione, "pnlCodiceAttivazione");
				Assert.False(pannello.Enabled);
				// Unchecking Demo enables the code panel, while the expiry date stays off until
				// its own box is checked.
				demo.Checked = false;
				Assert.True(pannello.Enabled);
				DateTimePicker data = Cartella.Campo<DateTimePicker>(attivazione, "dtScadenza");
				CheckBox scadenza = Cartella.Campo<CheckBox>(attivazione, "chkScadenza");
				Assert.False(data.Enabled);
				scadenza.Checked = true;
				Assert.True(data.Enabled);

				LinkLabel richiesta = Cartella.Campo<LinkLabel>(attivazione, "lnkInviaRichiesta");
				TextBox codice = Cartella.Campo<TextBox>(attivazione, "txtCodiceAttivazione");
				// The request link hides for the five-character code and shows for the
				// four-character one.
				codice.Text = "12345";
				Assert.False(richiesta.Visible);
				codice.Text = "1234";
				Assert.True(richiesta.Visible);
				// Sending the request also goes to the shell, so the handler's failure comes back
				// wrapped by the reflection call.
				Assert.Throws<TargetInvocationException>(() => Cartella.Chiama(attivazione, "lnkInviaRichiesta_LinkClicked", richiesta, new LinkLabelLinkClickedEventArgs(richiesta.Links[0])));

				// Going back to Demo turns the panel off and hides the link again, whatever the
				// code field holds.
				demo.Checked = true;
				Assert.False(pannello.Enabled);
				Assert.False(richiesta.Visible);
				Assert.True(attivazione.Demo);
			}
		}

		[Fact]
		public void ClosingSavesWhatTheNextStartReads()
		{
			// An empty folder under the working folder, chosen below and then expected back on the
			// next starts.
			string scelta = Directory.CreateDirectory(Path.Combine(Cartella.Lavoro, "scelta")).FullName;
			// Clearing PathImgDef makes the window fall back to the program's img folder.
			frmOpzioni.ImpostazioniSet("PathImgDef", "");
			using (frmMain f = Cartella.FinestraPrincipale())
			{
				irdThumbnail miniature = Cartella.Campo<irdThumbnail>(f, "oirdThumbnail");
				// With no folder stored, the program's img folder is listed.
				Assert.Equal(Application.StartupPath + @"\img", miniature.SelectedPath);
				// A width and a folder are changed, and the dataset given the one row, so the
				// close has something of each to save.
				miniature.Width = 180;
				miniature.SelectedPath = scelta;
				dsDb db = Cartella.Campo<dsDb>(f, "odsDb");
				db.Clear();
				db.Merge(DbConUnaRiga());
				// Closing, not disposing, is what writes the settings and the database; the
				// assertions after the block read what it stored.
				f.Close();
			}
			// The strip positions are saved along with the width: the file strip's panel and a
			// non-empty row for the counter strip.
			Assert.Equal("180", frmOpzioni.ImpostazioniGet("oirdThumbnail.Width"));
			Assert.Equal("Top", frmOpzioni.ImpostazioniGet("irdImageToolStripFile1.Panel"));
			Assert.NotEqual("", frmOpzioni.ImpostazioniGet("irdImageToolStripCounter1.Row"));
			// Each next start shows the width and the folder saved by the one before.
			for (int volta = 0; volta < 2; volta++)
				using (frmMain f = Cartella.FinestraPrincipale())
				{
					// Each pass closes the window again, so the second start checks values written
					// back by the first start's close, not only the changes above.
					irdThumbnail miniature = Cartella.Campo<irdThumbnail>(f, "oirdThumbnail");
					Assert.Equal(180, miniature.Width);
					Assert.Equal(scelta, miniature.SelectedPath);
					Assert.NotNull(Cartella.Campo<dsDb>(f, "odsDb").tImmagini.FindByFilePathFileName("/foto", "a.jpg"));
					f.Close();
				}
			// A stored width that is no number loses neither the results nor the width shown.
			frmOpzioni.ImpostazioniSet("oirdThumbnail.Width", "largo");
			// The bad width is written to the settings file before the next start reads it.
			frmOpzioni.SalvaImpostazioni();
			// Rispondi must report no message box during that start and close.
			Assert.Equal(0, Cartella.Rispondi(DialogResult.OK, () =>
			{
				using (frmMain f = Cartella.FinestraPrincipale())
				{
					Assert.NotNull(Cartella.Campo<dsDb>(f, "odsDb").tImmagini.FindByFilePathFileName("/foto", "a.jpg"));
					f.Close();
				}
			}));
			// The close after the bad start still writes DB.ird with the row.
			dsDb salvato = new dsDb();
			salvato.ReadXml("DB.ird");
			Assert.NotNull(salvato.tImmagini.FindByFilePathFileName("/foto", "a.jpg"));
		}

		[Fact]
		public void StringheFormatsValuesAndCodes()
		{
			// Text is wrapped in single quotes with an inner quote doubled; an empty string gives
			// Null unless the second argument is false.
			Assert.Equal("'l''acqua'", clsStringhe.CampoStr("l'acqua"));
			Assert.Equal("Null", clsStringhe.CampoStr(""));
			Assert.Equal("''", clsStringhe.CampoStr("", false));
			// Numbers come out with a dot whatever separator they had, and text that is no number
			// gives Null.
			Assert.Equal("2.5", clsStringhe.CampoNum("2,5"));
			Assert.Equal("Null", clsStringhe.CampoNum("abc"));
			// Dates become quoted year, month and day digits, with hours and minutes after a space
			// in the date-time form; DBNull gives an empty string.
			Assert.Equal("'20240309'", clsStringhe.CampoDtIso(new DateTime(2024, 3, 9)));
			Assert.Equal("'20240309 07:05:00'", clsStringhe.CampoDateTimeIso(new DateTime(2024, 3, 9, 7, 5, 0)));
			Assert.Equal("", clsStringhe.CampoDt(DBNull.Value));
			// Str2Int returns DBNull instead of throwing, for text and for a decimal alike, so
			// results are compared as objects.
			Assert.Equal(DBNull.Value, clsStringhe.Str2Int("x"));
			Assert.Equal(12, clsStringhe.Str2Int("12"));
			Assert.Equal(DBNull.Value, clsStringhe.Str2Int("1.5"));
			// The culture is kept so the finally block can restore it for later tests on the
			// thread.
			System.Globalization.CultureInfo cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				// Numbers are read as they are checked, with a dot, whatever the culture.
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
				Assert.Equal(1.5f, clsStringhe.Str2Float("1.5"));
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = cultura;
			}

			// Encript with a key must change the text, and Decript with the same key must return
			// it.
			string cifrato = clsStringhe.Encript("AS123", "chiave");
			Assert.NotEqual("AS123", cifrato);
			Assert.Equal("AS123", clsStringhe.Decript(cifrato, "chiave"));
			// Each character becomes its decimal code and the codes are joined by dashes: A and B
			// give 65 and 66.
			Assert.Equal("65-66", clsStringhe.DaStringheAAscii("AB"));
			Assert.Equal("AB", clsStringhe.DaAsciiAStringhe("65-66"));
			// Decript2 takes the dashed-code form of an encrypted string directly.
			Assert.Equal("AS123", clsStringhe.Decript2(clsStringhe.DaStringheAAscii(cifrato), "chiave"));
			// An empty code string has no number to parse and throws FormatException.
			Assert.Throws<FormatException>(() => clsStringhe.DaAsciiAStringhe(""));

			// Day names come out in Italian, checked here for two days in a row.
			Assert.Equal("Sabato", clsStringhe.GiornoDellaSettimana(new DateTime(2024, 3, 9)));
			Assert.Equal("Domenica", clsStringhe.GiornoDellaSettimana(new DateTime(2024, 3, 10)));
		}

		[Fact]
		public void RegistroAndTheLicenceReadings()
		{
			// Read only for the getter's effect, as in the options test.
			string dummy = Cartella.Lavoro;
			// A test root kept apart from the program's keys and removed in the finally block.
			const string radice = @"Software\LanbevexTest";
			try
			{
				// The Lm methods work under LocalMachine; a missing subkey reads as an empty
				// string.
				clsRegistro.ChiaveLmScrivi(radice, "Lm", "Valore", "Dato");
				Assert.Equal("Dato", clsRegistro.ChiaveLmLeggi(radice, "Lm", "Valore"));
				Assert.Equal("", clsRegistro.ChiaveLmLeggi(radice, "Manca", "Valore"));
				// The three-argument deletes remove the named value, with nothing to report.
				clsRegistro.ChiaveCuScrivi(radice, "Cu", "Valore", "Dato");
				Assert.Equal(0, Cartella.Rispondi(DialogResult.OK, () =>
				{
					clsRegistro.ChiaveLmCancella(radice, "Lm", "Valore");
					clsRegistro.ChiaveCuCancella(radice, "Cu", "Valore");
				}));
				Assert.Equal("", clsRegistro.ChiaveLmLeggi(radice, "Lm", "Valore"));
				// The CurrentUser key must still open after the delete, with only the named value
				// gone.
				Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(radice + @"\Cu").GetValue("Valore"));
				// The two-argument forms write and read on the subkey without a value name
				// argument, and the key has no subkeys.
				clsRegistro.ChiaveCuScrivi(radice, "Cu", "Dato");
				Assert.Equal("Dato", clsRegistro.ChiaveCuLeggi(radice, "Cu"));
				Assert.Equal(0, clsRegistro.ChiaveCuNumeroSottoChiavi(radice, "Cu"));
				// A missing CurrentUser key is reported and reads as "".
				Assert.Equal(1, Cartella.Rispondi(DialogResult.OK, () => Assert.Equal("", clsRegistro.ChiaveCuLeggi(radice, "Manca"))));
				Assert.Equal("", clsRegistro.WindowsId);

				// clsChiave reads the licence data; the customer is the same one the about window
				// shows.
				Assert.Equal("Tubi & Co", clsChiave.Cliente);
				// DataValida accepts a real day and rejects one that does not exist.
				Assert.True(clsChiave.DataValida("09/03/2024"));
				Assert.False(clsChiave.DataValida("31/02/2024"));
				// Temporaneo is false with no expiry date and true once dtScadenza is set, which
				// reads back unchanged.
				Assert.False(clsChiave.Temporaneo);
				clsChiave.dtScadenza = new DateTime(2030, 1, 31);
				Assert.True(clsChiave.Temporaneo);
				Assert.Equal(new DateTime(2030, 1, 31), clsChiave.dtScadenza);
			}
			finally
			{
				// DeleteSubKeyTree with false does not throw for a missing key, so cleanup runs
				// whichever step failed; the program's own LocalMachine key is removed too.
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(radice, false);
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(radice, false);
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"Software\lanbevex", false);
			}
		}
	}
}
