/*
 * Tests the registry side of SelreLin: its installer, run through installutil under mono, and the
 * clsRegistro helpers for writing, reading, counting and deleting keys under LocalMachine and
 * CurrentUser. Each fact removes the keys it made in a finally block, ignoring keys that are
 * missing.
 */
extern alias SelreLinLib;
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using SelreLinLib::SelreLin;
using Xunit;

namespace Tests
{
	public class SelreLinTests
	{
		/// <summary>
		/// LocalMachine key where the installer stores the registration values.
		/// </summary>
		const string Prodotto = @"Software\lanbevex\{5031DECA-5C4B-4278-8C81-281246B04085}";

		/// <summary>
		/// Runs installutil on SelreLin.dll in the folder of the loaded assembly. The MSI_
		/// variables carry user, organisation and serial. The user variable is removed first, so an
		/// inherited one cannot leak in when none is given. Output is read to the end before
		/// waiting, so a full pipe cannot stall the child.
		/// </summary>
		static void Installa(string utente)
		{
			string cartella = Path.GetDirectoryName(typeof(clsRegistro).Assembly.Location);
			var psi = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/installutil.exe SelreLin.dll")
			{
				WorkingDirectory = cartella, UseShellExecute = false, RedirectStandardOutput = true
			};
			psi.EnvironmentVariables.Remove("MSI_USERNAME");
			if (utente != null)
			{
				psi.EnvironmentVariables["MSI_USERNAME"] = utente;
				psi.EnvironmentVariables["MSI_COMPANY"] = "Tubi Srl";
				psi.EnvironmentVariables["MSI_SERIAL"] = "ABC-123";
			}
			using (Process p = Process.Start(psi))
			{
				p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				Assert.Equal(0, p.ExitCode);
			}
		}

		[Fact]
		public void InstallerCommitStoresTheRegistration()
		{
			try
			{
				// With no user name the install still succeeds but stores no key. A name with
				// accented letters and an emoji must come back unchanged.
				Installa(null);
				Assert.Null(Registry.LocalMachine.OpenSubKey(Prodotto));

				Installa("Niccolò Rè 😀");
				using (RegistryKey k = Registry.LocalMachine.OpenSubKey(Prodotto))
				{
					Assert.Equal("Niccolò Rè 😀", k.GetValue("User"));
					Assert.Equal("Tubi Srl", k.GetValue("Organization"));
					Assert.Equal("ABC-123", k.GetValue("Serial"));
				}
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(@"Software\lanbevex", false);
			}
		}

		[Fact]
		public void RegistroWritesReadsCountsAndDeletes()
		{
			const string radice = @"Software\SelreLinTest";
			try
			{
				clsRegistro.ChiaveLmScrivi(radice, "Lm", "Dato");
				clsRegistro.ChiaveLmScrivi(radice + @"\Lm", "Figlio", "x");
				Assert.Equal("Dato", clsRegistro.ChiaveLmLeggi(radice, "Lm"));
				Assert.Equal(1, clsRegistro.ChiaveLmNumeroSottoChiavi(radice, "Lm"));
				clsRegistro.ChiaveLmCancella(radice, "Lm", "Figlio");
				Assert.Equal(0, clsRegistro.ChiaveLmNumeroSottoChiavi(radice, "Lm"));
				clsRegistro.ChiaveLmCancella(radice, "Lm");
				// A deleted LocalMachine key reads as an empty string, whereas the CurrentUser
				// reader throws on a deleted key.
				Assert.Equal("", clsRegistro.ChiaveLmLeggi(radice, "Lm"));

				clsRegistro.ChiaveCuScrivi(radice, "Cu", "Valore", "Dato");
				clsRegistro.ChiaveCuScrivi(radice + @"\Cu", "Figlio", "x");
				Assert.Equal("Dato", clsRegistro.ChiaveCuLeggi(radice, "Cu", "Valore"));
				Assert.Equal(1, clsRegistro.ChiaveCuNumeroSottoChiavi(radice, "Cu"));
				clsRegistro.ChiaveCuCancella(radice, "Cu", "Figlio");
				clsRegistro.ChiaveCuCancella(radice, "Cu");
				Assert.ThrowsAny<Exception>(() => clsRegistro.ChiaveCuLeggi(radice, "Cu", "Valore"));
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(radice, false);
				Registry.CurrentUser.DeleteSubKeyTree(radice, false);
			}
		}
	}
}
