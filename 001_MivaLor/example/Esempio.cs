/*
 * Opens one demonstration window that hosts the library's controls together. The constructor
 * builds a classic main menu and a two-row in-memory table shown in an AsDataGrid through custom
 * column styles. It then adds a left panel with date and numeric boxes, a picture box showing a
 * drawn ellipse, a splitter, and a menu bar that takes over the main menu.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MivaLor.Esempio
{
	/// <summary>
	/// The library's example: its main controls on one form.
	/// </summary>
	public class Esempio : Form
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Esempio());
		}

		public Esempio()
		{
			Text = "MivaLor";
			Size = new Size(700, 450);

			MainMenu menu = new MainMenu();
			menu.MenuItems.Add("File").MenuItems.Add("Esci", (s, e) => Close());
			menu.MenuItems.Add("?").MenuItems.Add("Informazioni", (s, e) => MessageBox.Show("MivaLor"));
			Menu = menu;

			DataTable t = new DataTable("Attività");
			t.Columns.Add("Fatto", typeof(bool));
			t.Columns.Add("Scadenza", typeof(DateTime));
			t.Columns.Add("Avanzamento", typeof(int));
			t.Rows.Add(false, DateTime.Today.AddDays(-1), 30);
			t.Rows.Add(true, DateTime.Today.AddDays(7), 100);
			// The style applies only because its MappingName equals the table name, and each
			// column style binds to its column by name.
			DataGridTableStyle stile = new DataGridTableStyle { MappingName = t.TableName };
			stile.GridColumnStyles.Add(new AsDataGridBoolColumn { MappingName = "Fatto", HeaderText = "Fatto" });
			stile.GridColumnStyles.Add(new asDataGridDateTimePickerColumn(false, true) { MappingName = "Scadenza", HeaderText = "Scadenza" });
			stile.GridColumnStyles.Add(new asDataGridColoredTextBoxColumn { MappingName = "Avanzamento", HeaderText = "%" });
			AsDataGrid griglia = new AsDataGrid { Dock = DockStyle.Fill, DataSource = t };
			griglia.TableStyles.Add(stile);

			Panel sinistra = new Panel { Dock = DockStyle.Left, Width = 200, BackColor = AsColor.GetColoreLuceChiara(SystemColors.Control) };
			sinistra.Controls.Add(new AsDateTextBox { Dock = DockStyle.Top, Text = DateTime.Today.ToString() });
			sinistra.Controls.Add(new AsNumericBox { Dock = DockStyle.Top, Formato = "0.00", UtilizzaLimiti = true, ValoreMassimo = 100, Text = "42" });

			Bitmap immagine = new Bitmap(400, 200);
			using (Graphics g = Graphics.FromImage(immagine))
				g.FillEllipse(Brushes.SteelBlue, 0, 0, 400, 200);
			AsPictureBox foto = new AsPictureBox { Dock = DockStyle.Top, Height = 150, SizeMode = AsPictureBoxSizeMode.Adatta, Image = immagine };

			// Docking takes the last-added control first. The menu bar spans the top, then the
			// left panel and the splitter take the left edge and the picture box takes the top of
			// what remains. The grid fills the rest.
			Controls.Add(griglia);
			Controls.Add(foto);
			Controls.Add(new AsSplitterStd { Dock = DockStyle.Left });
			Controls.Add(sinistra);
			AsMenuBar barra = new AsMenuBar { Dock = DockStyle.Top, Height = 24 };
			Controls.Add(barra);
			// Init comes after Menu is set and the bar is parented. As the tests show, it then
			// moves the form's menu onto the bar as buttons.
			barra.Init();
		}
	}
}
