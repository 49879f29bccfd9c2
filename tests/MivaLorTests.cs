/*
 * Checks the MivaLor colour helpers and the two splitter controls. The helpers lighten or darken a
 * colour while keeping its hue. The splitters collapse and reopen the panel they are docked beside
 * when their button is clicked.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MivaLor;
using Xunit;

namespace Tests
{
	public class MivaLorTests
	{
		[Fact]
		public void ShadeHelpersScaleLuminanceAndKeepHue()
		{
			Color blu = Color.FromArgb(0, 0, 128);
			// 166 is about 1.3 × 128 and 90 about 0.7 × 128. White and black stay fixed at the
			// ends of the range.
			Assert.Equal(Color.FromArgb(0, 0, 166).ToArgb(), AsColor.GetColoreLuce(blu).ToArgb());
			Assert.Equal(Color.FromArgb(0, 0, 90).ToArgb(), AsColor.GetColoreOmbraScura(blu).ToArgb());

			Color c = Color.FromArgb(64, 96, 192);
			foreach (Color s in new[] { AsColor.GetColoreLuceChiara(c), AsColor.GetColoreOmbra(c) })
				Assert.InRange(s.GetHue(), c.GetHue() - 1, c.GetHue() + 1);
			Assert.True(AsColor.GetColoreLuceChiara(c).GetBrightness() > c.GetBrightness());
			Assert.True(AsColor.GetColoreOmbra(c).GetBrightness() < c.GetBrightness());

			Assert.Equal(Color.White.ToArgb(), AsColor.GetColoreLuce(Color.White).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), AsColor.GetColoreOmbraScura(Color.Black).ToArgb());
		}

		/// <summary>
		/// The button is the splitter's first child. OnClick is protected, so reflection raises the
		/// click as a user would.
		/// </summary>
		static void Clicca(Control splitter)
		{
			PictureBox pulsante = (PictureBox)splitter.Controls[0];
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pulsante, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void SplittersCollapseAndReopenTheDockedPanel()
		{
			foreach (Splitter splitter in new Splitter[] { new AsSplitterStd(), new AsSplitter() })
			{
				using (Form f = new Form())
				{
					Panel pannello = new Panel { Dock = DockStyle.Left, Width = 150 };
					splitter.Dock = DockStyle.Left;
					// WinForms docks the last-added control first, so the panel sits at the left
					// edge and the splitter just to its right.
					f.Controls.Add(splitter);
					f.Controls.Add(pannello);
					f.Show();
					int eventi = 0;
					// The two types declare OnStatoChange separately, so each is subscribed
					// through its own type. The event fires once per click, giving two.
					if (splitter is AsSplitterStd std) std.OnStatoChange += (s, e) => eventi++;
					else ((AsSplitter)splitter).OnStatoChange += (s, e) => eventi++;

					Assert.NotNull(((PictureBox)splitter.Controls[0]).Image);
					Clicca(splitter);
					Assert.Equal(0, pannello.Width);
					Clicca(splitter);
					Assert.Equal(150, pannello.Width);
					Assert.Equal(2, eventi);
				}
			}
		}
	}
}
