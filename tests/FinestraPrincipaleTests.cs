/*
 * Drives the main window's image features through the controls a user would press: the thumbnail
 * list, the file, tool, colour, adjustment, edge and counter strips, the status strip and the
 * image box they all act on. xUnit builds a new instance, and so a new main window, for each test
 * and calls Dispose after it; the constructor looks up the image box and its inner picture box
 * once. Voce and Premi reach a strip item by the names of the window's strip field and of the
 * item. Immagine exposes the viewed bitmap for pixel checks. Most tests open a generated bitmap
 * with ApriRaster, apply one command, then check size, pixels or the undo stack.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lanbevex.VaStd;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The main window's jobs, run through its strips and its image box as frmMain joins them.
	/// </summary>
	public class FinestraPrincipaleTests : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so the window exists when box and
		/// pic are looked up.
		/// </summary>
		readonly frmMain finestra = Cartella.FinestraPrincipale();
		readonly irdImageBox box;
		readonly PictureBox pic;

		public FinestraPrincipaleTests()
		{
			box = Cartella.Campo<irdImageBox>(finestra, "oirdImageBox");
			pic = Cartella.Campo<PictureBox>(box, "picImmagine");
		}

		public void Dispose()
		{
			finestra.Dispose();
		}

		/// <summary>
		/// Finds the strip field on the window by name, then the item field on that strip.
		/// </summary>
		T Voce<T>(string barra, string nome)
		{
			return Cartella.Campo<T>(Cartella.Campo<object>(finestra, barra), nome);
		}

		void Premi(string barra, string nome)
		{
			Voce<ToolStripItem>(barra, nome).PerformClick();
		}

		/// <summary>
		/// ViewedImage cast to Bitmap so GetPixel can be used.
		/// </summary>
		Bitmap Immagine { get { return (Bitmap)box.ViewedImage; } }

		[Fact]
		public void ThumbnailsListTheJpgFilesAndOpenTheClickedOne()
		{
			irdThumbnail miniature = Cartella.Campo<irdThumbnail>(finestra, "oirdThumbnail");
			// The folder is emptied first so files left from an earlier run do not change the
			// counts.
			string cartella = Directory.CreateDirectory(Path.Combine(Cartella.Lavoro, "miniature")).FullName;
			foreach (string f in Directory.GetFiles(cartella)) File.Delete(f);
			string prima = Cartella.Immagine(Path.Combine("miniature", "a.jpg"), 40, 30, Color.Green);
			Cartella.Immagine(Path.Combine("miniature", "b.jpg"), 20, 10, Color.Green);
			Cartella.Immagine(Path.Combine("miniature", "c.bmp"), 20, 10, Color.Green);
			// Of the three files only the two .jpg ones are listed, and choosing the folder stores
			// it as PathImgDef.
			miniature.SelectedPath = cartella;
			ListView elenco = Cartella.Campo<ListView>(miniature, "lsvFile");
			Assert.Equal(2, elenco.Items.Count);
			Assert.Equal(cartella, frmOpzioni.ImpostazioniGet("PathImgDef"));

			elenco.Items.Cast<ListViewItem>().First(i => i.Text == "a.jpg").Selected = true;
			// A click on the selected item opens it in the box at 40x30 and switches to the mask
			// tool.
			Cartella.Mouse(elenco, "Click", 0, 0);
			Assert.Equal(new Size(40, 30), box.ImageSize);
			Assert.Equal(irdPictureBoxStrumenti.Maschera, box.StrumentoAttivo);

			// A file added after listing appears only after btnAggiorna, giving three.
			Cartella.Immagine(Path.Combine("miniature", "d.jpg"), 20, 10, Color.Green);
			Cartella.Campo<Button>(miniature, "btnAggiorna").PerformClick();
			Assert.Equal(3, elenco.Items.Count);

			// A folder chosen while another one loads replaces it in the list.
			string altra = Directory.CreateDirectory(Path.Combine(Cartella.Lavoro, "altra")).FullName;
			Cartella.Immagine(Path.Combine("altra", "e.jpg"), 20, 10, Color.Green);
			// The change to altra is queued on the message loop, so it arrives while the next
			// folder change is loading.
			miniature.BeginInvoke(new Action(() => miniature.SelectedPath = altra));
			// The trailing separator makes this text differ from the folder already selected.
			miniature.SelectedPath = cartella + Path.DirectorySeparatorChar;
			Assert.Equal(new[] { "e.jpg" }, elenco.Items.Cast<ListViewItem>().Select(i => i.Text));
			// The thumbnail folder is set back before the delete below.
			miniature.SelectedPath = cartella;

			elenco.Items.Cast<ListViewItem>().First(i => i.Text == "a.jpg").Selected = true;
			// Deleting asks once, answered Yes; the file is removed and the list drops to two.
			Assert.Equal(1, Cartella.Rispondi(DialogResult.Yes, () => Cartella.Campo<ToolStripMenuItem>(miniature, "smnuCancella").PerformClick()));
			Assert.False(File.Exists(prima));
			Assert.Equal(2, elenco.Items.Count);
		}

		[Fact]
		public void FileStripSavesWalksTheHistoryAndZooms()
		{
			// An 80x40 image with an empty history, so undo starts disabled.
			box.ApriRaster(Cartella.Immagine("file.bmp", 80, 40, Color.Blue));
			ToolStripItem annulla = Voce<ToolStripItem>("irdImageToolStripFile1", "sbtnAnnulla");
			ToolStripItem ripeti = Voce<ToolStripItem>("irdImageToolStripFile1", "sbtnRipeti");
			Assert.False(annulla.Enabled);

			// Rotating fills the undo stack, and the button's tooltip names the step from
			// StackAnnullaText.
			Premi("irdImageToolStripTool21", "sbtnRuotaOrario");
			Assert.True(annulla.Enabled);
			Assert.Equal("Annulla " + box.StackAnnullaText, annulla.ToolTipText);
			// Undo brings back 80x40 and moves the step to redo, which then reapplies it as 40x80.
			annulla.PerformClick();
			Assert.Equal(new Size(80, 40), box.ImageSize);
			Assert.False(annulla.Enabled);
			Assert.True(ripeti.Enabled);
			ripeti.PerformClick();
			Assert.Equal(new Size(40, 80), box.ImageSize);

			// The file written under a .png name must read back as PNG data.
			string salvata = Path.Combine(Cartella.Lavoro, "salvata.png");
			box.IrdBitmap.Salva(salvata);
			using (Image letta = Image.FromFile(salvata))
				Assert.Equal(ImageFormat.Png.Guid, letta.RawFormat.Guid);

			ToolStripComboBox zoom = Voce<ToolStripComboBox>("irdImageToolStripFile1", "scmbZoom");
			// Index 3 is 200 percent: the 40-pixel-wide rotated image gives an 80-pixel-wide
			// picture box.
			zoom.SelectedIndex = 3;
			Assert.Equal(200F, box.Zoom);
			Assert.Equal(80, pic.Width);
			// Adatta fits the image's 80-pixel height to the box, so the zoom is 100 times the box
			// height over 80.
			zoom.SelectedItem = "Adatta";
			Assert.Equal(100F * box.Height / 80, box.Zoom, 3);
		}

		[Fact]
		public void MaskSelectsResizesWithItsHandlesAndCrops()
		{
			// A 100x80 image with the mask tool; dragging from 10,10 to 50,40 completes a mask and
			// enables the crop button.
			box.ApriRaster(Cartella.Immagine("maschera.bmp", 100, 80, Color.Yellow));
			Premi("irdImageToolStripTool11", "sbtnMaschera");
			Assert.Equal(irdPictureBoxStrumenti.Maschera, box.StrumentoAttivo);
			Cartella.Trascina(pic, 10, 10, 50, 40);
			Assert.Equal(irdPictureBoxStatiStrumento.Completo, box.StatoStrumento);
			Assert.True(Voce<ToolStripItem>("irdImageToolStripTool11", "sbtnRigagliaMaschera").Enabled);

			// The south-east handle moves that corner only.
			Cartella.Trascina(pic, 50, 40, 60, 70);
			// Dragging from the corner at 50,40 to 60,70 leaves the first point at 10,10.
			Assert.Equal(new Point(10, 10), box.PuntoPrimo);
			Assert.Equal(new Point(60, 70), box.PuntoSecondo);

			// Cropping gives 60-10 by 70-10, that is 50x60, and drops the active tool.
			Premi("irdImageToolStripTool11", "sbtnRigagliaMaschera");
			Assert.Equal(new Size(50, 60), box.ImageSize);
			Assert.Equal(irdPictureBoxStrumenti.Nessuno, box.StrumentoAttivo);
		}

		[Fact]
		public void ResizeRotateAndFlip()
		{
			ToolStripItem ridimensiona = Voce<ToolStripItem>("irdImageToolStripTool21", "sbtnRidimensiona");
			// With no image the resize button is disabled.
			Assert.False(ridimensiona.Enabled);
			// A 30x20 bitmap with one red pixel at its top-left corner, followed through flips and
			// rotations.
			Bitmap b = new Bitmap(30, 20);
			b.SetPixel(0, 0, Color.Red);
			string file = Path.Combine(Cartella.Lavoro, "ruota.bmp");
			b.Save(file, ImageFormat.Bmp);
			box.ApriRaster(file);
			Assert.True(ridimensiona.Enabled);
			// A click on the button meets the button, not a box's TextBox laid over it.
			ToolStrip strumenti = Cartella.Campo<ToolStrip>(finestra, "irdImageToolStripTool21");
			Rectangle pulsante = ridimensiona.Bounds;
			// GetChildAtPoint must find no control at the button's centre.
			Assert.Null(strumenti.GetChildAtPoint(new Point(pulsante.X + pulsante.Width / 2, pulsante.Y + pulsante.Height / 2)));

			ToolStripTextBox larghezza = Voce<ToolStripTextBox>("irdImageToolStripTool21", "stxtWidth");
			// A width of 0 disables resizing; 60 by 50 enables it and gives that size, then undo
			// restores the image.
			larghezza.Text = "0";
			Assert.False(ridimensiona.Enabled);
			larghezza.Text = "60";
			Voce<ToolStripTextBox>("irdImageToolStripTool21", "stxtHeight").Text = "50";
			ridimensiona.PerformClick();
			Assert.Equal(new Size(60, 50), box.ImageSize);
			box.Annulla();

			// A picture as opened (drawn through Graphics) is flipped, and undo brings it back.
			box.ApriRaster(file);
			// A horizontal flip of width 30 moves the red pixel from x 0 to x 29, and undo moves
			// it back.
			Premi("irdImageToolStripTool21", "sbtnCapovolgiOrizzontalmente");
			Assert.Equal(Color.Red.ToArgb(), Immagine.GetPixel(29, 0).ToArgb());
			box.Annulla();
			Assert.Equal(Color.Red.ToArgb(), Immagine.GetPixel(0, 0).ToArgb());
			// A vertical flip of height 20 moves it to y 19.
			Premi("irdImageToolStripTool21", "sbtnCapovolgiVerticalmente");
			Assert.Equal(Color.Red.ToArgb(), Immagine.GetPixel(0, 19).ToArgb());

			// The picture box takes the rotated size at once.
			Premi("irdImageToolStripTool21", "sbtnRuotaOrario");
			Assert.Equal(Color.Red.ToArgb(), Immagine.GetPixel(0, 0).ToArgb());
			Assert.Equal(new Size(20, 30), pic.Size);
			// Counter-clockwise maps x,y to y, width-1-x on the 20-wide image: 0,0 goes to 0,19,
			// and the box takes 30x20 again.
			Premi("irdImageToolStripTool21", "sbtnRuotaAntiorario");
			Assert.Equal(Color.Red.ToArgb(), Immagine.GetPixel(0, 19).ToArgb());
			Assert.Equal(new Size(30, 20), pic.Size);
		}

		[Fact]
		public void ColourPickTakesTheClickedPixel()
		{
			Bitmap b = new Bitmap(40, 40);
			// White with an orange square from 20,20 to 40,40, so the click at 30,30 lands on
			// orange.
			using (Graphics g = Graphics.FromImage(b)) { g.Clear(Color.White); g.FillRectangle(Brushes.Orange, 20, 20, 20, 20); }
			string file = Path.Combine(Cartella.Lavoro, "colore.bmp");
			b.Save(file, ImageFormat.Bmp);
			box.ApriRaster(file);

			Premi("irdImageToolStripColori1", "sbtnPrelevaColore");
			Assert.Equal(irdPictureBoxStrumenti.PrelevaColore, box.StrumentoAttivo);
			// A drag with the same start and end acts as a single click.
			Cartella.Trascina(pic, 30, 30, 30, 30);
			Assert.Equal(Color.Orange.ToArgb(), box.ForeColor.ToArgb());
			irdToolStripPicture campione = Voce<irdToolStripPicture>("irdImageToolStripColori1", "spicColore");
			Assert.Equal(Color.Orange.ToArgb(), campione.BackColor.ToArgb());
			// Clicking the swatch opens one dialog, cancelled here.
			Assert.Equal(1, Cartella.Rispondi(DialogResult.Cancel, () => Cartella.Mouse(campione.PictureBox, "Click", 0, 0)));
		}

		[Fact]
		public void TheTopPanelShowsEveryStripApartAndTheAdjustmentSwatchOpensTheColourDialog()
		{
			// Every strip in the top panel must fit within its height and overlap no other strip's
			// bounds.
			ToolStripPanel pannello = Cartella.Campo<ToolStripContainer>(finestra, "toolStripContainer1").TopToolStripPanel;
			ToolStrip[] barre = pannello.Controls.Cast<ToolStrip>().ToArray();
			foreach (ToolStrip a in barre)
			{
				Assert.True(a.Bottom <= pannello.Height, a.Name);
				Assert.DoesNotContain(barre, b => b != a && b.Bounds.IntersectsWith(a.Bounds));
			}

			box.ApriRaster(Cartella.Immagine("campione.bmp", 20, 20, Color.White));
			// The adjustment strip's swatch opens one dialog too, cancelled here.
			PictureBox campione = Voce<irdToolStripPicture>("irdImageToolStripRegolazioni1", "spicColore").PictureBox;
			Assert.Equal(1, Cartella.Rispondi(DialogResult.Cancel, () => Cartella.Mouse(campione, "Click", 0, 0)));
		}

		[Fact]
		public void AdjustmentsFollowTheBarsAndThePickedColour()
		{
			// A 20x20 grey image with every channel at 100.
			box.ApriRaster(Cartella.Immagine("regola.bmp", 20, 20, Color.FromArgb(100, 100, 100)));
			ToolStripProgressBar luminosita = Voce<ToolStripProgressBar>("irdImageToolStripRegolazioni1", "spbrLuminosita");
			ProgressBar barra = luminosita.ProgressBar;
			Cartella.Mouse(barra, "MouseDown", 0, 0);
			// The release point is chosen to map back to position 276 on the bar; integer division
			// may land one lower, and the expected value follows it.
			int x = 276 * barra.Width / luminosita.Maximum;
			Cartella.Mouse(barra, "MouseUp", x, 0);
			// After the release the bar reads 256, and the red channel gains the mapped position
			// less 256, about 20.
			Assert.Equal(256, luminosita.Value);
			Assert.Equal(100 + x * luminosita.Maximum / barra.Width - 256, Immagine.GetPixel(5, 5).R);

			Voce<ToolStripItem>("irdImageToolStripRegolazioni1", "sbtnUsaColore").PerformClick();
			ToolStripProgressBar contrasto = Voce<ToolStripProgressBar>("irdImageToolStripRegolazioni1", "spbrContrasto");
			Cartella.Mouse(contrasto.ProgressBar, "MouseDown", 0, 0);
			// The contrast drag ends just past position 150 of the bar; the bar then reads 100 and
			// the grey drops below 120.
			Cartella.Mouse(contrasto.ProgressBar, "MouseUp", contrasto.ProgressBar.Width * 150 / contrasto.Maximum + 1, 0);
			Assert.Equal(100, contrasto.Value);
			Assert.True(Immagine.GetPixel(5, 5).R < 120);

			// Black and white turns the darkened grey pixel black.
			Premi("irdImageToolStripRegolazioni1", "sbtnBiancoNero");
			Assert.Equal(Color.Black.ToArgb(), Immagine.GetPixel(5, 5).ToArgb());

			// With the colour option on, the contrast turns about the swatch's colour.
			box.ApriRaster(Cartella.Immagine("regola.bmp", 20, 20, Color.FromArgb(100, 100, 100)));
			Voce<ToolStripItem>("irdImageToolStripRegolazioni1", "sbtnUsaColore").PerformClick();
			// Foreground and swatch get opposite colours, so the darkening below 100 depends on
			// which one the contrast uses.
			box.ForeColor = Color.Black;
			Voce<irdToolStripPicture>("irdImageToolStripRegolazioni1", "spicColore").PictureBox.BackColor = Color.White;
			Cartella.Mouse(contrasto.ProgressBar, "MouseDown", 0, 0);
			Cartella.Mouse(contrasto.ProgressBar, "MouseUp", contrasto.ProgressBar.Width * 150 / contrasto.Maximum + 1, 0);
			Assert.True(Immagine.GetPixel(5, 5).R < 100);

			// A reddish image; after grey scale the three channels must be equal.
			box.ApriRaster(Cartella.Immagine("grigi.bmp", 20, 20, Color.FromArgb(200, 40, 40)));
			Premi("irdImageToolStripRegolazioni1", "sbtnScalaDiGrigi");
			Color grigio = Immagine.GetPixel(5, 5);
			Assert.True(grigio.R == grigio.G && grigio.G == grigio.B);
		}

		[Fact]
		public void EdgeFiltersRun()
		{
			// Each filter runs on a fresh image, black above row 10 and white from it, and must
			// push one undo step and leave row 10 unlike row 3.
			foreach (string filtro in new[] { "sbtnEdgeDetectionQuick", "sbtnEdgeDetectionDifference", "sbtnEdgeDetectionDifference2" })
			{
				Bitmap b = new Bitmap(20, 20);
				using (Graphics g = Graphics.FromImage(b)) { g.Clear(Color.Black); g.FillRectangle(Brushes.White, 0, 10, 20, 10); }
				string file = Path.Combine(Cartella.Lavoro, "bordi.bmp");
				b.Save(file, ImageFormat.Bmp);
				box.ApriRaster(file);
				Premi("irdImageToolStripEdge1", filtro);
				Assert.Equal(1, box.StackAnnullaCount);
				Assert.NotEqual(Immagine.GetPixel(5, 10).ToArgb(), Immagine.GetPixel(5, 3).ToArgb());
			}

			// The Hough transform of one edge point is a curve through every angle, one a row.
			Bitmap punto = new Bitmap(20, 20);
			// A single white point at 15,4 on black.
			using (Graphics g = Graphics.FromImage(punto)) g.Clear(Color.Black);
			punto.SetPixel(15, 4, Color.White);
			string puntoFile = Path.Combine(Cartella.Lavoro, "punto.bmp");
			punto.Save(puntoFile, ImageFormat.Bmp);
			box.ApriRaster(puntoFile);
			box.TrasformataHough();
			Assert.True(Enumerable.Range(0, 20).Count(y => Enumerable.Range(0, 20).Any(x => Immagine.GetPixel(x, y).R > 0)) > 1);
		}

		[Fact]
		public void EllipseToolDrawsEachDraggedRectangle()
		{
			// Two drags draw two ellipses, each an undo step; 60,20 is the left end of the middle
			// row of the second rectangle, 60 to 90 by 10 to 30, where its black outline passes.
			box.ApriRaster(Cartella.Immagine("ellissi.bmp", 100, 80, Color.Yellow));
			box.AvviaEllisse();
			Cartella.Trascina(pic, 10, 10, 50, 40);
			Cartella.Trascina(pic, 60, 10, 90, 30);
			Assert.Equal(Color.Black.ToArgb(), Immagine.GetPixel(60, 20).ToArgb());
			Assert.Equal(2, box.StackAnnullaCount);
		}

		[Fact]
		public void CounterCountsTheTubesAndFollowsTheManualSteps()
		{
			// Sixteen white rings on black, four rows of four with odd rows shifted 20 right.
			// Centres start at 50,50, 40 apart across and 35 down, and each ring is 40 wide around
			// a 32-wide hole, so the corners stay empty.
			Bitmap b = new Bitmap(300, 260);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.Black);
				for (int i = 0; i < 4; i++)
					for (int j = 0; j < 4; j++)
					{
						int cx = 50 + i * 40 + (j % 2) * 20, cy = 50 + j * 35;
						g.FillEllipse(Brushes.White, cx - 20, cy - 20, 40, 40);
						g.FillEllipse(Brushes.Black, cx - 16, cy - 16, 32, 32);
					}
			}
			string file = Path.Combine(Cartella.Lavoro, "fascio.bmp");
			b.Save(file, ImageFormat.Bmp);
			box.ApriRaster(file);

			ToolStripItem risultato = Voce<ToolStripItem>("irdImageToolStripCounter1", "slblRisultato");
			// The automatic count must find the 16 rings.
			Premi("irdImageToolStripCounter1", "sbtnAvviaConteggio");
			Assert.Equal("n: 16", risultato.Text);

			// Adding at the empty corner 280,240 gives 17, and two subtractions at other empty
			// corners give 15.
			Premi("irdImageToolStripCounter1", "sbtnAggiungi");
			Cartella.Trascina(pic, 280, 240, 280, 240);
			Assert.Equal("n: 17", risultato.Text);
			Premi("irdImageToolStripCounter1", "sbtnSottrai");
			Cartella.Trascina(pic, 280, 20, 280, 20);
			Cartella.Trascina(pic, 20, 240, 20, 240);
			Assert.Equal("n: 15", risultato.Text);
			// Two undos give back both subtractions, and one redo takes one again, leaving 16.
			box.Annulla();
			box.Annulla();
			Assert.Equal("n: 17", risultato.Text);
			box.Ripeti();
			Assert.Equal("n: 16", risultato.Text);

			dsDb db = Cartella.Campo<dsDb>(finestra, "odsDb");
			// Saving stores a row under the working folder and file name, with both counts at 16,
			// the original as JPEG and the processed image.
			Premi("irdImageToolStripCounter1", "sbtnSalva");
			dsDb.tImmaginiRow riga = db.tImmagini.FindByFilePathFileName(Cartella.Lavoro, "fascio.bmp");
			Assert.Equal(16u, riga.NTubiEff);
			Assert.Equal(16u, riga.NTubiRil);
			using (Image originale = Image.FromStream(new MemoryStream(riga.ImgOrig)))
				Assert.Equal(ImageFormat.Jpeg.Guid, originale.RawFormat.Guid);
			Assert.NotNull(riga.ImgAtt);

			// Saving the same image again asks once; answering No leaves the row count unchanged.
			int righe = db.tImmagini.Rows.Count;
			Assert.Equal(1, Cartella.Rispondi(DialogResult.No, () => Premi("irdImageToolStripCounter1", "sbtnSalva")));
			Assert.Equal(righe, db.tImmagini.Rows.Count);
		}

		[Fact]
		public void CounterIgnoresThePaddingAtTheEndOfEachRow()
		{
			var risposte = new System.Collections.Generic.List<string>();
			// The same six rings at two widths: a 24-bit row of 186 pixels is 558 bytes padded to
			// 560, while 188 pixels fill 564 exactly, and both counts must agree.
			foreach (int larghezza in new[] { 186, 188 })
			{
				Bitmap b = new Bitmap(larghezza, 132);
				using (Graphics g = Graphics.FromImage(b))
				{
					g.Clear(Color.Black);
					for (int i = 0; i < 3; i++)
						for (int j = 0; j < 2; j++)
						{
							int cx = 48 + i * 36 + j * 18, cy = 50 + j * 31;
							g.FillEllipse(Brushes.White, cx - 18, cy - 18, 36, 36);
							g.FillEllipse(Brushes.Black, cx - 14, cy - 14, 28, 28);
						}
				}
				string file = Path.Combine(Cartella.Lavoro, "padding" + larghezza + ".bmp");
				b.Save(file, ImageFormat.Bmp);
				box.ApriRaster(file);

				// the heap the locked buffers come from holds zeros, which read as black marks
				int dimensione = (larghezza * 3 + 3) / 4 * 4 * 132;
				// Sixty-four zero-filled blocks are freed again, so that memory is free for the
				// count's buffers.
				IntPtr[] blocchi = new IntPtr[64];
				for (int k = 0; k < blocchi.Length; k++)
				{
					blocchi[k] = Marshal.AllocHGlobal(dimensione);
					Marshal.Copy(new byte[dimensione], 0, blocchi[k], dimensione);
				}
				foreach (IntPtr blocco in blocchi)
					Marshal.FreeHGlobal(blocco);

				Premi("irdImageToolStripCounter1", "sbtnAvviaConteggio");
				risposte.Add(Voce<ToolStripItem>("irdImageToolStripCounter1", "slblRisultato").Text);
			}
			Assert.Equal(risposte[1], risposte[0]);
		}

		[Fact]
		public void StatusStripShowsThePointerAndTheCountProgress()
		{
			// At zoom 200 the pointer at 40,60 on the picture box is pixel 20,30 of the image.
			box.ApriRaster(Cartella.Immagine("stato.bmp", 100, 100, Color.White));
			box.Zoom = 200;
			StatusStrip stato = Cartella.Campo<StatusStrip>(finestra, "irdImageStatusStripStd1");
			Cartella.Mouse(pic, "MouseMove", 40, 60);
			Assert.Equal("x: 20  y: 30", stato.Items[0].Text);

			bool visibile = false;
			// The handler records whether the progress item is visible during a step; it must show
			// while counting and hide once ObjCounter returns.
			irdImageBox.AdvancedStepEventHandler passo = (s, e) => visibile = stato.Items[1].Visible;
			box.AdvancedStep += passo;
			box.ObjCounter();
			// Removed so the second count below does not call it.
			box.AdvancedStep -= passo;
			Assert.True(visibile);
			Assert.False(stato.Items[1].Visible);

			// A disposed box no longer follows the counter.
			int passiAltro = 0;
			irdImageBox altro = new irdImageBox();
			altro.AdvancedStep += (s, e) => passiAltro++;
			altro.Dispose();
			box.ObjCounter();
			Assert.Equal(0, passiAltro);
		}
	}
}
