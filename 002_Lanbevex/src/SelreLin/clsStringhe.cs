/*
 * Static helpers that turn values into text for SQL statements, convert strings to numbers, and
 * encode or decode text. The Campo* methods return literal text to splice into a statement: "Null"
 * for missing values, quoted and escaped strings, and quoted yyyyMMdd dates. Str2Int and Str2Float
 * go the other way and return DBNull.Value when the text does not parse. Encript, Decript,
 * DaStringheAAscii and DaAsciiAStringhe form pairs, and Decript2 chains DaAsciiAStringhe into
 * Decript. ACAPO holds a CR LF pair, set by the static constructor.
 */
using System;

namespace SelreLin
{
    public class clsStringhe
    {
        public static readonly string ACAPO;

        //#############################################
        //controllo se una stringa è numerica o no
        public static Boolean IsNumeric(string str)
        {
            if (str == null)
                return false;
            if (str.Length == 0)
                return false;
            double result;
            // Parsing uses invariant rules, so "." is the decimal point and "," is accepted as a
            // group separator, whatever the thread culture.
            return double.TryParse(str, System.Globalization.NumberStyles.Number,
                System.Globalization.NumberFormatInfo.InvariantInfo, out result);
        }

        //#############################################
        public static string CampoNum(string Valore)
        {
            // A null value fails IsNumeric and also ends as "Null".
            if (Valore == "")
                return "Null";
            // A value such as "1,5" passes the invariant check, and the Replace turns it into
            // "1.5".
            if (IsNumeric(Valore))
                return Valore.Replace(",", ".");
            else
                return "Null";
        }

        //#############################################
        public static string CampoStr(string Valore, Boolean RestituisciNullPerStringheVuote)
        {
            // An empty value with the flag false falls through and gives two quotes, an empty SQL
            // string.
            if (Valore == "")
                if (RestituisciNullPerStringheVuote)
                    return "Null";
            // Each single quote is doubled, so O'Neil becomes 'O''Neil'.
            return "'" + Valore.Replace("'", "''") + "'";
        }

        //#############################################
        public static string CampoStr(string Valore)
        {
            return CampoStr(Valore, true);
        }

        //#############################################
        public static string CampoDt(Object Dt)
        {
            if (Dt == DBNull.Value)
                return "";
            // Text is parsed with the current culture, and the output uses the current culture's
            // short date pattern.
            if (Dt.GetType().ToString().ToLower() == "system.string")
            {
                DateTime df = System.DateTime.Parse(Dt.ToString());
                return df.ToShortDateString();
            }
            else
                return ((DateTime)Dt).ToShortDateString();
        }

        //#############################################
        public static string CampoDtIso(Object Dt)
        {
            if (Dt == DBNull.Value)
                return "";
            try
            {
                // The value is parsed from its ToString text, so a DateTime or a date string both
                // work. Month 3 and day 7 give '...0307'. The year is not padded.
                return "'" + System.DateTime.Parse(Dt.ToString()).Year + System.DateTime.Parse(Dt.ToString()).Month.ToString().PadLeft(2,'0') + System.DateTime.Parse(Dt.ToString()).Day.ToString().PadLeft(2, '0') + "'";
            }
            catch (Exception ex)
            {
                // Reached only when parsing fails, and then the value must itself be a DateTime or
                // the cast throws.
                return "'" + ((DateTime)Dt).Year + ((DateTime)Dt).Month.ToString().PadLeft(2, '0') + ((DateTime)Dt).Day.ToString().PadLeft(2, '0') + "'"  ;

            }
        }

        //#############################################
        public static string CampoDateTimeIso(Object Dt)
        {
            if (Dt == DBNull.Value)
                return "";

            try
            {
                // Same as CampoDtIso with " HH:mm:ss" added. Hour runs 0–23, so 14:05:09 stays
                // 14:05:09.
                return "'" + System.DateTime.Parse(Dt.ToString()).Year +
                    System.DateTime.Parse(Dt.ToString()).Month.ToString().PadLeft(2, '0') +
                    System.DateTime.Parse(Dt.ToString()).Day.ToString().PadLeft(2, '0') + " " + 
                    System.DateTime.Parse(Dt.ToString()).Hour.ToString().PadLeft(2, '0') + ":" +
                    System.DateTime.Parse(Dt.ToString()).Minute.ToString().PadLeft(2, '0') + ":" +
                    System.DateTime.Parse(Dt.ToString()).Second.ToString().PadLeft(2, '0') + "'";
            }
            catch (Exception ex)
            {
                return
                    "'" +
                    ((DateTime)Dt).Year.ToString() +
                    ((DateTime)Dt).Month.ToString().PadLeft(2, '0') +
                    ((DateTime)Dt).Day.ToString().PadLeft(2, '0') + " " + 
                    ((DateTime)Dt).Hour.ToString().PadLeft(2, '0') + ":" +
                    ((DateTime)Dt).Minute.ToString().PadLeft(2, '0') + ":" +
                    ((DateTime)Dt).Second.ToString().PadLeft(2, '0') + 
                    "'";

            }
        }

