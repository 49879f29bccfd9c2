/*
 * Wraps Windows registry access as static helpers over HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER,
 * plus two values read once at startup: the Windows user name and the installation's ProductId.
 * Each helper builds the full subkey as Path\Chiave, opens or creates it, and then reads, writes,
 * deletes or counts; the shorter overloads reuse the subkey name as the value name. Every helper
 * catches its own exceptions and reports them through clsGestioneErrori, except the LocalMachine
 * reader, which returns an empty string silently. Readers and counters return an empty string or 0
 * on failure, so callers cannot tell a failure from an empty value.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;


namespace SelreLin
{
	/// <summary>
	/// Class to handle selected registry entries
	/// </summary>
    [ComVisible(false)]
    public class clsRegistro
    {
        private static readonly string m_strUtenteWindows;
        private static readonly string m_strWindowsId;

        /// <summary>
        /// Static constructor is guaranteed to run only once.
        /// </summary>
        static clsRegistro()
        {
            // Set first so that a failed read below still leaves an empty id rather than null; the
            // user name has no such default and stays null if reading it throws.
            m_strWindowsId = "";

            try
            {
                m_strUtenteWindows = SystemInformation.UserName;

                string fileChiave = @"SOFTWARE\Microsoft\Windows\CurrentVersion";

                // OpenSubKey returns null when the key is absent, and the GetValue call then
                // throws into the catch, leaving the id empty.
                RegistryKey rkRegistro = Registry.LocalMachine.OpenSubKey(fileChiave);
                m_strWindowsId = (string)rkRegistro.GetValue("ProductId");

                // GetValue returns null when the value is missing, which is mapped to empty as
                // well.
                if (m_strWindowsId == null) m_strWindowsId = "";
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
        }

        public static bool Autoavvia
        {
            get
            {
                try
                {
                    string Chiave = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
                    // Opened for reading only, so reading needs no write access to HKLM.
                    using (RegistryKey subkey = Registry.LocalMachine.OpenSubKey(Chiave))
                    {
                        // The entry is the value named after Application.ProductName under Run.
                        // When it is absent, GetValue returns null and ToString throws, so the
                        // catch reports it and the getter returns false; only a non-empty stored
                        // string gives true.
                        if (subkey.GetValue(Application.ProductName).ToString() != "")
                        {
                            return true;
                        }
                        return false;
                    }
                }
                catch (Exception ee)
                {
                    clsGestioneErrori.Errore(ee);
                    return false;
                }
            }
            set
            {
                try
                {
                    string Chiave = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
                    // Opened for writing, which under HKEY_LOCAL_MACHINE normally needs
                    // administrator rights; without them the failure is reported and nothing
                    // changes.
                    using (RegistryKey subkey = Registry.LocalMachine.OpenSubKey(Chiave, true))
                    {
                        if (value)
                        {
                            // Stores the running executable's full path, replacing any path stored
                            // earlier under the same product name.
                            subkey.SetValue(Application.ProductName, Application.ExecutablePath);
                        }
                        else
                        {
                            // The false argument makes removing an absent entry a no-op instead of
                            // an error.
                            subkey.DeleteValue(Application.ProductName, false);
                        }
                    }
                }
                catch (Exception ee)
                {
                    clsGestioneErrori.Errore(ee);
                }
            }
        }

        #region OPERAZIONE SU SotoChiavi (LocalMachine)

        /// <summary>
        /// Scrive un dato ("Dato") per un Path ("Path") e Chiave ("Chiave") 
        /// Se non esiste la crea
        /// </summary>
        public static void ChiaveLmScrivi(string Path, string Chiave, string Dato)
        {
            // The subkey name doubles as the value name: Path Software\A with Chiave B writes
            // value B under Software\A\B.
            ChiaveLmScrivi(Path, Chiave, Chiave, Dato);
        }

        /// <summary>
        /// Scrive un dato ("Dato") per un Path ("Path") e Chiave ("Chiave") 
        /// e Valore ("Valore")
        /// Se non esiste la crea
        /// </summary>
        public static void ChiaveLmScrivi(string Path, string Chiave, string Valore, string Dato)
        {
            try
            {
                Chiave = Path  + @"\" + Chiave;
                // CreateSubKey opens the key when it already exists, so repeated writes update the
                // same value instead of failing.
                RegistryKey subkey = Registry.LocalMachine.CreateSubKey(Chiave);
                subkey.SetValue(Valore, Dato);
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
        }

        public static string ChiaveLmLeggi(string Path, string Chiave)
        {
            return ChiaveLmLeggi(Path, Chiave, Chiave);
        }

        public static string ChiaveLmLeggi(string Path, string Chiave, string Valore)
        {
            try
            {
                Chiave = Path + @"\" + Chiave;
                RegistryKey subkey = Registry.LocalMachine.OpenSubKey(Chiave, true);
                // A missing key or value makes this throw, and the bare catch turns every such
                // failure into an empty string without reporting it.
                return subkey.GetValue(Valore).ToString();
            }
            catch
            {
                return "";
            }
        }

        public static void ChiaveLmCancella(string Path, string Chiave)
        {
            try
            {
                RegistryKey subkey = Registry.LocalMachine.OpenSubKey(Path, true);
                // DeleteSubKey throws when the subkey is missing or still has subkeys of its own,
                // so only an existing key with no children is removed; otherwise the error is
                // reported.
                subkey.DeleteSubKey(Chiave);
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
        }

        public static void ChiaveLmCancella(string Path, string Chiave, string Valore)
        {
            try
            {
                Chiave = Path + @"\" + Chiave;
                // Unlike the Autoavvia setter, DeleteValue here throws for a missing value, and
                // that error is reported.
                using (RegistryKey subkey = Registry.LocalMachine.OpenSubKey(Chiave, true))
                    subkey.DeleteValue(Valore);
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
        }

        public static int ChiaveLmNumeroSottoChiavi(string Path, string Chiave)
        {
            try
            {
                Chiave = Path + @"\" + Chiave;
                RegistryKey subkey = Registry.LocalMachine.OpenSubKey(Chiave, true);
                // Counts direct children only; a missing key lands in the catch and returns 0, the
                // same result as a key with no subkeys.
                return subkey.SubKeyCount;
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
                return 0;
            }
        }

         #endregion OPERAZIONE SU SotoChiavi (LocalMachine)

        #region OPERAZIONE SU SotoChiavi (CurrentUser)
		
        /// <summary>
        /// Scrive un dato ("Dato") per un Path ("Path") e Chiave ("Chiave") 
        /// Se non esiste la crea
        /// </summary>
		public static void ChiaveCuScrivi (string Path,string Chiave,string Dato )
        {
            // Same convention as the LocalMachine overload, with the subkey name reused as the
            // value name, but under HKEY_CURRENT_USER.
            ChiaveCuScrivi(Path,Chiave,Chiave,Dato);
        }

		/// <summary>
        /// Scrive un dato ("Dato") per un Path ("Path") e Chiave ("Chiave") 
		/// e Valore ("Valore")
        /// Se non esiste la crea
		/// </summary>
		public static void ChiaveCuScrivi (string Path,string Chiave,string Valore,string Dato )
        {
            try
            {
                Chiave = Path + @"\" + Chiave;
                RegistryKey subkey = Registry.CurrentUser.CreateSubKey(Chiave);
                subkey.SetValue(Valore, Dato);
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
        }
		
        public static string ChiaveCuLeggi(string Path, string Chiave)
        {
            return ChiaveCuLeggi(Path, Chiave, Chiave);
        }

        public static string ChiaveCuLeggi(string Path, string Chiave, string Valore)
        {
            try
            {
                Chiave = Path + @"\" + Chiave;
                RegistryKey subkey = Registry.CurrentUser.OpenSubKey(Chiave, true);
                // Unlike ChiaveLmLeggi, a missing key or value here is reported before the empty
                // string is returned.
                return subkey.GetValue(Valore).ToString();
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
                return "";
            }
        }

		public static void ChiaveCuCancella(string Path,string Chiave) 
        {
            try
            {
                RegistryKey subkey = Registry.CurrentUser.OpenSubKey(Path, true);
                // Same rules as ChiaveLmCancella: only an existing subkey with no children of its
                // own is removed.
                subkey.DeleteSubKey(Chiave);
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
		}
        
		public static void ChiaveCuCancella (string Path ,string Chiave,string Valore)  
        {
            try
            {
                Chiave = Path + @"\" + Chiave;
                using (RegistryKey subkey = Registry.CurrentUser.OpenSubKey(Chiave, true))
                    subkey.DeleteValue(Valore);
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
            }
		}
		public static int ChiaveCuNumeroSottoChiavi (string Path ,string Chiave) 
        {
            try
            {
                Chiave = Path + @"\" + Chiave;
                RegistryKey subkey = Registry.CurrentUser.OpenSubKey(Chiave, true);
                // Returns 0 both for a key without subkeys and for any failure.
                return  subkey.SubKeyCount;
            }
            catch (Exception ee)
            {
                clsGestioneErrori.Errore(ee);
                return 0;
            }
		}
        #endregion OPERAZIONE SU SotoChiavi (CurrentUser)

        /// <summary>
        /// Both hold what the static constructor read; if that read failed, UtenteWindows may be
        /// null while WindowsId is empty.
        /// </summary>
        public static string UtenteWindows { get { return m_strUtenteWindows; } }
        public static string WindowsId { get { return m_strWindowsId; } }
    }
}
