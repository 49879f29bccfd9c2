/*
 * Exercises the MivaLor controls through xUnit facts: colour conversion, the picture box fit
 * modes, the numeric and date boxes, the data grid column styles, clipboard paste, the menu bar
 * and its buttons, and the splitter. Most tests host the controls on a shown Form so that handles
 * and layout exist. They then drive the controls through Cartella's reflection helpers, calling
 * protected Edit, Commit, Paint and event methods directly. Results are read back from the bound
 * DataTable, from painted pixels or from private fields.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MivaLor;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The MivaLor controls on a form, driven as a calling program or a user would.
	/// </summary>
	public class ControlliMivaLorTests
	{
		[Fact]
		public void HsbToRgbFollowsTheSixSectors()
		{
			float r, g, b;
			// Hue 90 lies in the second 60-degree sector. Red falls from 255 by (90-60)/60 of
			// full, giving 127.5, while green stays full and blue stays zero.
			AsColor.ConvertHSBToRGBValue(90, 1, 1, out r, out g, out b);
			Assert.Equal(new[] { 127.5f, 255f, 0f }, new[] { r, g, b });
			// A hue of 360 behaves like 0, giving pure red.
			AsColor.ConvertHSBToRGBValue(360, 1, 1, out r, out g, out b);
			Assert.Equal(new[] { 255f, 0f, 0f }, new[] { r, g, b });
			// Zero saturation gives grey at brightness times 255, whatever the hue: 0.5 × 255 =
			// 127.5.
			AsColor.ConvertHSBToRGBValue(200, 0, 0.5f, out r, out g, out b);
			Assert.Equal(new[] { 127.5f, 127.5f, 127.5f }, new[] { r, g, b });
			// A hue past 360 falls in no sector and yields black.
			AsColor.ConvertHSBToRGBValue(400, 1, 1, out r, out g, out b);
			Assert.Equal(new[] { 0f, 0f, 0f }, new[] { r, g, b });
			// The Color overload turns the 127.5 channel into 127, so the fraction is dropped
			// rather than rounded.
			Assert.Equal(Color.FromArgb(127, 255, 0).ToArgb(), AsColor.ConvertHSBToRGB(90, 1, 1).ToArgb());
		}

		[Fact]
		public void PictureBoxSizeModes()
		{
			using (Form f = new Form())
			{
				AsPictureBox box = new AsPictureBox { Size = new Size(300, 300) };
				f.Controls.Add(box);
				f.Show();
				Bitmap immagine = new Bitmap(400, 200);
				box.Image = immagine;
				Assert.Same(immagine, box.Image);
				// A plain image leaves the base PictureBox in Normal mode.
				Assert.Equal(PictureBoxSizeMode.Normal, ((PictureBox)box).SizeMode);

				box.SizeMode = AsPictureBoxSizeMode.Adatta;
				// Adatta swaps in a copy scaled to fit with its ratio kept. A 400x200 image in a
				// 300x300 box scales by 300/400 = 0.75, giving 300x150, which is then centred.
				Assert.Equal(new Size(300, 150), box.Image.Size);
				Assert.Equal(PictureBoxSizeMode.CenterImage, ((PictureBox)box).SizeMode);
				Image adattata = box.Image;
				box.Size = new Size(100, 300);
				// A resize fits the image again: 100/400 = 0.25 gives 100x50.
				Assert.Equal(new Size(100, 50), box.Image.Size);
				// The fitted copy that a new one replaces is released.
				Assert.Throws<ArgumentException>(() => adattata.Width);

				box.SizeMode = AsPictureBoxSizeMode.Centra;
				// Centra shows the original image again, not a scaled copy.
				Assert.Same(immagine, box.Image);
				Assert.Equal(PictureBoxSizeMode.CenterImage, ((PictureBox)box).SizeMode);
				box.SizeMode = AsPictureBoxSizeMode.Strech;
				Assert.Equal(PictureBoxSizeMode.StretchImage, ((PictureBox)box).SizeMode);
			}
		}

		[Fact]
		public void NumericBoxFormatsLimitsAndRefusesLetters()
		{
			AsNumericBox numero = new AsNumericBox { Formato = "0.00" };
			Assert.Equal(HorizontalAlignment.Right, numero.TextAlign);
			numero.Text = "12.5";
			// The expected text is built with ToString, so it uses the machine's decimal separator
			// rather than a hard-coded one.
			Assert.Equal(12.5.ToString("0.00"), numero.Text);
			Assert.Equal(12.5, numero.Valore);

			// Text that does not parse is refused, and the last accepted value is shown again.
			numero.Text = "12a";
			Assert.Equal(12.5.ToString("0.00"), numero.Text);

			numero.Formato = "";
			numero.UtilizzaLimiti = true;
			numero.ValoreMinimo = 0;
			numero.ValoreMassimo = 100;
			numero.Text = "40";
			// With limits of 0 to 100, both 150 and -3 are refused, so the last accepted 40 stays.
			numero.Text = "150";
			Assert.Equal("40", numero.Text);
			numero.Text = "-3";
			Assert.Equal("40", numero.Text);
			numero.Valore = 70;
			Assert.Equal(70, numero.Valore);

			// Text is checked, read and shown in the format of the UI culture, whatever the
			// regional one, currency symbol included.
			System.Globalization.CultureInfo regionale = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Globalization.CultureInfo interfaccia = System.Threading.Thread.CurrentThread.CurrentUICulture;
			try
			{
				// The regional culture writes decimals with a comma and the UI culture with a
				// point. Reading "1.5" as one and a half and showing $1.50 therefore proves that
				// the UI culture wins.
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
				AsNumericBox importo = new AsNumericBox { Formato = "C" };
				importo.Text = "1.5";
				Assert.Equal("$1.50", importo.Text);
				Assert.Equal(1.5, importo.Valore);
			}
			finally
			{
				// Cultures are restored in finally so that later tests on this thread are
				// unaffected.
				System.Threading.Thread.CurrentThread.CurrentCulture = regionale;
				System.Threading.Thread.CurrentThread.CurrentUICulture = interfaccia;
			}
		}

		[Fact]
		public void DateTextBoxShowsItsFormat()
		{
			AsDateTextBox data = new AsDateTextBox();
			data.Text = new DateTime(2024, 3, 9).ToString();
			// The default format shows the weekday, day, month name and year in the current
			// culture.
			Assert.Equal(string.Format("{0:dddd  d MMMM yyyy}", new DateTime(2024, 3, 9)), data.Text);
			data.Formato = "yyyy-MM-dd";
			data.Text = new DateTime(2024, 3, 9).ToString();
			Assert.Equal("2024-03-09", data.Text);
			data.Text = "non una data";
			// Unlike the numeric box, text that is not a date is kept as typed.
			Assert.Equal("non una data", data.Text);
			Assert.Equal(FormBorderStyle.None, new AsForm().FormBorderStyle);
		}

		/// <summary>
		/// The two rows differ in every column. The second row has a bool of true, a far-future
		/// date and a partial progress, so painting and toggling can be compared against the first
		/// row.
		/// </summary>
		static DataSet Dati()
		{
			DataSet ds = new DataSet();
			DataTable t = ds.Tables.Add("T");
			t.Columns.Add("Attivo", typeof(bool));
			t.Columns.Add("Tipo", typeof(string));
			t.Columns.Add("Scadenza", typeof(DateTime));
			t.Columns.Add("Parola", typeof(string));
			t.Columns.Add("Avanzamento", typeof(int));
			t.Rows.Add(false, "2", new DateTime(2000, 1, 1), "segreto", 0);
			t.Rows.Add(true, "1", new DateTime(2999, 1, 1), "altro", 50);
			return ds;
		}

		/// <summary>
		/// Nome and Codice are properties so the combo column can bind to them when an ArrayList is
		/// its source.
		/// </summary>
		class Voce
		{
			public string Nome { get; set; }
			public string Codice { get; set; }
		}

		[Fact]
		public void DataGridColumnsEditStoreAndPaint()
		{
			using (Form f = new Form { Size = new Size(600, 300) })
			{
				DataSet ds = Dati();
				DataTable tipi = new DataTable();
				tipi.Columns.Add("Codice", typeof(string));
				tipi.Columns.Add("Nome", typeof(string));
				tipi.Rows.Add("1", "Uno");
				tipi.Rows.Add("2", "Due");

				AsDataGridBoolColumn attivo = new AsDataGridBoolColumn { MappingName = "Attivo" };
				asDataGridComboBoxColumn tipo = new asDataGridComboBoxColumn(tipi, "Nome", "Codice") { MappingName = "Tipo" };
				asDataGridDateTimePickerColumn scadenza = new asDataGridDateTimePickerColumn(false, true) { MappingName = "Scadenza" };
				asDataGridTextBoxPassword parola = new asDataGridTextBoxPassword { MappingName = "Parola" };
				asDataGridColoredTextBoxColumn avanzamento = new asDataGridColoredTextBoxColumn { MappingName = "Avanzamento" };
				DataGridTableStyle stile = new DataGridTableStyle { MappingName = "T" };
				// The order of the styles gives the column indexes, 0 to 4, that GetCellBounds and
				// CurrentCell use.
				stile.GridColumnStyles.AddRange(new DataGridColumnStyle[] { attivo, tipo, scadenza, parola, avanzamento });
				AsDataGrid griglia = new AsDataGrid { Dock = DockStyle.Fill };
				griglia.TableStyles.Add(stile);
				griglia.SetDataBinding(ds, "T");
				f.Controls.Add(griglia);
				f.Show();
				// This is the same CurrencyManager the grid binds through, and it is passed to the
				// protected Edit, Commit and Paint calls.
				CurrencyManager cm = (CurrencyManager)griglia.BindingContext[ds, "T"];
				DataTable t = ds.Tables["T"];
				Rectangle cella = new Rectangle(0, 0, 100, 20);

				// Showing the grid edits its current cell, row 0 of the bool column, and flips nothing.
				Assert.Equal(false, t.Rows[0]["Attivo"]);
				var cambi = new System.Collections.Generic.List<BoolValueChangedEventArgs>();
				attivo.BoolValueChanged += (s, e) => cambi.Add(e);
				// One click toggles the stored value once, and it stays when the current cell moves.
				Rectangle riga1 = griglia.GetCellBounds(1, 0);
				Cartella.Mouse(griglia, "MouseDown", riga1.X + riga1.Width / 2, riga1.Y + riga1.Height / 2);
				Application.DoEvents();
				Assert.Equal(1, cambi.Count);
				Assert.Equal(1, cambi[0].Row);
				// Row 1 held true, so the reported BoolValue of false is the new value.
				Assert.Equal(false, cambi[0].BoolValue);
				// A second click on the cell now being edited toggles it back.
				Cartella.Mouse(griglia, "MouseDown", riga1.X + riga1.Width / 2, riga1.Y + riga1.Height / 2);
				griglia.Refresh();
				Assert.Equal(2, cambi.Count);
				Assert.Equal(true, t.Rows[1]["Attivo"]);
				Cartella.Mouse(griglia, "MouseDown", riga1.X + riga1.Width / 2, riga1.Y + riga1.Height / 2);
				griglia.Refresh();
				griglia.CurrentCell = new DataGridCell(0, 3);
				Assert.Equal(3, cambi.Count);
				// A third click sets the value to false again. Moving the current cell away keeps
				// it false and raises no extra event.
				Assert.Equal(false, t.Rows[1]["Attivo"]);

				ComboBox combo = griglia.Controls.OfType<ComboBox>().Single();
				// The six arguments are the source, row 0, the bounds, not read-only, no instant
				// text, and cell visible. Row 0 stores code "2", so the combo shows its name.
				Cartella.Chiama(tipo, "Edit", cm, 0, cella, false, null, true);
				Assert.Equal("Due", combo.Text);
				combo.SelectedValue = "1";
				// Commit writes the selected value, the code "1", into the row.
				Assert.True((bool)Cartella.Chiama(tipo, "Commit", cm, 0));
				Assert.Equal("1", t.Rows[0]["Tipo"]);
				// A value that matches no item, left unchosen, is stored as no value.
				t.Rows[1]["Tipo"] = "9";
				Cartella.Chiama(tipo, "Edit", cm, 1, cella, false, null, true);
				Assert.True((bool)Cartella.Chiama(tipo, "Commit", cm, 1));
				Assert.Equal(DBNull.Value, t.Rows[1]["Tipo"]);
				ArrayList elenco = new ArrayList { new Voce { Nome = "Tre", Codice = "3" } };
				tipo.ArrayList = elenco;
				// The ArrayList setter becomes the column's DataSource.
				Assert.Same(elenco, tipo.DataSource);

				DateTimePicker picker = griglia.Controls.OfType<DateTimePicker>().Single();
				Cartella.Chiama(scadenza, "Edit", cm, 1, cella, false, null, true);
				// The picker opens on the date stored in row 1.
				Assert.Equal(new DateTime(2999, 1, 1), picker.Value.Date);
				picker.Value = new DateTime(2030, 5, 6);
				Assert.True((bool)Cartella.Chiama(scadenza, "Commit", cm, 1));
				Assert.Equal(new DateTime(2030, 5, 6), ((DateTime)t.Rows[1]["Scadenza"]).Date);
				// A cell with no date, shown as the null text, opens the picker unchecked; undoing
				// that edit leaves it so, and a date typed into it is shown.
				t.Rows[0]["Scadenza"] = DBNull.Value;
				Cartella.Chiama(scadenza, "Edit", cm, 0, cella, false, null, true);
				Assert.False(picker.Checked);
				Cartella.Chiama(scadenza, "Abort", 0);
				Assert.False(picker.Checked);
				// UpdateUI is given text, and the picker shows that text as a date.
				Cartella.Chiama(scadenza, "UpdateUI", cm, 0, "2031-02-03");
				Assert.Equal(new DateTime(2031, 2, 3), picker.Value.Date);
				// Row 0's past date is put back, because the painting checks below rely on it.
				t.Rows[0]["Scadenza"] = new DateTime(2000, 1, 1);

				// Paints one cell of the given column and row onto a fresh 100x20 bitmap, with a
				// white background and a black foreground, aligned to the left.
				Func<DataGridColumnStyle, int, Bitmap> dipingi = (colonna, riga) =>
				{
					Bitmap b = new Bitmap(100, 20);
					using (Graphics g = Graphics.FromImage(b))
						Cartella.Chiama(colonna, "Paint", g, cella, cm, riga, Brushes.White, Brushes.Black, false);
					return b;
				};
				// True when any pixel is strongly red.
				Func<Bitmap, bool> rosso = b => Enumerable.Range(0, 100).Any(x => Enumerable.Range(0, 20).Any(y => { Color c = b.GetPixel(x, y); return c.R > 200 && c.G < 80 && c.B < 80; }));
				Assert.True(rosso(dipingi(scadenza, 0)));
				// The past date paints red and the far-future date does not.
				Assert.False(rosso(dipingi(scadenza, 1)));

				Bitmap p0 = dipingi(parola, 0), p1 = dipingi(parola, 1);
				// Two different stored words paint identical pixels, so the cell does not show the
				// stored characters.
				Assert.True(Enumerable.Range(0, 100).All(x => Enumerable.Range(0, 20).All(y => p0.GetPixel(x, y) == p1.GetPixel(x, y))));

				Assert.Equal(Color.FromArgb(255, 225, 225).ToArgb(), dipingi(avanzamento, 0).GetPixel(90, 2).ToArgb());
				Assert.Equal(Color.White.ToArgb(), dipingi(avanzamento, 1).GetPixel(90, 2).ToArgb());
				// Progress 0 paints pale red at x 90. At 50, x 90 stays white while x 10 is
				// coloured, which fits a bar filled from the left.
				Assert.NotEqual(Color.White.ToArgb(), dipingi(avanzamento, 1).GetPixel(10, 2).ToArgb());
			}
		}

		[Fact]
		public void ComboColumnOpensOnTheStoredItemOfANumericKey()
		{
			using (Form f = new Form())
			{
				DataTable livelli = new DataTable();
				livelli.Columns.Add("Codice", typeof(int));
				livelli.Columns.Add("Nome", typeof(string));
				livelli.Rows.Add(1, "Uno");
				livelli.Rows.Add(2, "Due");
				DataTable t = new DataTable("T");
				t.Columns.Add("Livello", typeof(int));
				t.Rows.Add(2);
				asDataGridComboBoxColumn livello = new asDataGridComboBoxColumn(livelli, "Nome", "Codice") { MappingName = "Livello" };
				DataGridTableStyle stile = new DataGridTableStyle { MappingName = "T" };
				stile.GridColumnStyles.Add(livello);
				AsDataGrid griglia = new AsDataGrid { Dock = DockStyle.Fill };
				griglia.TableStyles.Add(stile);
				griglia.DataSource = t;
				f.Controls.Add(griglia);
				f.Show();
				Cartella.Chiama(livello, "Edit", griglia.BindingContext[t], 0, new Rectangle(0, 0, 100, 20), false, null, true);
				// An int 2 stored in the row selects the item whose int Codice is 2, so the combo
				// opens on that item.
				Assert.Equal("Due", griglia.Controls.OfType<ComboBox>().Single().Text);
			}
		}

		[Fact]
		public void DataGridPastesRowsFromTheClipboard()
		{
			using (Form f = new Form())
			{
				DataTable t = new DataTable("T");
				t.Columns.Add("A", typeof(string));
				t.Columns.Add("B", typeof(bool));
				AsDataGrid griglia = new AsDataGrid { DataSource = t };
				f.Controls.Add(griglia);
				f.Show();
				// Rows are separated by CRLF and cells by tabs, and the bool column accepts both
				// "true" and "FALSE".
				Clipboard.SetDataObject("x\ttrue\r\ny\tFALSE", true);
				// Paste is triggered by Ctrl+V on key up.
				Cartella.Chiama(griglia, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.V));
				Assert.Equal(2, t.Rows.Count);
				Assert.Equal("y", t.Rows[1]["A"]);
				Assert.Equal(false, t.Rows[1]["B"]);
				// The line end that closes copied rows adds no row.
				Clipboard.SetDataObject("z\ttrue\r\n", true);
				Cartella.Chiama(griglia, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.V));
				Assert.Equal(3, t.Rows.Count);
				Assert.Equal("z", t.Rows[2]["A"]);
			}
		}

		[Fact]
		public void MenuBarTurnsTheMainMenuIntoButtons()
		{
			using (Form f = new Form { Size = new Size(400, 200) })
			{
				MainMenu menu = new MainMenu();
				MenuItem file = menu.MenuItems.Add("File");
				file.MenuItems.Add("Apri");
				file.MenuItems.Add("Esci");
				menu.MenuItems.Add(new AsMenuItem { Text = "Aiuto" });
				f.Menu = menu;
				AsMenuBar barra = new AsMenuBar { Dock = DockStyle.Top, Height = 24 };
				f.Controls.Add(barra);
				f.Show();
				barra.Init();
				// Init removes the form's MainMenu once the buttons take its place.
				Assert.Null(f.Menu);

				Panel centrale = barra.Controls.OfType<Panel>().Single();
				AsMenuBarButton[] pulsanti = centrale.Controls.OfType<AsMenuBarButton>().OrderBy(b => b.Left).ToArray();
				// The bar has one inner panel holding a button per top-level item, including the
				// AsMenuItem.
				Assert.Equal(new[] { "File", "Aiuto" }, pulsanti.Select(b => b.Text));
				Assert.Equal(2, barra.MenuPulsante(file).Count);
				Assert.Equal("Apri", barra.MenuPulsante(file)[0].Text);
				// The submenu items move to the button's menu, leaving the original item empty.
				Assert.Empty(file.MenuItems);
				// The bar also holds one PictureBox, and it has an image.
				Assert.NotNull(barra.Controls.OfType<PictureBox>().Single().Image);
				// Opening a button's menu first ends any open menu through user32's EndMenu.
				Assert.Equal(1u, AsWin32Api.EndMenu());
			}
		}

		[Fact]
		public void MenuBarArrowsBringTheLastButtonIntoView()
		{
			// On a 200-pixel form, six buttons overflow the panel, so the right arrow has work to
			// do.
			using (Form f = new Form { Size = new Size(200, 100) })
			{
				MainMenu menu = new MainMenu();
				foreach (string voce in new[] { "File", "Modifica", "Visualizza", "Strumenti", "Finestra", "Aiuto" })
					menu.MenuItems.Add(voce).MenuItems.Add("Voce");
				f.Menu = menu;
				AsMenuBar barra = new AsMenuBar { Dock = DockStyle.Top, Height = 24 };
				f.Controls.Add(barra);
				f.Show();
				barra.Init();
				Panel centrale = barra.Controls.OfType<Panel>().Single();
				Button ultimo = centrale.Controls.OfType<AsMenuBarButton>().OrderBy(b => b.Left).Last();
				Button destra = Cartella.Campo<AsMenuBarButton>(barra, "btnScorriDestra");
				Assert.True(ultimo.Right > centrale.Width);
				int prima = ultimo.Left;
				// Clicks right until the arrow disables itself, capped at 50 clicks so the loop
				// ends even if it never does.
				for (int volte = 0; destra.Enabled && volte < 50; volte++)
					Cartella.Chiama(barra, "pulsanteDestra_Click", destra, EventArgs.Empty);
				Assert.True(ultimo.Right <= centrale.Width);
				// Each click scrolls by 30 pixels, so the total shift is a multiple of 30.
				Assert.Equal(0, (prima - ultimo.Left) % 30);
				Cartella.Chiama(barra, "pulsanteSinistra_Click", destra, EventArgs.Empty);
				Assert.True(Cartella.Campo<AsMenuBarButton>(barra, "btnScorriSinistra").Enabled);
			}
		}

		[Fact]
		public void AProgramWithAMenuBarEndsWhenItsWindowCloses()
		{
			// A full message loop runs on its own thread. If the bar keeps the program alive after
			// its window closes, the Join timeout fails the test.
			System.Threading.Thread programma = new System.Threading.Thread(() =>
			{
				Form f = new Form { Menu = new MainMenu() };
				f.Menu.MenuItems.Add("File");
				AsMenuBar barra = new AsMenuBar { Dock = DockStyle.Top, Height = 24 };
				f.Controls.Add(barra);
				barra.Init();
				f.Shown += (s, e) => f.Close();
				Application.Run(f);
			}) { IsBackground = true };
			// Windows Forms needs a single-threaded apartment for its UI thread.
			programma.SetApartmentState(System.Threading.ApartmentState.STA);
			programma.Start();
			Assert.True(programma.Join(20000));
		}

		[Fact]
		public void MenuBarButtonDrawsItsBorderOnHoverAndFocus()
		{
			using (Form f = new Form())
			{
				AsMenuBarButton pulsante = new AsMenuBarButton { Size = new Size(60, 24), Text = "File" };
				f.Controls.Add(pulsante);
				f.Show();
				// DisegnaBordo is the private flag that tells the button to paint its border.
				FieldInfo bordo = typeof(AsMenuBarButton).GetField("DisegnaBordo", BindingFlags.NonPublic | BindingFlags.Instance);
				Cartella.Chiama(pulsante, "OnMouseEnter", EventArgs.Empty);
				Assert.True((bool)bordo.GetValue(pulsante));
				Cartella.Chiama(pulsante, "OnMouseLeave", EventArgs.Empty);
				Assert.False((bool)bordo.GetValue(pulsante));
				Cartella.Chiama(pulsante, "OnGotFocus", EventArgs.Empty);
				Assert.True((bool)bordo.GetValue(pulsante));
				Cartella.Chiama(pulsante, "OnLostFocus", EventArgs.Empty);
				Assert.False((bool)bordo.GetValue(pulsante));
				// The button shows the hand cursor.
				Assert.Equal(Cursors.Hand, pulsante.Cursor);
			}
		}

		[Fact]
		public void SplitterColoursFollowTheMouse()
		{
			using (Form f = new Form())
			{
				AsSplitterStd splitter = new AsSplitterStd { Dock = DockStyle.Left, BackColor = Color.Gray, ColoreMouseSopra = Color.Gold };
				f.Controls.Add(splitter);
				// A neighbour docked on the same edge gives the splitter something to resize.
				f.Controls.Add(new Panel { Dock = DockStyle.Left });
				f.Show();
				Cartella.Chiama(splitter, "OnMouseEnter", EventArgs.Empty);
				Assert.Equal(Color.Gold, splitter.BackColor);
				Cartella.Chiama(splitter, "OnMouseLeave", EventArgs.Empty);
				// Leaving the splitter restores the BackColor it had before the hover colour was
				// shown.
				Assert.Equal(Color.Gray, splitter.BackColor);
				Assert.True(splitter.Chiuso == false);
				splitter.Chiuso = true;
				Assert.True(splitter.Chiuso);
			}
		}
	}
}
