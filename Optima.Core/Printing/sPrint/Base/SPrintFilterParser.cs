/*
 * Locates and rewrites the WHERE and ORDER BY parts of a SQL text by scanning it character by
 * character. Anything inside single or double quotes or parentheses is ignored, so subqueries and
 * string literals are not taken for clauses. GetFilter returns the top-level WHERE condition and
 * the range it occupies, and GetSortOrder returns the range from the top-level ORDER BY to the
 * end. SubstituteWhereClause and SubstituteOrderByClause splice new text into those ranges.
 * Indices are valid only for the exact string they were computed on, so after one substitution the
 * text must be scanned again before the next.
 */
using System;

namespace Optima.Printing.sPrint.Base;

internal static class SPrintFilterParser
{
    /// <summary>
    /// Podmienia fragment zapytania WHERE.
    /// </summary>
    /// <param name="sqlQuery">Zapytanie SQL</param>
    /// <param name="whereClause">Tekst warunku do podstawienia (razem ze słowem kluczowym WHERE)</param>
    /// <param name="whereStart">Wskazanie od którego znaku podstawić tekst</param>
    /// <param name="whereEnd">Wskazanie do którego znaku podstawić tekst</param>
    /// <returns>Nowe zapytanie SQL</returns>
    public static string SubstituteWhereClause(string sqlQuery, string whereClause, int whereStart, int whereEnd)
    {
        // When whereStart equals the length, GetFilter found neither a WHERE nor a following
        // clause, so the keyword and condition are appended; "SELECT a FROM t" (length 15) with
        // "(1=1)" becomes "SELECT a FROM t WHERE (1=1)".
        if (sqlQuery.Length == whereStart)
        {
            return sqlQuery + " WHERE " + whereClause;
        }

        // GetFilter gives equal indices when there is no WHERE but a GROUP BY, HAVING or ORDER BY
        // follows; the keyword is added and the split moves one past that index. "SELECT a FROM t
        // ORDER BY a" with 14 and 14 becomes "SELECT a FROM t WHERE (1=1)  ORDER BY a".
        if (whereStart == whereEnd)
        {
            // An empty clause stays empty, so no bare WHERE keyword is inserted.
            if (!string.IsNullOrEmpty(whereClause)) whereClause = "WHERE " + whereClause;
            whereStart++;
        }

        // With a WHERE present, whereStart is just after the keyword, so the keyword is kept and
        // only the condition is replaced; whereEnd is inclusive. For "SELECT a FROM t WHERE x=1
        // ORDER BY a" with 22 and 24, "x=1" is replaced and " ORDER BY a" is kept.
        string result = sqlQuery.Substring(0, whereStart) + " " + whereClause;
        // When whereEnd reaches the length, the condition ran to the end of the text and nothing
        // follows it.
        if (whereEnd < sqlQuery.Length)
        {
            result = result + " " + sqlQuery.Substring(whereEnd + 1);
        }

        return result;
    }

    /// <summary>
    /// Podmienia fragment zapytania ORDER BY.
    /// </summary>
    /// <param name="sqlQuery">Zapytanie SQL</param>
    /// <param name="sortClause">Tekst klauzuli do podstawienia (bez słów kluczowych ORDER BY)</param>
    /// <param name="sortStart">Wskazanie od którego znaku podstawić tekst (łącznie ze spacjami)</param>
    /// <param name="sortEnd">Wskazanie do którego znaku podstawić tekst (łącznie ze spacjami)</param>
    /// <returns>Nowe zapytanie SQL</returns>
    public static string SubstituteOrderByClause(string sqlQuery, string sortClause, int sortStart, int sortEnd)
    {
        // A sort text that begins with JOIN after trimming is inserted as given, and any other
        // text gets ORDER BY put in front.
        string processedClause = sortClause.Trim().StartsWith("JOIN", StringComparison.OrdinalIgnoreCase) ? sortClause : "ORDER BY " + sortClause;

        // GetSortOrder reports a start equal to the length when there is no top-level ORDER BY, so
        // the clause is appended after a space.
        if (sqlQuery.Length == sortStart)
        {
            return sqlQuery + " " + processedClause;
        }

        // Everything from sortStart on is replaced, because GetSortOrder reports the length as the
        // end and the whole old tail is dropped. "SELECT a FROM t ORDER BY a" with start 16 and "b
        // DESC" gives "SELECT a FROM t ORDER BY b DESC".
        string result = sqlQuery.Substring(0, sortStart) + processedClause;
        if (sortEnd < sqlQuery.Length)
        {
            result = result + sqlQuery.Substring(sortEnd + 1);
        }

        return result;
    }

