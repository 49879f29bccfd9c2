/*
 * Decides at startup whether this machine may run the program by comparing an activation code
 * stored under the local-machine registry with one recomputed from a machine identifier.
 * AccessoAbilitato first records the installation date and builds the identifier from the first
 * physical-media serial number or the processed Windows id. It then reads the stored code through
 * CodiceAttivazione, which opens an activation dialog when none is stored. The expected code is
 * the identifier encrypted with the expiry string for demo or temporary licences, or with the
 * customer name otherwise, and then encrypted again with the product name. A mismatch or a passed
 * expiry clears the stored code and expiry, so the dialog appears on the next start. Every setting
 * sits under one registry path built from the customer name and product name, with
 * configuration-file values as fallbacks for Cliente, DataScadenza and Demo.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Configuration;

namespace SelreLin
{
    public class clsChiave
    {
        /// <summary>
        /// Set by the overload that takes a Form, and closed by CodiceAttivazione before the
        /// activation dialog is shown.
        /// </summary>
        static Form frmStart = null;
        /// <summary>
        /// When true, an empty machine identifier does not block the check and the final result is
        /// forced to true.
        /// </summary>
        static bool ForzaAttivazione = false;
        /// <summary>
        /// Computed once when the type is initialised, so the path embeds Cliente as read then: the
        /// configured name, "&lt;&lt;&lt; DEMO VERSION &gt;&gt;&gt;" when it is empty, or "" when
        /// the read fails.
        /// </summary>
        static string REGISTRO_APPLICAZIONE_PERCORSO = @"Software\lanbevex\" + Cliente + "\\" + System.Windows.Forms.Application.ProductName;

        /// <summary>
        /// Verifica se questo computer ha il diritto di accesso al programma
        /// </summary>
        /// <returns>Restituisce vero se si deve far partire il programma</returns>
        public static bool AccessoAbilitato()
        {
            // Runs before anything else so that the installation date is recorded on the very
            // first start.
            GestionePrimoAvvio();
            bool bResult = false;
            try
            {
                //Genero il codice d'attivazione per questa macchina
                string IdMac = IdMacchina();
                // An identifier can be empty only if the processed Windows id is empty; that
                // denies access unless activation is forced.
                if ((IdMac == "") && (!ForzaAttivazione))
                {
                    return false;
                }
                // This read can show the activation dialog and write Demo, DataScadenza, DUA and
                // CA, so it has to come before the Demo and Temporaneo checks below, which read
                // those same values.
                string ca = CodiceAttivazione;
                if (Demo)
                {
                    //Cambio l'applicazione delle chiavi in caso di demo perchè considero dei dati propri della macchina
                    //e non relativi al cliente!
                    DateTime SavedScadenza = dtScadenza;
                    // DataUltimoAccesso never returns a time earlier than now and stores the later
                    // date back, so once a recorded access lies past the expiry, moving the clock
                    // back does not pass this test.
                    if ((DataUltimoAccesso > SavedScadenza) || (System.DateTime.Now > SavedScadenza))
                    {
                        CancellaCodiceAttivazione();
                        return false;
                    }
                    // The expected demo code uses the stored expiry string, so the code holds only
                    // while that exact string stays unchanged.
                    string CodAp = clsStringhe.Encript(IdMac, strScadenza);
                    CodAp = clsStringhe.Encript(CodAp, System.Windows.Forms.Application.ProductName);

                    
                    // The assignment keeps the comparison in bResult; on a mismatch the stored
                    // code and expiry are erased.
                    if ((bResult = (CodAp == ca)) == false)
                    {
                        CancellaCodiceAttivazione();
                    }
                }
                else
                {
                    // Temporaneo is true only when the stored or configured expiry parses as a
                    // date.
                    if (Temporaneo)
                    {
                        DateTime SavedScadenza = dtScadenza;
                        if ((DataUltimoAccesso > SavedScadenza) || (System.DateTime.Now > SavedScadenza))
                        {
                            CancellaCodiceAttivazione();
                            return false;
                        }

                        string CodAp = clsStringhe.Encript(IdMac, strScadenza);
                        CodAp = clsStringhe.Encript(CodAp, System.Windows.Forms.Application.ProductName);

                        if ((bResult = (CodAp == ca)) == false)
                        {
                            CancellaCodiceAttivazione();
                        }
                    }
                    else
                    {
                        // A permanent licence ties the code to the customer name instead of a
                        // date.
                        string CodAp = clsStringhe.Encript(IdMac, Cliente);
                        CodAp = clsStringhe.Encript(CodAp, System.Windows.Forms.Application.ProductName);

                        if ((bResult = (CodAp == ca)) == false)
                        {
                            CancellaCodiceAttivazione();
                        }
                    }
                }

                if (ForzaAttivazione)
                {
                    bResult = true;
                }
                return bResult;
            }
            catch (Exception err)
            {
                // Any exception is logged and treated as a refusal.
                clsGestioneErrori.Errore(err);
                return false;
            }
        }

        /// <summary>
        /// Overload che serve per far ricevere la forma di avvio
        /// </summary>
        /// <param name="FinestraAvvio"></param>
        /// <returns></returns>
        public static bool AccessoAbilitato(Form FinestraAvvio)
        {
            // Kept in the static field so the activation flow can close this form before its own
            // dialog opens.
            frmStart = FinestraAvvio;
            return AccessoAbilitato();
        }

        /// <summary>
        /// Restituisce il numero seriale del primo supporto fisico 
        /// oppure il codice identificativo di windows
        /// </summary>
        /// <returns></returns>
        public static string IdMacchina()
        {
            ManagementObjectSearcher searcher;
            try
            {
                //Connessione al Managment
                searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_PhysicalMedia");

                //Ciclo di ricerca di SerialNumber
                string strMySerial = "";
                // Only the first SerialNumber that is a string is taken; the `is string` test also
                // rules out null.
                foreach (ManagementObject str in searcher.Get())
                {
                    object serial = str["SerialNumber"];
                    if ((serial != null) && (serial is string))
                    {
                        strMySerial = ((string)serial).Trim();
                        break;
                    }
                }
                // If the first string serial trims to empty, the loop has already stopped, so the
                // Windows id is used rather than a later disk.
                if (strMySerial == "")
                {
                    return IdentificativoWindowsElaborato();
                }
                else
                {
                    // The "AS" prefix marks an identifier taken from a disk serial.
                    return "AS" + strMySerial;
                }
            }
            catch (Exception err)
            {
                // A failing query is logged and falls back to the Windows id.
                clsGestioneErrori.Errore(err);
                return IdentificativoWindowsElaborato();
            }
        }

        /// <summary>
        /// Restituisce il codice seriale di windows depurato degli eccessi
        /// </summary>
        /// <returns></returns>
        private static string IdentificativoWindowsElaborato()
        {
            // Removes dashes and the text "OEM", so "AB-OEM-12" becomes "AB12".
            return clsRegistro.WindowsId.Replace("-", "").Replace("OEM", "");        
        }

        /// <summary>
        /// Restituisce il codice cliente, tale codice si trova nel file di config 
        /// </summary>
        public static string Cliente
        {
           get
           {
               try
               {
                   //Restituisce il nome del cliente letto dal file di configurazione
                   string strResult = ConfigurationManager.AppSettings["Cliente"].ToString();
                   // An empty setting maps to the demo label; a missing key makes ToString throw,
                   // which is caught below and gives "".
                   if (strResult == "")
                   {
                       strResult = "<<< DEMO VERSION >>>";
                   }
                   return strResult;
               }
               catch (Exception err)
               {
                   clsGestioneErrori.Errore(err);
                   return "";
               }
           }
        }

        /// <summary>
        /// Data di scadenza per le applicazioni temporanee
        /// </summary>
        static string strScadenza
        {
            get
            {
                try
                {
                    // The registry value wins; when it is empty, the configuration value is used
                    // and copied into the registry, so later reads come from there.
                    string strResult = clsRegistro.ChiaveLmLeggi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DataScadenza");
                    if (strResult == "")
                    {
                        try
                        {
                            //Legge la data di scadenza dal file di configurazione
                            if (ConfigurationManager.AppSettings["DataScadenza"] != null)
                            {
                                strResult = ConfigurationManager.AppSettings["DataScadenza"].ToString();
                            }

                            // Nothing is written when neither source has an expiry, so the method
                            // keeps returning "" in that case.
                            if ((strResult != "") && (REGISTRO_APPLICAZIONE_PERCORSO != null))
                                clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione",
                                    "DataScadenza", strResult);
                        }
                        catch (Exception err)
                        {
                            clsGestioneErrori.Errore(err);
                        }
                    }
                    return strResult;
                }
                catch (Exception err)
                {
                    clsGestioneErrori.Errore(err);
                    return "";
                }
            }
            set
            {
                try
                {
                    clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DataScadenza", value);
                }
                catch (Exception err)
                {
                    clsGestioneErrori.Errore(err);
                }
            }
        }

        /// <summary>
        /// Data ultimo accesso registrata
        /// </summary>
        public static DateTime DataUltimoAccesso
        {
            get
            {
                try
                {
                    string strResult = clsRegistro.ChiaveLmLeggi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DUA");
                    // The stored value is decrypted with a fixed key and its first five characters
                    // are dropped, matching the five-character prefix that the writes below add.
                    strResult = clsStringhe.Decript(strResult, "pippetto");
                    if (strResult.Length > 5)
                    {
                        strResult = strResult.Substring(5);
                    }
                    DateTime myTime = System.DateTime.Now;
                    try
                    {
                        // A stored date later than now is kept; otherwise now is used, so the
                        // result is the later of the two.
                        if (System.DateTime.Now < DateTime.Parse(strResult))
                        {
                            myTime = DateTime.Parse(strResult);
                        }
                    }
                    catch
                    {
                        // An unreadable value is treated as a far-future access, which is later
                        // than any expiry and makes the expiry test in AccessoAbilitato fail.
                        myTime = new DateTime(2099, 01, 01);
                    }
                    if (REGISTRO_APPLICAZIONE_PERCORSO != null)
                    {
                        // Writes the chosen date back in the same prefixed, encrypted form, so the
                        // recorded date never moves backwards.
                        strResult = clsStringhe.Encript("2006/" + myTime.ToShortDateString(), "pippetto");
                        clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DUA", strResult);
                    }
                    return myTime;
                }
                catch (Exception err)
                {
                    clsGestioneErrori.Errore(err);
                    // On error the current time is returned and nothing is written.
                    return System.DateTime.Now;
                }
            }
            set
            {
                // The same prefix and key as the getter expects, so a value written here reads
                // back as this date.
                string strResult = clsStringhe.Encript("2006/" + value.ToShortDateString(), "pippetto");
                clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DUA", strResult);
            }
        }

        /// <summary>
        /// Succeeds exactly when DateTime.Parse accepts the string under the current culture; an
        /// empty string gives false.
        /// </summary>
        public static bool DataValida(string Data)
        {
            try
            {
                DateTime d = DateTime.Parse(Data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool Temporaneo
        {
            get
            {
                // Every read goes through strScadenza, so it may copy the configured expiry into
                // the registry.
                return DataValida(strScadenza);
            }
        }

        public static DateTime dtScadenza
        {
            get
            {
                // Without a valid expiry this returns the current time instead of throwing.
                if (Temporaneo)
                {
                    return DateTime.Parse(strScadenza);
                }
                else
                {
                    return DateTime.Now;
                }
            }
            set
            {
                //Accetto solo la data
                strScadenza = value.ToShortDateString();
            }
        }

        /// <summary>
        /// Restituire il codice di attivazione legato a questo PC, lo recupero dal registro di sistema
        /// </summary>
        static string CodiceAttivazione
        {
            get
            {
                try
                {
                    // An empty CA value is the only trigger for the activation dialog.
                    string strResult = clsRegistro.ChiaveLmLeggi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "CA");
                    bool bDemo = Demo;

                    if (strResult == "")
                    {
                        try
                        {
                            if (frmStart != null)
                            {
                                // The start form is closed before the modal dialog is shown.
                                frmStart.Close();
                            }

                            //Apro la finestra di richiesta del codice
                            frmAttivazione frm = new frmAttivazione(IdMacchina(), Cliente, Temporaneo, dtScadenza);
                            // The dialog receives the machine id, customer name and current expiry
                            // state; Cancel returns "" without writing anything.
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                strResult = frm.CodiceAttivazione;
                                // The Demo setter writes to the registry, so every later read of
                                // Demo returns the dialog's choice.
                                Demo = frm.Demo;
                                if (Demo)
                                {
                                    //In caso di demo il codice viene calcolato in base alla data di scadenza salvata
                                    string savedScad = clsRegistro.ChiaveLmLeggi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DataScadenza");

                                    // With no saved expiry the trial ends three months after
                                    // today; an unparseable saved expiry becomes today.
                                    if (savedScad == "") //<--se non ho la data mi creo una inizio della prova di 3 mesi
                                    {
                                        dtScadenza = System.DateTime.Today.AddMonths(3);
                                    }
                                    else
                                        try
                                        {//eventualmente se ho una data salvata riprendo il conteggio 
                                            //di detta data la chiave viene cosi condivisa con quella principale
                                            //e utilizza le stesse informazioni
                                            dtScadenza = DateTime.Parse(savedScad);
                                        }
                                        catch
                                        {
                                            dtScadenza = System.DateTime.Today;
                                        }
                                    // Recording the access now gives the expiry test in
                                    // AccessoAbilitato a starting point.
                                    DataUltimoAccesso = System.DateTime.Now;
                                    //costrusico la AP
                                    string CodAp1 = clsStringhe.Encript(IdMacchina(), strScadenza);
                                    string CodAp2 = clsStringhe.Encript(CodAp1, System.Windows.Forms.Application.ProductName);
                                    strResult = CodAp2; //assegno il codice al risultato ottenuto

                                }
                                
                                // A temporary licence from the dialog stores its expiry and resets
                                // the last access, while the code typed in the dialog is kept.
                                if (frm.Temporaneo)
                                {
                                    dtScadenza = frm.DataScadenza;
                                    DataUltimoAccesso = System.DateTime.Now;
                                }

                            }
                            else
                            {
                                return "";
                            }

                            //Salvo la chiave
                            try
                            {
                                // Only non-demo codes go through clsStringhe.DaAsciiAStringhe
                                // before saving; a failed write is ignored, and the value is still
                                // returned for the current check.
                                if (Demo == false)
                                    strResult=clsStringhe.DaAsciiAStringhe (strResult);
                                clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "CA", strResult);
                            }
                            catch
                            {
                            }
                        }
                        catch (Exception err)
                        {
                            clsGestioneErrori.Errore(err);
                        }
                    }
                    return strResult;
                }
                catch (Exception err)
                {
                    clsGestioneErrori.Errore(err);
                    return "";
                }
            }
        }

        /// <summary>
        /// Primo avvio dell'applicazione    
        /// </summary>
        static void GestionePrimoAvvio()
        {
            try
            {
                // An empty DataInstallazione value marks the first start.
                string str = clsRegistro.ChiaveLmLeggi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DataInstallazione");
                if (str == "")
                {
                    //Prima volta
                    try
                    {
                        clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DataInstallazione", System.DateTime.Now.ToShortDateString());
                    }
                    catch (Exception err)
                    {
                        // Errors here are shown to the user instead of going to clsGestioneErrori.
                        System.Windows.Forms.MessageBox.Show(err.Message, "Impostazioni iniziali", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message, "Impostazioni iniziali", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cancella il codice di attivazione, in modo tale che alla prossimo avvio dell'applicazione il programma non si apre
        /// </summary>
        static void CancellaCodiceAttivazione()
        {
            try
            {
                //Cancella l'elemento scelto
                clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "CA", "");
                //Cancello anche la data di scadenza
                clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "DataScadenza", "");
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message, "Codice attivazione", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public static Boolean Demo
        {
            get
            {
                // The registry comes first, then the configuration file; a missing Demo key makes
                // ToString throw, and this getter does not catch it.
                string s = clsRegistro.ChiaveLmLeggi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "Demo");
                if (s == "")
                {
                    //Legge l'impostazione demo dal file di configurazione
                    s = ConfigurationManager.AppSettings["Demo"].ToString();
                }
                Boolean b = false;
                try
                {
                    // A value that does not parse as a boolean counts as false.
                    b = Boolean.Parse(s);
                }
                catch
                {
                }
                // Writing the result back copies a configuration value into the registry on the
                // first read, so the registry decides from then on.
                Demo = b;
                return b;
            }
            set
            {
                clsRegistro.ChiaveLmScrivi(REGISTRO_APPLICAZIONE_PERCORSO, "Attivazione", "Demo", value.ToString ());
            }
        }
    }
}
