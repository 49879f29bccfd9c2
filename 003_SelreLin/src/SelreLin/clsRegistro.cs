using Microsoft.Win32;

namespace SelreLin
{
    /// <summary>
    /// Static helpers over HKEY_LOCAL_MACHINE (Lm) and HKEY_CURRENT_USER (Cu); the key path is
    /// always Path + "\" + Chiave.
    /// </summary>
    public class clsRegistro   
    {
        static clsRegistro()
        {
        }
        /// <summary>
        /// Scrive in LocalMachine un elemento (con il nome=chiave)di tipo Stringa
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <param name="Dato">Dato di tipo stringa</param>
        public static void ChiaveLmScrivi(string Path, string Chiave, string Dato)
        {
            // The value is named after the key itself, so Path\Chiave gets a value also called
            // Chiave.
            ChiaveLmScrivi(Path, Chiave, Chiave, Dato);
        }
        /// <summary>
        /// Scrive in LocalMachine un elemento (con il nome=valore)di tipo Stringa
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <param name="Valore">Nome del valore</param>
        /// <param name="Dato">Dato di tipo stringa</param>
        public static void ChiaveLmScrivi(string Path, string Chiave, string Valore, string Dato)
        {           
            // CreateSubKey opens the key or creates any missing levels, so writing never needs the
            // path to exist beforehand; writing to LocalMachine needs administrative rights.
            Chiave = Path + @"\" + Chiave;
            using (RegistryKey Registratore = Registry.LocalMachine.CreateSubKey(Chiave))
                // SetValue with a string stores a REG_SZ value and overwrites any existing value
                // with the same name.
                Registratore.SetValue(Valore, Dato);
        }

