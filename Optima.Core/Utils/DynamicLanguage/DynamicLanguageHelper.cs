/*
 * Static string helpers for a small expression language: stripping enclosing braces or surrounding
 * strings, locating a substring or the end of a parameter value while ignoring text inside
 * delimiter-quoted literals, and parsing date, time and date-time strings into DateTime values.
 * FindOutsideText is the scanner that FindDynamicParameterEOV builds on. Its overloads default the
 * delimiter to a single quote and can carry an error message by ref. The date parsers share
 * Str2YMD and Str2HMSmS, which report success by their return value and fall back to 1899-12-30
 * and zero time parts when the text does not match.
 */
using System;

namespace Optima.Utils.DynamicLanguage
{
    public static class DynamicLanguageHelper
    {

        /// <summary>
        /// Removes at most one leading "{" and one trailing "}", each independently, so "{x}" gives
        /// "x" and "{x" also gives "x". Strings shorter than two characters come back unchanged,
        /// and a null src throws on the Length read.
        /// </summary>
        public static string RemoveSurroundingExpressionTerminators(string src)
        {
            string result = src;
            if (result.Length < 2) return result;
            if (result.Substring(0, 1) == "{")
                result = result.Substring(1);
            if (result.Substring(result.Length - 1) == "}")
                result = result.Substring(0, result.Length - 1);
            return result;
        }

        /// <summary>
        /// Metoda odpowiedzialna za pozbycie się ' na początku oraz na końcu napisu.
        /// Uwaga: metoda działa "on-line"!  
        /// </summary>
        public static string RemoveSurroundingStrings(string src, string surroundBy, bool noCase)
        {
            string result = src;

            int srcLength = src.Length;
            int surroundByLength = surroundBy.Length;
            // A zero length on either side makes the product zero, so an empty src or an empty
            // surroundBy returns src as is.
            if (srcLength * surroundByLength == 0)
                return result;

            if (srcLength < surroundByLength) return result;
            if (noCase)
            {
                // Case-insensitive mode compares upper-cased copies, which ToUpper produces using
                // the current culture.
                if (result.Substring(0, surroundByLength).ToUpper() == surroundBy.ToUpper())
                    result = result.Substring(surroundByLength);
                // The suffix is tested against the already shortened string. With "'", a lone "'"
                // becomes "" and is not cut again, while "''" becomes "'" and then "".
                srcLength = result.Length;
                if (srcLength >= surroundByLength)
                    if (result.Substring(srcLength - surroundByLength, surroundByLength).ToUpper() == surroundBy.ToUpper())
                        result = result.Substring(0, srcLength - surroundByLength);
            }
            else
            {
                if (result.Substring(0, surroundByLength) == surroundBy)
                    result = result.Substring(surroundByLength);
                srcLength = result.Length;
                if (srcLength >= surroundByLength)
                    if (result.Substring(srcLength - surroundByLength, surroundByLength) == surroundBy)
                        result = result.Substring(0, srcLength - surroundByLength);
            }

            return result;
        }


        public static int FindOutsideText(string r, string s, int startFrom = 0)
        {
            return FindOutsideText(r, s, startFrom, "\'");
        }

        public static int FindOutsideText(string findStr, string inStr, int startFrom, ref string lastError)
        {
            return FindOutsideText(findStr, inStr, startFrom, "\'", ref lastError);
        }

        /// <summary>
        /// _lastError starts as null and the scanner only writes a message into an empty string, so
        /// no message comes out of this overload.
        /// </summary>
        public static int FindOutsideText(string findStr, string inStr, int startFrom, string _delimiter)
        {
            string _lastError = null; // trick ...
            return FindOutsideText(findStr, inStr, startFrom, _delimiter, ref _lastError);
        }

