using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Lanbevex.VaStd;

namespace Tests
{
	/// <summary>
	/// Helpers for the program's tests: a working folder of their own (the program writes
	/// Impostazioni.ird and DB.ird there), images drawn for the test, and the main window created
	/// directly, behind the licence check.
	/// </summary>
	static class Cartella
	{
		public static readonly string Lavoro = Path.Combine(Path.GetTempPath(), "lanbevex-test-" + Guid.NewGuid().ToString("N"));

		static Cartella()
		{
			Directory.CreateDirectory(Lavoro);
			Directory.SetCurrentDirectory(Lavoro);
		}

		public static string Immagine(string nome, int larghezza, int altezza, Color colore)
		{
			string file = Path.Combine(Lavoro, nome);
			using (Bitmap b = new Bitmap(larghezza, altezza))
			{
				using (Graphics g = Graphics.FromImage(b)) g.Clear(colore);
				b.Save(file, nome.EndsWith(".jpg") ? System.Drawing.Imaging.ImageFormat.Jpeg : System.Drawing.Imaging.ImageFormat.Bmp);
			}
			return file;
		}

		public static T Campo<T>(object oggetto, string nome)
		{
			return (T)oggetto.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oggetto);
		}

		public static frmMain FinestraPrincipale()
		{
			string dummy = Lavoro;
			// Main shows the splash before the licence check and frmMain_Load closes it.
			typeof(frmMain).GetField("ofrmStart", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new frmStart());
			frmMain f = new frmMain();
			f.Show();
			Application.DoEvents();
			return f;
		}
	}
}