        /// <summary>
        /// Legge da LocalMachine un elemento di tipo Stringa
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <returns>Valore della chiave</returns>
        public static string ChiaveLmLeggi(string Path, string Chiave)
        {
            // Reads the value named like the key, the same pairing the three-argument write uses.
            return ChiaveLmLeggi(Path, Chiave, Chiave);
        }
        /// <summary>
        /// Legge da LocalMachine un elemento di tipo Stringa
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <param name="Valore">Valore all'interno della chiave</param>
        /// <returns>Valore della chiave</returns>
        public static string ChiaveLmLeggi(string Path, string Chiave, string Valore)
        {
            // Any failure, such as a missing key, a missing value or denied access, yields an
            // empty string instead of an exception.
            try
            {
                Chiave = Path + @"\" + Chiave;
                // The key is opened for reading only, so reading needs no write access.
                using (RegistryKey Registratore = Registry.LocalMachine.OpenSubKey(Chiave))
                    return Registratore.GetValue(Valore).ToString();
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Cancella una chiave in LocalMachine
        /// </summary>
        /// <param name="Path">Path della chiave da cancellare</param>
        /// <param name="Chiave">Nome della chiave da cancellare</param>
        public static void ChiaveLmCancella(string Path, string Chiave)
        {
            // Path must already exist, or OpenSubKey returns null and the call throws;
            // DeleteSubKey throws if Chiave still has subkeys.
            using (RegistryKey Registratore = Registry.LocalMachine.OpenSubKey(Path, true))
                Registratore.DeleteSubKey(Chiave);
        }
        /// <summary>
        /// Cancella una chiave in LocalMachine
        /// </summary>
        /// <param name="Path">Path della chiave da cancellare</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <param name="Valore">Valore all'interno della chiave</param>
        public static void ChiaveLmCancella(string Path, string Chiave, string Valore)
        {
            // Valore names a subkey under Path\Chiave, not a value; that subkey is what gets
            // deleted.
            Chiave = Path + @"\" + Chiave;
            using (RegistryKey Registratore = Registry.LocalMachine.OpenSubKey(Chiave, true))
                Registratore.DeleteSubKey(Valore);
        }
        /// <summary>
        /// Restituisce il numero sottochiavi all'interno della chiave di LocalMachine
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <returns></returns>
        public static int ChiaveLmNumeroSottoChiavi(string Path, string Chiave)
        {
            Chiave = Path + @"\" + Chiave;
            // SubKeyCount counts only the direct children of Path\Chiave, not deeper levels.
            using (RegistryKey Registratore = Registry.LocalMachine.OpenSubKey(Chiave))
                return Registratore.SubKeyCount;
        }



        /// <summary>
        /// Scrive in CurrentUser un elemento (con il nome=chiave)di tipo Stringa
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <param name="Dato">Dato di tipo stringa</param>
        public static void ChiaveCuScrivi(string Path, string Chiave, string Dato)
        {
            // Like the LocalMachine form, the value is named after the key.
            ChiaveCuScrivi(Path, Chiave, Chiave, Dato);
        }
        /// <summary>
        /// Scrive in CurrentUser un elemento (con il nome=valore)di tipo Stringa
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <param name="Valore">Valore della chiave</param>
        /// <param name="Dato">Dato di tipo stringa</param>
        public static void ChiaveCuScrivi(string Path, string Chiave, string Valore, string Dato)
        {
            Chiave = Path + @"\" + Chiave;
            // CurrentUser writes go to the profile of the account running the code.
            using (RegistryKey Registratore = Registry.CurrentUser.CreateSubKey(Chiave))
                Registratore.SetValue(Valore, Dato);
        }

        /// <summary>
        /// Legge da CurrentUser un elemento di tipo Stringa
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <returns>Valore della chiave</returns>
        public static string ChiaveCuLeggi(string Path, string Chiave)
        {
            return ChiaveCuLeggi(Path, Chiave, Chiave);
        }
        /// <summary>
        /// Legge da CurrentUser un elemento di tipo Stringa
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <param name="Valore">Valore all'interno dela chiave</param>
        /// <returns>Valore della chiave</returns>
        public static string ChiaveCuLeggi(string Path, string Chiave, string Valore)
        {
            // Unlike the LocalMachine read, there is no catch here: a missing key or value
            // surfaces as an exception to the caller.
            Chiave = Path + @"\" + Chiave;
            using (RegistryKey Registratore = Registry.CurrentUser.OpenSubKey(Chiave, true))
                return Registratore.GetValue(Valore).ToString();
        }        
        /// <summary>
        /// Cancella una chiave in CurrentUser
        /// </summary>
        /// <param name="Path">Path della chiave da cancellare</param>
        /// <param name="Chiave">Nome della chiave</param>
        public static void ChiaveCuCancella(string Path, string Chiave)
        {
            // Path must exist and Chiave must have no subkeys, otherwise the call throws.
            using (RegistryKey Registratore = Registry.CurrentUser.OpenSubKey(Path, true))
                Registratore.DeleteSubKey(Chiave);
        }
        /// <summary>
        /// Cancella una chiave in CurrentUser
        /// </summary>
        /// <param name="Path">Path della chiave da cancellare</param>
        /// <param name="Chiave">Nome della chiave da cancellare</param>
        /// <param name="Valore">Valore all'interno della chiave</param>
        public static void ChiaveCuCancella(string Path, string Chiave, string Valore)
        {
            // Valore is treated as a subkey name under Path\Chiave and that subkey is removed.
            Chiave = Path + @"\" + Chiave;
            using (RegistryKey Registratore = Registry.CurrentUser.OpenSubKey(Chiave, true))
                Registratore.DeleteSubKey(Valore);
        }
        /// <summary>
        /// Restituisce il numero sottochiavi all'interno della chiave di CurrentUser
        /// </summary>
        /// <param name="Path">Path della chiave</param>
        /// <param name="Chiave">Nome della chiave</param>
        /// <returns></returns>
        public static int ChiaveCuNumeroSottoChiavi(string Path, string Chiave)
        {
            Chiave = Path + @"\" + Chiave;
            // Returns the number of direct subkeys; a missing key throws instead of returning
            // zero.
            using (RegistryKey Registratore = Registry.CurrentUser.OpenSubKey(Chiave, true))
                return Registratore.SubKeyCount;
        }

    }
}