        /// <summary>
        /// Scans inStr from startFrom and returns the first index of findStr that lies outside
        /// delimiter-quoted text, or -1. Each single character equal to _delimiter toggles the
        /// inside-text flag before the match test at that position, so searching for the delimiter
        /// itself finds a closing one: in "'a'" the quote at 0 opens text and the quote at 2 closes
        /// it and matches, giving 2.
        /// </summary>
        public static int FindOutsideText(string findStr, string inStr, int startFrom, string _delimiter, ref string lastError)
        {
            int result = -1;
            int pos = startFrom;
            bool CharUnderCtrl = false;
            int inStrLength = inStr.Length;
            int findStrLength = findStr.Length;
            while (pos + findStrLength <= inStrLength)
            {
                if (inStr.Substring(pos, 1) == _delimiter)
                    CharUnderCtrl = !CharUnderCtrl;
                // A match inside quotes is ignored: searching "'a+b'+c" for "+" skips the plus at
                // 2, which is inside text, and returns 5. A "{" or "}" directly preceded by a
                // backslash counts as escaped and is skipped.
                if ((!CharUnderCtrl) && (inStr.Substring(pos, findStr.Length) == findStr)) // znalazłem
                {
                    if ((findStr == "{") || (findStr == "}"))
                    {
                        if ((pos == 0) || (inStr.Substring(pos - 1, 1) != @"\"))
                        {
                            result = pos;
                            break;
                        }
                    }
                    else
                    {
                        result = pos;
                        break;
                    }
                }
                pos++;
            }
            // Reached only when no match broke the loop. The tail characters, too short to hold
            // findStr, are still scanned so that an unclosed delimiter is noticed. After a match,
            // the rest of inStr is not examined.
            if (pos + findStrLength > inStrLength)
            {
                while (pos < inStrLength)
                {
                    if (inStr.Substring(pos, 1) == _delimiter)
                        CharUnderCtrl = !CharUnderCtrl;
                    pos++;
                }
            }
            // The message is written only when lastError arrives as an empty string, so an earlier
            // message is kept and a null one stays null. For example, searching "'ab" for "x"
            // returns -1, and the open quote produces the message.
            if (CharUnderCtrl && (lastError == string.Empty))
            {
                lastError = string.Format(DynamicLanguageResources.Brakujacy_delimiter_tekstu, _delimiter);
            }

            return result;
        }

        public static int FindDynamicParameterEOV(string findIn, int startFrom)
        {
            string _lastError = null; //trick
            return FindDynamicParameterEOV(findIn, startFrom, ref _lastError);
        }

        /// <summary>
        /// Returns the index of the last character of a value that starts at startFrom. This is the
        /// position just before the nearest terminator found outside quoted text, or the last index
        /// of findIn when no terminator occurs. For "abc+1" from 0, the "+" at 3 gives 2. An empty
        /// findIn gives -1.
        /// </summary>
        public static int FindDynamicParameterEOV(string findIn, int startFrom, ref string lastError)
        {
            int result = findIn.Length-1;

            // sprawdzamy czy zawiera się w nim znak nie dozwolony...
            string[] endOfValue =
                new string[] {" ", ")", "{", "}", "+","-","*", "\\",
                                    "/", "^", "=", ",", ";", "|", "<",">", "\r", "\n"};
            foreach (string c in endOfValue)
            {
                // The same lastError is passed to every search, so the first message that gets set
                // is the one kept.
                int pos = FindOutsideText(c, findIn, startFrom, ref lastError);
                if ((pos >= 0) && ((pos - 1) < result))
                    result = pos - 1;
            }

            // When the chosen character is itself a space, operator, separator, "%" or closing
            // brace, the end steps back one more. This covers values that run to the end of the
            // string: "abc%" has no terminator, so the result starts at 3 and then becomes 2.
            if (result >= 0)
            {
                 string test = null;
                test = findIn.Substring(result, 1);
                switch (test)
                {
                    case " ":
                        result--;
                        break;
                    case "%":
                        result--;
                        break;
                    case "+":
                        result--;
                        break;
                    case "*":
                        result--;
                        break;
                    case ",":
                        result--;
                        break;
                    case "-":
                        result--;
                        break;
                    case "/":
                        result--;
                        break;
                    case ";":
                        result--;
                        break;
                    case "<":
                        result--;
                        break;
                    case ">":
                        result--;
                        break;
                    case @"\":
                        result--;
                        break;
                    case "^":
                        result--;
                        break;
                    case "|":
                        result--;
                        break;
                    case "}":
                        result--;
                        break;
                }

            }

            return result;
        }

        /// <summary>
        /// Konwersja napisu na datę..
        /// </summary>
        public static Nullable<DateTime> Str2Date(string val)
        {
            Nullable<DateTime> result;
            int Y, M, D;
            // A string that Str2YMD accepts can still hold an impossible month or day, such as
            // "2020-02-30". In that case the DateTime constructor throws
            // ArgumentOutOfRangeException instead of returning null.
            if (Str2YMD(val, out Y, out M, out D))
                result = new DateTime(Y, M, D);
            else
                result = null;

            return result;
        }

        /// <summary>
        /// Accepts "Y-M-D" in that order, or a five-character text without "-" that is read as a
        /// number and converted by ToDateTimeFromClarion. Anything else returns false with the
        /// 1899-12-30 defaults in the out values. Parts go through Convert.ToInt32, so a
        /// non-numeric part throws FormatException rather than returning false.
        /// </summary>
        public static bool Str2YMD(string val, out int Y, out int M, out int D)
        {
            bool result = false;
            Y = 1899;
            M = 12;
            D = 30;
            string[] date = val.Split('-');
            if (date.Length == 3)
            {
                Y = Convert.ToInt32(date[0]);
                M = Convert.ToInt32(date[1]);
                D = Convert.ToInt32(date[2]);
                result = true;
            }
            else if((date.Length == 1)&&(val.Length == 5))
            {
                DateTime aux = ToDateTimeFromClarion(Convert.ToInt32(val));
                Y = aux.Year;
                M = aux.Month;
                D = aux.Day;
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Konwersja napisu na czas.
        /// </summary>
        public static Nullable<DateTime> Str2Time(string val)
        {
            Nullable<DateTime> result;
            int H, m, s, ms;
            // A time given without a date is placed on 1899-12-30.
            if (Str2HMSmS(val,out H, out m, out s, out ms))
                result = new DateTime(1899,12,30,H, m, s, ms);
            else
                result = null;

            return result;
        }    
        
        /// <summary>
        /// Konwersja napisu na date z czasem..
        /// </summary>
        public static Nullable<DateTime> Str2DateTime(string val)
        {
            Nullable<DateTime> result;

            // One space-separated part is read as a date alone; two parts are a date and a time,
            // and both must parse. Any other count, such as the three parts a double space
            // produces, gives null. For example, "2020-01-02 10:20:30.5" yields 10:20:30.500 on
            // that day.
            string [] valuePair = Convert.ToString(val).Split(' ');

            int Y, M, D;
            if ((valuePair.Length == 1) && (Str2YMD(val, out Y, out M, out D)))
                result = new DateTime(Y, M, D);
            else if (valuePair.Length == 2)
            {
                int YD, MD, DD;
                bool datePartOk = Str2YMD(valuePair[0], out YD, out MD, out DD);
                int H, m, s, ms;
                bool timePartOk = Str2HMSmS(valuePair[1], out H, out m, out s, out ms);

                if (datePartOk && timePartOk)
                    result = new DateTime(YD, MD, DD, H, m, s, ms);
                else
                    result = null;
            }else
                result = null;

            return result;
        }


        /// <summary>
        /// Expects "H:M:S" or "H:M:S.f". The fraction is read as a decimal part of a second, so
        /// ".5" gives 500 ms; digits after the third are dropped.
        /// </summary>
        public static bool Str2HMSmS(string val, out int h, out int m, out int s, out int ms)
        {
            bool result = false;
            h = 0;
            m = 0;
            s = 0;
            ms = 0;


            string[] time = val.Split(':');
            // Anything other than exactly two colons returns false with every part zero, so
            // "10:20" is rejected.
            if (time.Length == 3)
            {
                h = Convert.ToInt32(time[0]);
                m = Convert.ToInt32(time[1]);
                string [] s2 = Convert.ToString(time[2]).Split('.');
                s = Convert.ToInt32(s2[0]);
                ms = 0;
                if (s2.Length == 2)
                {
                    // Padding and then truncating to three digits turns the fraction into
                    // milliseconds: "5" becomes "500" and "1234" becomes "123".
                    ms = Convert.ToInt32(s2[1].PadRight(3, '0').Substring(0, 3));
                }
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Str2YMD uses this for the five-character numeric form, and the conversion itself is done
        /// by DateHelpers.DateTimeExtensions.ToDateTime.
        /// </summary>
        public static DateTime ToDateTimeFromClarion(int value)
        {
            return DateHelpers.DateTimeExtensions.ToDateTime(value);
        }


    }
}