    /// <summary>
    /// Finds the first "ORDER BY" outside quotes and parentheses, ignoring case, and returns the
    /// text from it to the end, with start at the O and end at the length. Null or empty text gives
    /// 0 and 0, and no match gives the length for both with an empty string. In "SELECT * FROM
    /// (SELECT x FROM t ORDER BY x) q ORDER BY y" the inner match sits at depth 1, so "ORDER BY y"
    /// is returned.
    /// </summary>
    public static string GetSortOrder(string sql, out int start, out int end)
    {
        start = end = -1;

        if (string.IsNullOrEmpty(sql))
        {
            start = end = 0;
            return string.Empty;
        }

        // This is the length of "ORDER BY"; the loop stops at the last index where the whole
        // keyword still fits.
        const int minLength = 8;
        bool inQuoteA = false;
        bool inQuoteB = false;
        int bracket = 0;

        for (var i = 0; i <= sql.Length - minLength; i++)
        {
            char ch = sql[i];

            switch (ch)
            {
                // A quote of one kind toggles its flag only outside a literal of the other kind,
                // so an apostrophe inside "..." or a double quote inside '...' does not end the
                // literal.
                case '"' when !inQuoteA:
                    inQuoteB = !inQuoteB;
                    continue;
                case '\'' when !inQuoteB:
                    inQuoteA = !inQuoteA;
                    continue;
                default:
                    if (inQuoteA || inQuoteB) continue;
                    switch (ch)
                    {
                        // Depth is counted only outside literals, and any keyword seen while it is
                        // non-zero belongs to a subquery or a function call.
                        case '(':
                            bracket++;
                            continue;
                        case ')':
                            bracket--;
                            continue;
                    }

                    if ((bracket != 0) || string.Compare(sql, i, "ORDER BY", 0, minLength, StringComparison.OrdinalIgnoreCase) !=
                        0)
                    {
                        continue;
                    }

                    // The keyword must stand alone: it is preceded by the start, whitespace or a
                    // closing parenthesis, as in "(...)ORDER BY", and followed by the end or
                    // whitespace, so "XORDER BY" or "ORDER BYX" are rejected.
                    var precededByWs = (i == 0) || IsWhitespaceOrSpecial(sql[i - 1]);
                    var followedByWs = (i + minLength >= sql.Length) || IsWhitespace(sql[i + minLength]);

                    if (precededByWs && followedByWs)
                    {
                        start = i;
                        end = sql.Length;
                        return sql.Substring(start, end - start);
                    }
                    continue;
            }
        }

        // With no top-level ORDER BY, both indices sit at the length, which
        // SubstituteOrderByClause treats as an append.
        end = sql.Length;
        start = end;
        return string.Empty;
    }

    private static bool IsWhitespaceOrSpecial(char c)
    {
        return c == ' ' || c == '\r' || c == '\n' || c == ')' || c == '\t';
    }

    private static bool IsWhitespace(char c)
    {
        return c == ' ' || c == '\r' || c == '\n' || c == '\t';
    }

