/*
 * Drives the Lanbevex.VaStd image application from outside through xUnit facts. The facts cover
 * the main window's strip layout and image display, the 3×3 convolution filter, the undo and redo
 * stacks of irdBitmap, and the settings and image datasets that persist to XML files. Cartella
 * supplies the fixtures: the main window, sample bitmap files of a given size and colour, a
 * private field fetched by name, and the working folder. The dataset fact reads and writes files
 * by relative name and touches Cartella.Lavoro before any of them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanbevex.VaStd;
using Xunit;

namespace Tests
{
	public class LanbevexTests
	{
		[Fact]
		public void MainWindowOpensWithItsStripsAndShowsAnImage()
		{
			using (frmMain f = Cartella.FinestraPrincipale())
			{
				ToolStripContainer contenitore = (ToolStripContainer)f.Controls[0];
				Assert.Equal(8, contenitore.TopToolStripPanel.Controls.Count);
				Assert.IsType<irdImageStatusStripStd>(contenitore.BottomToolStripPanel.Controls[0]);
				Assert.Contains(contenitore.ContentPanel.Controls.Cast<Control>(), c => c is irdThumbnail);

				// The image box is a private field, so it is fetched by its name through
				// Cartella.Campo.
				irdImageBox box = Cartella.Campo<irdImageBox>(f, "oirdImageBox");
				box.ApriRaster(Cartella.Immagine("avvio.bmp", 40, 30, Color.Red));
				Assert.Equal(new Size(40, 30), box.ImageSize);
				// (5,5) lies inside the 40×30 image, so its colour shows that the box displays the
				// red bitmap just opened.
				Assert.Equal(Color.Red.ToArgb(), ((Bitmap)box.ViewedImage).GetPixel(5, 5).ToArgb());

				// A strip is unbound from its box by setting none.
				foreach (irdImageToolStripStd barra in contenitore.TopToolStripPanel.Controls.OfType<irdImageToolStripStd>())
					barra.IrdImageBox = null;
				// A size strip takes its sizes before it has a box.
				new irdImageToolStripTool2 { ResizeWidth = 640 };
			}
		}

		[Fact]
		public void Conv3x3FiltersEachChannelOfTheInnerPixelsAndClamps()
		{
			Bitmap b = new Bitmap(3, 3);
			for (int x = 0; x < 3; x++)
			{
				b.SetPixel(x, 0, Color.FromArgb(60, 0, 100));
				b.SetPixel(x, 1, Color.FromArgb(10, 10, 10));
				b.SetPixel(x, 2, Color.FromArgb(80, 100, 0));
			}
			ConvMatrix m = new ConvMatrix();
			m.TopLeft = m.TopMid = m.TopRight = -1;
			m.MidLeft = m.Pixel = m.MidRight = 0;
			m.BottomLeft = m.BottomMid = m.BottomRight = 1;
			m.Offset = 127;
			BitmapFilter.Conv3x3(b, m);

			// Centre pixel traced: red is −3·60+3·80 = 60, plus 127 gives 187. Green is 3·100 =
			// 300, plus 127 gives 427, clamped to 255. Blue is −3·100 = −300, plus 127 gives −173,
			// clamped to 0.
			Assert.Equal(Color.FromArgb(187, 255, 0).ToArgb(), b.GetPixel(1, 1).ToArgb());
			// The border pixel is expected unchanged, so the filter leaves the edge untouched.
			Assert.Equal(Color.FromArgb(10, 10, 10).ToArgb(), b.GetPixel(0, 1).ToArgb());
		}

		[Fact]
		public void UndoAndRedoWalkTheEditHistory()
		{
			irdBitmap immagine = new irdBitmap();
			immagine.Apri(Cartella.Immagine("storia.bmp", 40, 20, Color.Blue));
			immagine.RuotaSensoOrario();
			// Clockwise rotation swaps width and height, so 40×20 becomes 20×40, and it leaves a
			// described entry on the undo stack.
			Assert.Equal(new Size(20, 40), immagine.Dimensione);
			Assert.NotEqual("", immagine.StackAnnullaText);

			// Undo moves the rotation from the undo stack to the redo stack and restores the
			// original size. Redo moves it back and reapplies it.
			immagine.Annulla();
			Assert.Equal(new Size(40, 20), immagine.Dimensione);
			Assert.Equal(0, immagine.StackAnnullaCount);
			Assert.Equal(1, immagine.StackRipetiCount);

			immagine.Ripeti();
			Assert.Equal(new Size(20, 40), immagine.Dimensione);
			Assert.Equal(0, immagine.StackRipetiCount);
		}

		[Fact]
		public void DatasetsFindAndAddThroughTheirFiles()
		{
			// The value is discarded; only the access matters.
			string dummy = Cartella.Lavoro;
			// Setting one code twice keeps the last value, and adding the same code and value pair
			// twice keeps a single detail row. Both are read back from Impostazioni.ird, so each
			// call writes that file.
			frmOpzioni.ImpostazioniSet("Prova", "uno");
			frmOpzioni.ImpostazioniSet("Prova", "due");
			frmOpzioni.ImpDetSet("Elenco", "a");
			frmOpzioni.ImpDetSet("Elenco", "a");
			dsImpostazioni letto = new dsImpostazioni();
			letto.ReadXml("Impostazioni.ird");
			Assert.Equal("due", letto.tImpStd.FindByImpCod("Prova").ImpVal);
			Assert.Single(letto.tImpStdDet.Select("ImpCod = 'Elenco'"));
			Assert.NotNull(letto.tImpStdDet.FindByImpCodDetVal("Elenco", "a"));

			dsDb db = new dsDb();
			dsDb.tImmaginiRow riga = db.tImmagini.NewtImmaginiRow();
			riga.FilePath = "/foto";
			riga.FileName = "fascio.jpg";
			riga.NTubiRil = 12;
			riga.NTubiEff = 13;
			riga.Diametro = 50;
			riga.DtOraCre = new DateTime(2020, 5, 1, 10, 0, 0);
			riga.ImgOrig = null;
			riga.ImgAtt = new byte[] { 1, 2, 3 };
			db.tImmagini.AddtImmaginiRow(riga);
			dsDb.tImmaginiRow doppia = db.tImmagini.NewtImmaginiRow();
			doppia.FilePath = "/foto";
			doppia.FileName = "fascio.jpg";
			// FilePath and FileName together form the key, so a second row with the same pair is
			// rejected.
			Assert.Throws<System.Data.ConstraintException>(() => db.tImmagini.AddtImmaginiRow(doppia));
			db.WriteXml("DB.ird");

			dsDb riletto = new dsDb();
			// The XML round trip keeps the unsigned count, the date, the null original image and
			// the byte array. Looking up a key that was never added yields null.
			riletto.ReadXml("DB.ird");
			dsDb.tImmaginiRow r2 = riletto.tImmagini.FindByFilePathFileName("/foto", "fascio.jpg");
			Assert.Equal(13u, r2.NTubiEff);
			Assert.Equal(new DateTime(2020, 5, 1, 10, 0, 0), r2.DtOraCre);
			Assert.True(r2.IsImgOrigNull());
			Assert.Equal(new byte[] { 1, 2, 3 }, r2.ImgAtt);
			Assert.Null(riletto.tImmagini.FindByFilePathFileName("/foto", "altro.jpg"));
		}
	}
}
