/*
 * Holds program settings in two related tables. tImpStd keeps one value per code, and tImpStdDet
 * keeps any number of detail values per code. A relation on ImpCod ties each detail row to an
 * existing code, so a code must be added before its details.
 */
using System.Data;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Impostazioni del programma, salvate in Impostazioni.ird: tImpStd tiene un valore per
    /// chiave, tImpStdDet l'elenco dei valori di una chiave.
    /// </summary>
    public class dsImpostazioni : DataSet
    {
        public dsImpostazioni()
        {
            DataSetName = "dsImpostazioni";
            Tables.Add(new tImpStdDataTable());
            Tables.Add(new tImpStdDetDataTable());
            // The tables must be added before the relation can use their columns. With the default
            // constraint, a detail row with an unknown code is refused, and deleting or renaming a
            // code cascades to its details.
            Relations.Add("tImpStd_tImpStdDet", tImpStd.Columns["ImpCod"], tImpStdDet.Columns["ImpCod"]);
        }

        public tImpStdDataTable tImpStd
        {
            get { return (tImpStdDataTable)Tables["tImpStd"]; }
        }

        public tImpStdDetDataTable tImpStdDet
        {
            get { return (tImpStdDetDataTable)Tables["tImpStdDet"]; }
        }

        public class tImpStdDataTable : irdTabella<tImpStdRow>
        {
            public tImpStdDataTable() : base("tImpStd")
            {
                // Columns.Add returns the new column, so it becomes the key at once: codes are
                // unique and non-null.
                PrimaryKey = new DataColumn[] { Columns.Add("ImpCod", typeof(string)) };
                Columns.Add("ImpVal", typeof(string));
            }

            public tImpStdRow FindByImpCod(string ImpCod)
            {
                return (tImpStdRow)Rows.Find(ImpCod);
            }

            public tImpStdRow AddtImpStdRow(string ImpCod, string ImpVal)
            {
                // Values go in column order, and a repeated code throws ConstraintException.
                return (tImpStdRow)Rows.Add(ImpCod, ImpVal);
            }
        }

        public class tImpStdDetDataTable : irdTabella<tImpStdDetRow>
        {
            public tImpStdDetDataTable() : base("tImpStdDet")
            {
                // The pair is the key, so one value may appear under several codes but only once
                // under each code.
                PrimaryKey = new DataColumn[] { Columns.Add("ImpCod", typeof(string)), Columns.Add("DetVal", typeof(string)) };
            }

            public tImpStdDetRow FindByImpCodDetVal(string ImpCod, string DetVal)
            {
                return (tImpStdDetRow)Rows.Find(new object[] { ImpCod, DetVal });
            }

            public tImpStdDetRow AddtImpStdDetRow(tImpStdRow parenttImpStdRow, string DetVal)
            {
                // The code is taken from the parent row, which has to be in tImpStd for the
                // constraint to accept the new row.
                return (tImpStdDetRow)Rows.Add(parenttImpStdRow["ImpCod"], DetVal);
            }
        }

        public class tImpStdRow : DataRow
        {
            public tImpStdRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// Reading ImpVal throws InvalidCastException when the cell holds DBNull.
            /// </summary>
            public string ImpVal { get { return (string)this["ImpVal"]; } set { this["ImpVal"] = value; } }
        }

        public class tImpStdDetRow : DataRow
        {
            public tImpStdDetRow(DataRowBuilder rb) : base(rb)
            {
            }

            public string DetVal { get { return (string)this["DetVal"]; } set { this["DetVal"] = value; } }
        }
    }
}