    /// <summary>
    /// Returns the top-level WHERE condition without its keyword. whereOd0 marks the separator
    /// before WHERE and whereOd the position just after the keyword. whereDo marks where the
    /// condition ends: the character before the first top-level GROUP BY, HAVING or ORDER BY the
    /// scan meets, or the length. With no WHERE the result is empty and all three point at the
    /// insertion place. A null sqlQuery throws on the Length read.
    /// </summary>
    public static string GetFilter(string sqlQuery, out int whereOd0, out int whereOd, out int whereDo) // Whole where clause "WHERE ...", index of << WHERE >> from definition
    {
        var isWhere = false;
        var orderByFound = false;
        whereOd0 = -1;
        whereOd = -1;
        whereDo = -1;
        var sqlQueryLength = sqlQuery.Length;
        var i = -1;

        var isQuoted = false;
        var isDoubleQuoted = false;
        var nawias = 0;

        while (++i < sqlQueryLength)
        {
            string ch = sqlQuery.Substring(i, 1);

            switch (ch)
            {
                // Unlike GetSortOrder, an apostrophe toggles the single-quote flag even inside a
                // double-quoted name, while a double quote counts only outside single quotes.
                case "'":
                    isQuoted = !isQuoted;
                    break;
                case "\"" when !isQuoted:
                    isDoubleQuoted = !isDoubleQuoted;
                    break;
                case "(" when !isQuoted && !isDoubleQuoted:
                    nawias++;
                    break;
                case ")" when !isQuoted && !isDoubleQuoted:
                    nawias--;
                    break;
            }

            // Keywords are matched only at depth zero outside literals, so a WHERE inside "(SELECT
            // ... WHERE ...)" is ignored.
            if (isQuoted || isDoubleQuoted || nawias != 0)
            {
                continue;
            }

            // Each pattern begins with the separator before the keyword, so i is the position of
            // that space or line break; each test also needs at least one character after the
            // pattern, so a keyword at the very end is not matched.
            string sqlQueryUpperCase = sqlQuery.ToUpper();
            int length = sqlQueryUpperCase.Length;

            // Filter row separator for searching << WHERE >> and index

            #region " WHERE "

            if (i + " WHERE ".Length < length && sqlQueryUpperCase.Substring(i, " WHERE ".Length) == " WHERE ")
            {
                // For "SELECT a FROM t WHERE x=1" the match is at i = 15, which gives whereOd0 15
                // and whereOd 22, the first character of "x=1"; the scan goes on to find where the
                // condition ends.
                isWhere = true;
                whereOd0 = i;
                whereOd = i + " WHERE ".Length;
            }
            else

                #endregion

                #region "\r\nWHERE "
                // const string row separator - CRLF
                if (i + "\r\nWHERE ".Length < length && sqlQueryUpperCase.Substring(i, "\r\nWHERE ".Length) == "\r\nWHERE " ||
                    i + "  WHERE\r\n".Length < length && sqlQueryUpperCase.Substring(i, " WHERE\r\n".Length) == " WHERE\r\n")
                {
                    // Line-break variants record the same kind of positions, with whereOd after
                    // the keyword and its separator.
                    isWhere = true;
                    whereOd0 = i;
                    whereOd = i + "\r\nWHERE ".Length;
                }
                else

                    #endregion

                    #region "\nWHERE "

                    // const row separator - LF
                    if (i + "\nWHERE ".Length < length && sqlQueryUpperCase.Substring(i, "\nWHERE ".Length) == "\nWHERE " ||
                        i + "  WHERE\n".Length < length && sqlQueryUpperCase.Substring(i, " WHERE\n".Length) == " WHERE\n")
                    {
                        isWhere = true;
                        whereOd0 = i;
                        whereOd = i + "\nWHERE ".Length;
                    }
                    else


                        #endregion

                        #region "\r\nWHERE\r\n"
                        // const row separator - CRLF
                        if (i + "\r\nWHERE\r\n".Length < length && sqlQueryUpperCase.Substring(i, "\r\nWHERE\r\n".Length) == "\r\nWHERE\r\n")
                        {
                            isWhere = true;
                            whereOd0 = i;
                            whereOd = i + "\r\nWHERE\r\n".Length;
                        }
                        else

                            #endregion

                            #region "\nWHERE\n"
                            // const row separator - LF
                            if (i + "\nWHERE\n".Length < length && sqlQueryUpperCase.Substring(i, "\nWHERE\n".Length) == "\nWHERE\n")
                            {
                                isWhere = true;
                                whereOd0 = i;
                                whereOd = i + "\nWHERE\n".Length;
                            }
                            else



                                #endregion

                                #region " GROUP BY "

                                if (i + " GROUP BY ".Length < length && sqlQueryUpperCase.Substring(i, " GROUP BY ".Length) == " GROUP BY " ||
                                    i + " GROUP BY\r\n".Length < length && sqlQueryUpperCase.Substring(i, " GROUP BY\r\n".Length) == " GROUP BY\r\n" ||
                                    i + "\r\nGROUP BY ".Length < length && sqlQueryUpperCase.Substring(i, "\r\nGROUP BY ".Length) == "\r\nGROUP BY " ||
                                    i + "\r\nGROUP BY\r\n".Length < length && sqlQueryUpperCase.Substring(i, "\r\nGROUP BY\r\n".Length) == "\r\nGROUP BY\r\n")
                                {
                                    // Once a WHERE has been seen, the condition closes here.
                                    // Otherwise both start indices collapse onto whereDo, the
                                    // point where a new WHERE would go. In either case the loop
                                    // stops at the first such clause.
                                    whereDo = i - 1; // index for coding where clause finish <= index of any char before group by
                                    if (whereOd != -1)
                                    {
                                        break;
                                    }

                                    whereOd = whereDo; // index for coding where clause start (when where clause undefined)
                                    whereOd0 = whereOd;
                                    break;
                                }
                                else

                                    #endregion

                                    #region " GROUP BY "

                                    if (i + " GROUP BY ".Length < length && sqlQueryUpperCase.Substring(i, " GROUP BY ".Length) == " GROUP BY " ||
                                        i + " GROUP BY\n".Length < length && sqlQueryUpperCase.Substring(i, " GROUP BY\n".Length) == " GROUP BY\n" ||
                                        i + "\nGROUP BY ".Length < length && sqlQueryUpperCase.Substring(i, "\nGROUP BY ".Length) == "\nGROUP BY " ||
                                        i + "\nGROUP BY\n".Length < length && sqlQueryUpperCase.Substring(i, "\nGROUP BY\n".Length) == "\nGROUP BY\n")
                                    {
                                        whereDo = i - 1; // index for coding where clause finish <= index of any char before group by
                                        if (whereOd != -1)
                                        {
                                            break;
                                        }

                                        whereOd = whereDo; // index for coding where clause start (when where clause undefined)
                                        whereOd0 = whereOd;
                                        break;
                                    }
                                    else

                                        #endregion

                                        #region " HAVING "

                                        if (i + " HAVING ".Length < length && sqlQueryUpperCase.Substring(i, " HAVING ".Length) == " HAVING " ||
                                            i + " HAVING\r\n".Length < length && sqlQueryUpperCase.Substring(i, " HAVING\r\n".Length) == " HAVING\r\n" ||
                                            i + "\r\nHAVING ".Length < length && sqlQueryUpperCase.Substring(i, "\r\nHAVING ".Length) == "\r\nHAVING " ||
                                            i + "\r\nHAVING\r\n".Length < length && sqlQueryUpperCase.Substring(i, "\r\nHAVING\r\n".Length) == "\r\nHAVING\r\n")
                                        {
                                            whereDo = i - 1; // index for coding where clause finish <= index of any char before group by
                                            if (whereOd != -1)
                                            {
                                                break;
                                            }

                                            whereOd = whereDo; // index for coding where clause start (when where clause undefined)
                                            whereOd0 = whereOd;
                                            break;
                                        }
                                        else

                                            #endregion

                                            #region " HAVING "

                                            if (i + " HAVING ".Length < length && sqlQueryUpperCase.Substring(i, " HAVING ".Length) == " HAVING " ||
                                                i + " HAVING\n".Length < length && sqlQueryUpperCase.Substring(i, " HAVING\n".Length) == " HAVING\n" ||
                                                i + "\nHAVING ".Length < length && sqlQueryUpperCase.Substring(i, "\nHAVING ".Length) == "\nHAVING " ||
                                                i + "\nHAVING\n".Length < length && sqlQueryUpperCase.Substring(i, "\nHAVING\n".Length) == "\nHAVING\n")
                                            {
                                                whereDo = i - 1; // index for coding where clause finish <= index of any char before group by
                                                if (whereOd != -1)
                                                {
                                                    break;
                                                }

                                                whereOd = whereDo; // index for coding where clause start (when where clause undefined)
                                                whereOd0 = whereOd;
                                                break;
                                            }
                                            else

                                                #endregion

                                                #region " ORDER BY "

                                                if (i + " ORDER BY ".Length < length && sqlQueryUpperCase.Substring(i, " ORDER BY ".Length) == " ORDER BY " ||
                                                    i + " ORDER BY\r\n".Length < length && sqlQueryUpperCase.Substring(i, " ORDER BY\r\n".Length) == " ORDER BY\r\n" ||
                                                    i + "\r\nORDER BY ".Length < length && sqlQueryUpperCase.Substring(i, "\r\nORDER BY ".Length) == "\r\nORDER BY " ||
                                                    i + "\r\nORDER BY\r\n".Length < length && sqlQueryUpperCase.Substring(i, "\r\nORDER BY\r\n".Length) == "\r\nORDER BY\r\n")
                                                {
                                                    whereDo = i - 1; // index for coding where clause finish <= index of any char before group by
                                                    if (whereOd != -1)
                                                    {
                                                        break;
                                                    }

                                                    whereOd = whereDo; // index for coding where clause start (when where clause undefined)
                                                    whereOd0 = whereOd;
                                                    break;
                                                }
                                                else

                                                    #endregion

                                                    #region " ORDER BY "

                                                    if (i + " ORDER BY ".Length < length && sqlQueryUpperCase.Substring(i, " ORDER BY ".Length) == " ORDER BY " ||
                                                        i + " ORDER BY\n".Length < length && sqlQueryUpperCase.Substring(i, " ORDER BY\n".Length) == " ORDER BY\n" ||
                                                        i + "\nORDER BY ".Length < length && sqlQueryUpperCase.Substring(i, "\nORDER BY ".Length) == "\nORDER BY " ||
                                                        i + "\nORDER BY\n".Length < length && sqlQueryUpperCase.Substring(i, "\nORDER BY\n".Length) == "\nORDER BY\n")
                                                    {
                                                        // This match only flags the stop; whereDo is set
                                                        // after the loop from i, the separator's own
                                                        // position, rather than from i - 1.
                                                        orderByFound = true;
                                                        break;
                                                    }

            #endregion
        }

        // whereDo is taken from the index where the scan stopped, and without a WHERE the
        // insertion point collapses onto it as in the other clause branches.
        if (orderByFound)
        {
            whereDo = i;

            if (whereOd == -1)
            {
                whereOd = whereDo;
                whereOd0 = whereOd;
            }
        }

        // When no clause follows, the condition runs to the end and whereDo becomes the length;
        // without a WHERE all three indices point there, which SubstituteWhereClause treats as an
        // append.
        if (whereDo == -1)
        {
            whereDo = sqlQueryLength;
            if (!isWhere)
            {
                whereOd = whereDo;
                whereOd0 = whereOd;
            }
        }

        if (!isWhere)
        {
            return string.Empty;
        }

        // The left side equals whereDo + 1. When whereDo indexes a real last character the range
        // is inclusive, so "x=1" spans 22 to 24. When whereDo is the length, the count drops by
        // one so Substring stays inside the text.
        if (whereOd + whereDo - whereOd + 1 <= sqlQueryLength)
        {
            return sqlQuery.Substring(whereOd, whereDo - whereOd + 1);
        }

        return sqlQuery.Substring(whereOd, whereDo - whereOd);
    }
}
