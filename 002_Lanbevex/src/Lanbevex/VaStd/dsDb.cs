/*
 * Defines the in-memory store of per-image results. A generic DataTable base makes ADO.NET create
 * rows of a chosen DataRow subclass, and the DataSet holds one such table of images. Rows are
 * keyed by folder path plus file name. Callers create a detached row with NewtImmaginiRow, fill it
 * through the typed properties and add it, or look one up with FindByFilePathFileName.
 */
using System;
using System.Data;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Base of the typed tables: rows are created as TRow, and copies of the table keep its type.
    /// </summary>
    public class irdTabella<TRow> : DataTable where TRow : DataRow
    {
        public irdTabella(string Nome) : base(Nome)
        {
        }

        protected override Type GetRowType()
        {
            // Reported to DataTable as its row type, and it must match what NewRowFromBuilder
            // creates.
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // TRow needs a public constructor taking a DataRowBuilder, or Activator throws
            // MissingMethodException.
            return (DataRow)Activator.CreateInstance(typeof(TRow), builder);
        }

        protected override DataTable CreateInstance()
        {
            // Clone and Copy call this, so a copy has the same derived table type. Every derived
            // table therefore needs a public parameterless constructor.
            return (DataTable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>
    /// Risultati dei conteggi, salvati in DB.ird: una riga per immagine, con chiave percorso e
    /// nome del file.
    /// </summary>
    public class dsDb : DataSet
    {
        public dsDb()
        {
            DataSetName = "dsDb";
            // The table is added here so that the tImmagini accessor can find it by name.
            Tables.Add(new tImmaginiDataTable());
        }

        public tImmaginiDataTable tImmagini
        {
            get { return (tImmaginiDataTable)Tables["tImmagini"]; }
        }

        public class tImmaginiDataTable : irdTabella<tImmaginiRow>
        {
            public tImmaginiDataTable() : base("tImmagini")
            {
                Columns.Add("FilePath", typeof(string));
                Columns.Add("FileName", typeof(string));
                Columns.Add("ImgOrig", typeof(byte[]));
                Columns.Add("ImgAtt", typeof(byte[]));
                Columns.Add("NTubiRil", typeof(uint));
                Columns.Add("NTubiEff", typeof(uint));
                foreach (string nome in new string[] { "Lunghezza", "PesoTot", "PesoSpe", "Diametro", "Sviluppo", "Spessore" })
                    Columns.Add(nome, typeof(double));
                Columns.Add("DtOraCre", typeof(DateTime));
                Columns.Add("DtOraMod", typeof(DateTime));
                // Setting the key makes the two columns non-null and unique as a pair. Adding a
                // row with a missing path or name, or with a path-and-name pair already present,
                // throws.
                PrimaryKey = new DataColumn[] { Columns["FilePath"], Columns["FileName"] };
            }

            public tImmaginiRow FindByFilePathFileName(string FilePath, string FileName)
            {
                // Key values go in key order, path first, then name. The result is null when no
                // row matches.
                return (tImmaginiRow)Rows.Find(new object[] { FilePath, FileName });
            }

            public tImmaginiRow NewtImmaginiRow()
            {
                // The new row is detached. It joins the table only through AddtImmaginiRow, which
                // is where the key rules are checked.
                return (tImmaginiRow)NewRow();
            }

            public void AddtImmaginiRow(tImmaginiRow row)
            {
                Rows.Add(row);
            }
        }

        public class tImmaginiRow : DataRow
        {
            public tImmaginiRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// These direct casts throw InvalidCastException on a DBNull cell, so each of these
            /// columns must be set before it is read.
            /// </summary>
            public string FilePath { get { return (string)this["FilePath"]; } set { this["FilePath"] = value; } }
            public string FileName { get { return (string)this["FileName"]; } set { this["FileName"] = value; } }
            /// <summary>
            /// Unlike the other columns, the image columns read DBNull as null and store null as
            /// DBNull. IsImgOrigNull tests that same state.
            /// </summary>
            public byte[] ImgOrig { get { return this["ImgOrig"] as byte[]; } set { this["ImgOrig"] = (object)value ?? DBNull.Value; } }
            public byte[] ImgAtt { get { return this["ImgAtt"] as byte[]; } set { this["ImgAtt"] = (object)value ?? DBNull.Value; } }
            public uint NTubiRil { get { return (uint)this["NTubiRil"]; } set { this["NTubiRil"] = value; } }
            public uint NTubiEff { get { return (uint)this["NTubiEff"]; } set { this["NTubiEff"] = value; } }
            public double Lunghezza { get { return (double)this["Lunghezza"]; } set { this["Lunghezza"] = value; } }
            public double PesoTot { get { return (double)this["PesoTot"]; } set { this["PesoTot"] = value; } }
            public double PesoSpe { get { return (double)this["PesoSpe"]; } set { this["PesoSpe"] = value; } }
            public double Diametro { get { return (double)this["Diametro"]; } set { this["Diametro"] = value; } }
            public double Sviluppo { get { return (double)this["Sviluppo"]; } set { this["Sviluppo"] = value; } }
            public double Spessore { get { return (double)this["Spessore"]; } set { this["Spessore"] = value; } }
            public DateTime DtOraCre { get { return (DateTime)this["DtOraCre"]; } set { this["DtOraCre"] = value; } }
            public DateTime DtOraMod { get { return (DateTime)this["DtOraMod"]; } set { this["DtOraMod"] = value; } }

            public bool IsImgOrigNull()
            {
                return IsNull("ImgOrig");
            }
        }
    }
}