        //#############################################
        public static string CampoBooleanNum(Boolean Valore)
        {
            // Gives the 1/0 form of a boolean for numeric SQL columns.
            if (Valore)
                return "1";
            else
                return "0";
        }

        //#############################################
        public static Object Str2Int(String Valore)
        {
            // A number with a fraction is no integer, and reads as no value.
            int intero;
            // IsNumeric also rejects null and empty input. Values beyond Int32 range, such as
            // "3000000000", fail TryParse and give DBNull.Value.
            if (IsNumeric(Valore) && Int32.TryParse(Valore, System.Globalization.NumberStyles.Number,
                System.Globalization.NumberFormatInfo.InvariantInfo, out intero))
                return intero;
            else
                return DBNull.Value;
        }

        //#############################################
        public static Object Str2Float(String Valore)
        {
            // IsNumeric has already checked the text with the same style and format info, so this
            // Parse receives text that the same rules accepted.
            if (IsNumeric(Valore))
                return float.Parse(Valore, System.Globalization.NumberStyles.Number,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            else
                return DBNull.Value;
        }

        //#############################################
        public static string Encript(string Parola, string Chiave)
        {
            // cod is the key position. It starts at -1 so the first character uses key index 0,
            // then wraps to 0 after the last key character.
            int cod=-1;
            string result = "";
                foreach (char c in Parola)
                    {
                        cod++;
                        if (cod >= Chiave.Length)
                            cod = 0;
                        // Each character is XORed with its key character and then raised by 1. For
                        // example, 'a' with key 'a' gives 0 + 1 = 1.
                        result = result + (char)((Chiave[cod] ^ c) + 1);
                    }
            return result;
        }

        //#############################################
        public static string Decript(string Parola, string Chiave)
        {
            int cod = -1;
            string result = "";
            foreach (char c in Parola)
            {
                cod++;
                if (cod >= Chiave.Length)
                    cod = 0;
                // This undoes Encript: it subtracts 1 first, then XORs with the same key
                // character, so the same key must be passed.
                result = result + (char)(Chiave[cod] ^ (c - 1));
            }
            return result;
        }

        //#############################################
        public static string Decript2(string Parola, string Chiave)
        {
            // Parola must be a dash-separated list of character codes, as produced by
            // DaStringheAAscii.
            return Decript(DaAsciiAStringhe(Parola), Chiave);
        }

        //#############################################
        public static string DaAsciiAStringhe(string StringaAscii)
        {
            string Out="";
            string[] StringheAscii = StringaAscii.Split('-');
            foreach (string Stringa in StringheAscii)
                    {
                        // Each part is read as a decimal code, so "72-105" gives "Hi".
                        char c=(char)int.Parse(Stringa);
                        Out = Out + c;
                }
            return Out;
        }

        //#############################################
        public static string DaStringheAAscii(string Stringa)
        {
            string Out = "";

            if (Stringa.Length > 0)
            { 
                int k;
                // The first code is written without a dash, and every later code is preceded by
                // one. "Hi" becomes "72-105", and an empty input returns "".
                int intCh = Stringa[0];
                Out = intCh.ToString();
                for (k = 1; k < Stringa.Length; k++)
                {
                    Out = Out + "-";
                    int intCh2 = Stringa[k];
                    Out = Out + intCh2.ToString();

                }
            }
            return Out;
        
        }


        //#############################################
        public static string GiornoDellaSettimana(DateTime data)
        {
            string Out;

            switch (data.DayOfWeek)
            { 
                case DayOfWeek.Monday    :
                    Out="Lunedì";
                    break;
                case DayOfWeek.Tuesday :
                    Out="Martedì";
                    break;
                case DayOfWeek.Wednesday :
                    Out="Mercoledì";
                    break;
                case DayOfWeek.Thursday  :
                    Out="Giovedì";
                    break;
                case DayOfWeek.Friday :
                    Out="Venerdì";
                    break;
                case DayOfWeek.Saturday :
                    Out="Sabato";
                    break;
                // Sunday is the only value left after the six cases, so it is handled by default.
                default :
                    Out="Domenica";
                    break;
            }
            
            return Out;
        }

        static clsStringhe()
        {
            // The static constructor runs once before ACAPO is first used and sets it to carriage
            // return then line feed.
            ACAPO = ((char)13).ToString() + ((char)10).ToString();
        }


    }
}
