/*
 * Runs as a custom installer step, since RunInstaller(true) lets the installation framework pick
 * up the class. On Commit it first lets the base class commit, then asks Windows Installer for the
 * user name, organization and serial recorded for one product code. When that data is present, it
 * stores each piece as a string value in a LocalMachine registry key through
 * clsRegistro.ChiaveLmScrivi.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using SelreLin;

namespace irdInstaller
{
    [RunInstaller(true)]
    public class irdInstaller : Installer
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Return codes of MsiGetUserInfo; only USERINFOSTATE_PRESENT leads to registry writes.
        /// </summary>
        public enum USERINFOSTATE
        {
            USERINFOSTATE_MOREDATA = -3,
            USERINFOSTATE_INVALIDARG = -2,
            USERINFOSTATE_UNKNOWN = -1,
            USERINFOSTATE_ABSENT = 0,
            USERINFOSTATE_PRESENT = 1
        }
        /// <summary>
        /// Buffers are passed as preallocated strings and their lengths by ref: each length goes in
        /// as the buffer capacity and comes back as the number of characters written.
        /// </summary>
        [DllImport("msi", CharSet = CharSet.Unicode)]
        public static extern USERINFOSTATE
              MsiGetUserInfo(string szProduct,
              string UserNameBuf,
              ref Int32 UserNameBufLen,
              string OrgNameBuf,
              ref Int32 OrgNameBufLen,
              string SerialBuf,
              ref Int32 SerialBufLen);
        /// <summary>
        /// Serves both as the product code queried from Windows Installer and as the subkey name
        /// under Software\lanbevex.
        /// </summary>
        private string ProductId= "{5031DECA-5C4B-4278-8C81-281246B04085}";

        public irdInstaller()
        {
            InitializeComponent();
        }
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            // Each buffer is 100 null characters, and its length starts at the same 100 so the
            // call knows how much room it has.
            string User = new string('\0', 100);
            int UserLen = 100;
            string Org = new string('\0', 100);
            int OrgLen = 100;
            string Serial = new string('\0', 100);
            int SerialLen = 100;

            USERINFOSTATE res = MsiGetUserInfo(ProductId,
                         User,
                         ref UserLen,
                         Org,
                         ref OrgLen,
                         Serial,
                         ref SerialLen);

            // Any other result (absent, unknown, more data, invalid argument) leaves the registry
            // untouched and Commit returns normally.
            if (res == USERINFOSTATE.USERINFOSTATE_PRESENT)
            {
                // Substring(0, UserLen) keeps only the returned characters and drops the trailing
                // padding; the value goes under Software\lanbevex\ProductId.
                clsRegistro.ChiaveLmScrivi(@"Software\lanbevex", ProductId, "User", User.Substring(0, UserLen));
                clsRegistro.ChiaveLmScrivi(@"Software\lanbevex", ProductId, "Organization", Org.Substring(0, OrgLen));
                clsRegistro.ChiaveLmScrivi(@"Software\lanbevex", ProductId, "Serial", Serial.Substring(0, SerialLen));
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti
        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
