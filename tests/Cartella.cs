using System;
using System.Drawing;
using System.IO;
using System.Linq;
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
			// On a machine with no Windows product id, the first use of clsRegistro reports it.
			Rispondi(DialogResult.OK, () => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SelreLin.clsRegistro).TypeHandle));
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

		/// <summary>Calls a non-public method, the overload with that many arguments.</summary>
		public static object Chiama(object oggetto, string metodo, params object[] argomenti)
		{
			MethodInfo m = oggetto.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
				.First(x => x.Name == metodo && x.GetParameters().Length == argomenti.Length);
			return m.Invoke(oggetto, argomenti);
		}

		/// <summary>Raises a mouse event on a control, as the user's pointer would.</summary>
		public static void Mouse(Control c, string evento, int x, int y)
		{
			typeof(Control).GetMethod("On" + evento, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		public static void Trascina(Control c, int x1, int y1, int x2, int y2)
		{
			Mouse(c, "MouseDown", x1, y1);
			Mouse(c, "MouseMove", x2, y2);
			Mouse(c, "MouseUp", x2, y2);
		}

		/// <summary>
		/// Runs azione and answers, with risposta, each modal dialog or message box it opens, so no
		/// test waits on a modal dialog. Returns how many were answered.
		/// </summary>
		public static int Rispondi(DialogResult risposta, Action azione)
		{
			int risposte = 0;
			Form[] aperte = Application.OpenForms.Cast<Form>().ToArray();
			using (Timer t = new Timer { Interval = 50 })
			{
				t.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Except(aperte).ToArray())
						if (f.Modal && f.DialogResult == DialogResult.None) { risposte++; f.DialogResult = risposta; }
				};
				t.Start();
				azione();
			}
			return risposte;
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
