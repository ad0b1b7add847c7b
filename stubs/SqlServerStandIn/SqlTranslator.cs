// SQL Server stand-in (not SQL Server): rewrites the T-SQL that the library and Entity Framework
// send into SQLite statements. Only the forms they use are handled; string literals and bracketed
// names are never changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public static class SqlTranslator
    {
        /// <summary>Splits a T-SQL batch into SQLite statements.</summary>
        public static List<string> Translate(string sql)
        {
            List<string> tokens = Rewrite(Tokenize(sql));
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            string first = null;
            bool afterValues = false;
            int depth = 0;
            string previous = null;
            foreach (string token in tokens)
            {
                string word = token.ToUpperInvariant();
                if (token == "(") depth++;
                if (token == ")") depth--;
                // Statements are split at keywords at parenthesis depth 0, not by a T-SQL grammar
                // as in SQL Server. In INSERT INTO t VALUES (1) SELECT 2 the SELECT starts a new
                // statement; in INSERT INTO t SELECT 2 it does not.
                bool starts = depth == 0 && first != null && (word == "INSERT" || word == "UPDATE" || word == "DELETE"
                    || word == "CREATE" || word == "DROP" || word == "DECLARE" || word == "SET" && first != "UPDATE"
                    || word == "SELECT" && (first != "SELECT" && first != "INSERT" || first == "INSERT" && afterValues
                        || first == "SELECT" && previous != "UNION" && previous != "ALL" && previous != "EXCEPT" && previous != "INTERSECT"));
                if (token == ";" || starts)
                {
                    Add(statements, current);
                    first = null;
                    afterValues = false;
                    if (token == ";") continue;
                }
                if (first == null && !IsSpace(token))
                {
                    first = word;
                }
                if (word == "VALUES" && depth == 0) afterValues = true;
                if (!IsSpace(token)) previous = word;
                current.Append(token);
            }
            Add(statements, current);
            return statements;
        }

        private static void Add(List<string> statements, StringBuilder current)
        {
            string text = current.ToString().Trim();
            if (text.Length > 0) statements.Add(text);
            current.Length = 0;
        }

        private static bool IsSpace(string token)
        {
            return token.Length == 0 || char.IsWhiteSpace(token[0]) || token.StartsWith("--") || token.StartsWith("/*");
        }

        private static List<string> Tokenize(string sql)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                }
                else if (c == '\'' || (c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\'')
                {
                    // N'...' becomes '...'
                    if (c != '\'') { i++; start = i; }
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'') i += 2;
                        else if (sql[i] == '\'') { i++; break; }
                        else i++;
                    }
                }
                else if (c == '[' || c == '"')
                {
                    // A name ends at the first closing character, so SQL Server's doubled ]]
                    // escape inside brackets is not read.
                    char close = c == '[' ? ']' : '"';
                    i++;
                    while (i < sql.Length && sql[i] != close) i++;
                    i++;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                }
                else
                {
                    i++;
                }
                tokens.Add(sql.Substring(start, Math.Min(i, sql.Length) - start));
            }
            return tokens;
        }

        private static bool Is(List<string> tokens, int index, string word)
        {
            return index >= 0 && index < tokens.Count && string.Equals(tokens[index], word, StringComparison.OrdinalIgnoreCase);
        }

        private static int NextWord(List<string> tokens, int index)
        {
            index++;
            while (index < tokens.Count && IsSpace(tokens[index])) index++;
            return index;
        }

        private static List<string> Rewrite(List<string> tokens)
        {
            List<string> result = new List<string>();
            bool ddl = false;
            for (int i = 0; i < tokens.Count; i++)
            {
                string token = tokens[i];
                string word = token.ToUpperInvariant();
                int next = NextWord(tokens, i);
                if (word == "CREATE") ddl = true;
                if ((word == "DBO" || word == "[DBO]") && Is(tokens, i + 1, "."))
                {
                    i++;
                    continue;
                }
                if (word == "SCOPE_IDENTITY")
                {
                    // last_insert_rowid covers any table and scope on the connection, and gives 0
                    // rather than NULL (as SCOPE_IDENTITY does) when nothing was inserted.
                    token = "last_insert_rowid";
                }
                else if (word == "@@ROWCOUNT")
                {
                    // changes() counts only rows written by INSERT, UPDATE or DELETE, so after a
                    // SELECT it differs from SQL Server's @@ROWCOUNT.
                    token = "changes()";
                }
                else if (word == "CAST" && Is(tokens, next, "(") && NextWord(tokens, next) < tokens.Count
                    && tokens[NextWord(tokens, next)].StartsWith("'") && Is(tokens, NextWord(tokens, NextWord(tokens, next)), "AS")
                    && Is(tokens, NextWord(tokens, NextWord(tokens, NextWord(tokens, next))), "uniqueidentifier"))
                {
                    int literal = NextWord(tokens, next);
                    // The GUID text is lowercased but not checked, where SQL Server rejects a
                    // malformed one.
                    result.Add(tokens[literal].ToLowerInvariant());
                    i = NextWord(tokens, NextWord(tokens, NextWord(tokens, literal)));
                    continue;
                }
                else if ((word == "INSERT" && !Is(tokens, next, "INTO")) || (word == "DELETE" && !Is(tokens, next, "FROM")))
                {
                    result.Add(token);
                    result.Add(word == "INSERT" ? " INTO" : " FROM");
                    continue;
                }
                else if (word == "TOP")
                {
                    i = MoveTop(tokens, i, result);
                    continue;
                }
                else if (ddl && word == "IDENTITY" && Is(tokens, next, "("))
                {
                    // int IDENTITY(1,1) NOT NULL PRIMARY KEY becomes INTEGER PRIMARY KEY, the rowid
                    int typeIndex = result.FindLastIndex(t => !IsSpace(t));
                    // The IDENTITY seed and increment are ignored. As a rowid, a deleted highest
                    // id can be handed out again, which a SQL Server identity does not do unless
                    // reseeded.
                    result[typeIndex] = "INTEGER";
                    i = tokens.IndexOf(")", next);
                    int after = NextWord(tokens, i);
                    if (Is(tokens, after, "NOT") && Is(tokens, NextWord(tokens, after), "NULL")) i = NextWord(tokens, after);
                    continue;
                }
                else if (ddl && word == "(" && Is(tokens, next, "max") && Is(tokens, NextWord(tokens, next), ")"))
                {
                    i = NextWord(tokens, next);
                    continue;
                }
                else if (ddl && word == "UNIQUEIDENTIFIER")
                {
                    token += " COLLATE NOCASE";
                }
                result.Add(token);
            }
            return result;
        }

        /// <summary>TOP (n) or TOP n is dropped and LIMIT n goes to the end of the same SELECT.</summary>
        private static int MoveTop(List<string> tokens, int i, List<string> result)
        {
            int next = NextWord(tokens, i);
            List<string> limit = new List<string>();
            int end;
            if (Is(tokens, next, "("))
            {
                end = next;
                int depth = 0;
                do
                {
                    if (tokens[end] == "(") depth++;
                    if (tokens[end] == ")") depth--;
                    limit.Add(tokens[end]);
                    end++;
                } while (depth > 0 && end < tokens.Count);
                end--;
            }
            else
            {
                end = next;
                limit.Add(tokens[next]);
            }
            // find where this SELECT ends: a closing parenthesis at its own level, or the end
            int level = 0, close = end + 1;
            for (; close < tokens.Count; close++)
            {
                if (tokens[close] == "(") level++;
                if (tokens[close] == ")" && level-- == 0) break;
            }
            tokens.Insert(close, " LIMIT " + string.Concat(limit.ToArray()) + " ");
            return end;
        }
    }
}
