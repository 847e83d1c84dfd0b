// Stand-in part (SQL Server over PostgreSQL): rewrites the T-SQL forms that this project's own SQL
// uses into PostgreSQL. A plain token-based translator, not a T-SQL compiler: what it does not know
// is passed on unchanged and PostgreSQL reports it.
//
// Names: SQL Server compares names without case, so every [bracketed] or "quoted" name is folded to
// lower case, like the unquoted ones that PostgreSQL folds itself (database names keep their case).
// The T-SQL functions, operators and catalog views that have no PostgreSQL form of their own
// (dateadd, datediff, datepart, isnull-free ones, sp_rename, sys.tables, 'a' + 'b', bit = 1, ...)
// are installed in each database by PostgreSqlCompat, in the schema "sys" on the search path.
using System.Text;
using System.Collections.Concurrent;

namespace Microsoft.Data.SqlClient
{
    internal enum TokKind { Space, Comment, Word, QuotedId, String, Number, Param, Symbol }

    internal sealed class Tok
    {
        public readonly TokKind Kind;
        public readonly string Text;

        public Tok(TokKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public bool Is(string word) => Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsSym(string sym) => Kind == TokKind.Symbol && Text == sym;
        public bool Significant => Kind != TokKind.Space && Kind != TokKind.Comment;
        public override string ToString() => Text;
    }

    /// <summary>One PostgreSQL statement: its text, with $1.. for the named parameters listed.</summary>
    internal sealed class PgStatement
    {
        public string Sql;
        public List<string> ParameterNames = new List<string>();
        /// <summary>create/drop database and the like, which PostgreSQL runs only outside a batch.</summary>
        public bool RunAlone;
        /// <summary>T-SQL variables (DECLARE / SET / SELECT @v = ...) set from the first row.</summary>
        public List<string> AssignTo;
        /// <summary>The temporary table that stands for a table variable (DECLARE @t TABLE).</summary>
        public string TempTable;
        /// <summary>The result's column names as the select list writes them, by PostgreSQL's lower-case names.</summary>
        public Dictionary<string, string> ColumnNames;
        /// <summary>Every name the text writes, for the columns of a "*" after the names its tables declare.</summary>
        public Dictionary<string, string> TextNames;
        /// <summary>For a "*": the text's names, among which its tables.</summary>
        public string[] StarTables;

        /// <summary>
        /// BACKUP / RESTORE DATABASE and RESTORE FILELISTONLY: done by PostgreSQL's own programs
        /// (pg_dump, pg_restore) on the backup file; Sql, when set, runs after.
        /// </summary>
        public string External;
        public string DroppedDatabase;
        public string ExternalDatabase;
        public string ExternalPath;

        public bool RunsInSequence => RunAlone || AssignTo != null || TempTable != null || External != null;
    }

    internal abstract class BatchNode { }

    internal sealed class StatementNode : BatchNode
    {
        public PgStatement Statement;
    }

    /// <summary>T-SQL IF: its condition is asked of the server as "select case when ... end".</summary>
    internal sealed class IfNode : BatchNode
    {
        public PgStatement Condition;
        public List<BatchNode> Then = new List<BatchNode>();
        public List<BatchNode> Else = new List<BatchNode>();
    }

    internal static class TSqlTranslator
    {
        private static readonly ConcurrentDictionary<string, List<BatchNode>> cache = new ConcurrentDictionary<string, List<BatchNode>>();

        /// <summary>The table variables declared so far in the batch being translated.</summary>
        [ThreadStatic]
        private static HashSet<string> tableVariables;

        /// <summary>Translates a T-SQL batch into the statements (and IFs) to run on PostgreSQL.</summary>
        public static List<BatchNode> Translate(string tsql)
        {
            return cache.GetOrAdd(tsql ?? string.Empty, text =>
            {
                var tokens = Tokenize(text);
                var pos = 0;
                tableVariables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                return ParseBlock(tokens, ref pos, false);
            });
        }

        #region tokenizer

        internal static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            var i = 0;
            while (i < s.Length)
            {
                var c = s[i];
                var start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Tok(TokKind.Space, s.Substring(start, i - start)));
                }
                else if (c == '-' && At(s, i + 1) == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    list.Add(new Tok(TokKind.Comment, s.Substring(start, i - start)));
                }
                else if (c == '/' && At(s, i + 1) == '*')
                {
                    var end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 2;
                    list.Add(new Tok(TokKind.Comment, s.Substring(start, i - start)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && At(s, i + 1) == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder("'");
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '\'' && At(s, i + 1) == '\'') { sb.Append("''"); i += 2; continue; }
                        if (s[i] == '\'') { i++; break; }
                        sb.Append(s[i++]);
                    }
                    list.Add(new Tok(TokKind.String, sb.Append('\'').ToString()));
                }
                else if (c == '[' || c == '"')
                {
                    var close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == close && At(s, i + 1) == close) { sb.Append(close); i += 2; continue; }
                        if (s[i] == close) { i++; break; }
                        sb.Append(s[i++]);
                    }
                    list.Add(new Tok(TokKind.QuotedId, sb.ToString()));
                }
                else if (c == '@' && At(s, i + 1) == '@')
                {
                    i += 2;
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    list.Add(new Tok(TokKind.Word, s.Substring(start, i - start)));
                }
                else if (c == '@' && i + 1 < s.Length && IsWordChar(s[i + 1]))
                {
                    i++;
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    list.Add(new Tok(TokKind.Param, s.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(At(s, i + 1)) || ((At(s, i + 1) == '-' || At(s, i + 1) == '+') && char.IsDigit(At(s, i + 2)))))
                    {
                        i += 2;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                    }
                    list.Add(new Tok(TokKind.Number, s.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < s.Length && (IsWordChar(s[i]) || s[i] == '#')) i++;
                    list.Add(new Tok(TokKind.Word, s.Substring(start, i - start)));
                }
                else
                {
                    var two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "::" || two == "||")
                        i += 2;
                    else
                        i++;
                    list.Add(new Tok(TokKind.Symbol, s.Substring(start, i - start)));
                }
            }
            return list;
        }

        private static char At(string s, int i) => i < s.Length ? s[i] : '\0';

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';

        #endregion

        #region batch structure: statements, IF / ELSE, BEGIN / END, GO

        private static readonly HashSet<string> statementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "insert", "update", "delete", "create", "alter", "drop", "exec", "execute", "dbcc", "set",
            "declare", "print", "return", "if", "begin", "truncate", "merge", "with", "use", "backup", "restore",
            "raiserror", "grant", "revoke",
        };

        /// <summary>Words that start a new statement wherever they stand at the outer level.</summary>
        private static readonly HashSet<string> alwaysNewStatement = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "if", "else", "end", "declare", "exec", "execute", "dbcc", "print", "go", "begin",
        };

        private static List<BatchNode> ParseBlock(List<Tok> t, ref int pos, bool untilEnd)
        {
            var nodes = new List<BatchNode>();
            while (true)
            {
                SkipNoise(t, ref pos);
                if (pos >= t.Count)
                    break;
                if (untilEnd && t[pos].Is("end"))
                {
                    pos++;
                    break;
                }
                var node = ParseOne(t, ref pos);
                if (node != null)
                    nodes.AddRange(node);
            }
            return nodes;
        }

        private static void SkipNoise(List<Tok> t, ref int pos)
        {
            while (pos < t.Count && (!t[pos].Significant || t[pos].IsSym(";") || IsGo(t, pos)))
                pos++;
        }

        /// <summary>GO alone on its line separates batches.</summary>
        private static bool IsGo(List<Tok> t, int pos)
        {
            if (!t[pos].Is("go"))
                return false;
            // SqlCommand in SqlClient sends GO to SQL Server, which rejects it as a syntax error.
            // Here a GO that stands alone on its line is skipped as a separator, so one command
            // can carry what would be several batches.
            var before = pos == 0 || (t[pos - 1].Kind == TokKind.Space && t[pos - 1].Text.Contains("\n"));
            var after = pos == t.Count - 1 || (t[pos + 1].Kind == TokKind.Space && t[pos + 1].Text.Contains("\n"));
            return before && after;
        }

        private static List<BatchNode> ParseOne(List<Tok> t, ref int pos)
        {
            SkipNoise(t, ref pos);
            if (pos >= t.Count)
                return null;

            if (t[pos].Is("begin") && !NextWordIs(t, pos, "tran", "transaction"))
            {
                pos++;
                return ParseBlock(t, ref pos, true);
            }

            if (t[pos].Is("if"))
            {
                pos++;
                var cond = new List<Tok>();
                var depth = 0;
                while (pos < t.Count)
                {
                    var tok = t[pos];
                    if (tok.IsSym("(")) depth++;
                    if (tok.IsSym(")")) depth--;
                    if (depth == 0 && tok.Kind == TokKind.Word && statementStarts.Contains(tok.Text) && cond.Any(x => x.Significant))
                        break;
                    cond.Add(tok);
                    pos++;
                }
                var node = new IfNode { Condition = TranslateCondition(cond) };
                node.Then = ParseOne(t, ref pos) ?? new List<BatchNode>();
                var save = pos;
                SkipNoise(t, ref save);
                if (save < t.Count && t[save].Is("else"))
                {
                    pos = save + 1;
                    node.Else = ParseOne(t, ref pos) ?? new List<BatchNode>();
                }
                return new List<BatchNode> { node };
            }

            var stmt = new List<Tok>();
            var parens = 0;
            var cases = 0;
            while (pos < t.Count)
            {
                var tok = t[pos];
                if (parens == 0 && (tok.IsSym(";") || IsGo(t, pos)))
                    break;
                if (tok.IsSym("(")) parens++;
                if (tok.IsSym(")")) parens--;
                if (tok.Is("case")) cases++;
                if (parens == 0 && stmt.Count > 0 && tok.Kind == TokKind.Word)
                {
                    if (tok.Is("end") && cases > 0)
                        cases--;
                    else if (tok.Is("else") && cases > 0) { }
                    else if (StartsNewStatement(stmt, t, pos))
                        break;
                }
                stmt.Add(tok);
                pos++;
            }
            var translated = TranslateStatement(stmt);
            return translated == null ? new List<BatchNode>() : new[] { translated }.Concat(DeclaredNames(stmt)).Select(x => new StatementNode { Statement = x }).ToList<BatchNode>();
        }

        private static readonly HashSet<string> notColumnDefinitions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "constraint", "primary", "foreign", "unique", "check", "index",
        };

        /// <summary>
        /// CREATE TABLE and ALTER TABLE ... ADD: SQL Server names the columns of a "*" as the table
        /// declares them, which PostgreSQL folds to lower case; each declared name is kept as its
        /// column's comment, in the database, for SqlCommand to read back.
        /// </summary>
        private static IEnumerable<PgStatement> DeclaredNames(List<Tok> t)
        {
            var w = t.Where(x => x.Significant).ToList();
            var open = w.FindIndex(x => x.IsSym("(") || x.Is("add"));
            if (open < 3 || !w[1].Is("table") || !(w[open - 2].Is("table") || w[open - 2].IsSym(".")) || w[open - 1].Text.StartsWith("#") ||
                !(w[0].Is("create") ? w[open].IsSym("(") : w[0].Is("alter") && w[open].Is("add")))
                yield break;
            var definitions = SplitArgs(w[open].Is("add") ? t.Skip(t.IndexOf(w[open]) + 1).ToList() : InsideParens(t, t.IndexOf(w[open])));
            foreach (var column in definitions.Select(x => x.FirstOrDefault(y => y.Significant)))
            {
                if (column != null && (column.Kind == TokKind.Word || column.Kind == TokKind.QuotedId) && !notColumnDefinitions.Contains(column.Text))
                    yield return new PgStatement { Sql = "comment on column " + Identifier(w[open - 1], false) + "." + Identifier(column, false) + " is " + NameLiteral(column, true) };
            }
        }

        private static bool NextWordIs(List<Tok> t, int pos, params string[] words)
        {
            for (var i = pos + 1; i < t.Count; i++)
            {
                if (!t[i].Significant) continue;
                return words.Any(w => t[i].Is(w));
            }
            return false;
        }

        /// <summary>Objects that CREATE, ALTER and DROP name; the first five hold statements of their own (a body).</summary>
        private static readonly string[] objectKinds =
        {
            "procedure", "proc", "function", "trigger", "view", "table", "index", "database", "sequence", "type", "schema", "statistics",
        };

        private static bool StartsNewStatement(List<Tok> stmt, List<Tok> t, int pos)
        {
            var tok = t[pos];
            var first = stmt.First(x => x.Significant);
            var previous = stmt.LastOrDefault(x => x.Significant);
            // the body of CREATE / ALTER PROCEDURE, FUNCTION, TRIGGER or VIEW holds statements of its own
            var body = (first.Is("create") || first.Is("alter")) && stmt.Where(x => x.Significant).Skip(1).Take(3).Any(x => objectKinds.Take(5).Any(x.Is));
            // DROP TABLE / VIEW IF EXISTS ..., ALTER TABLE t DROP COLUMN IF EXISTS ...: the IF is the statement's own
            if (tok.Is("if") && new[] { "table", "view", "index", "sequence", "column", "constraint" }.Any(previous.Is))
                return false;
            if (alwaysNewStatement.Contains(tok.Text))
                return true;
            if (previous != null && (previous.Is("on") || previous.Is("for") || previous.Is("then") || previous.Is("instead") || previous.Is("of") || previous.Is("not")))
                return false;
            if (tok.Is("insert") || tok.Is("update") || tok.Is("delete") || tok.Is("truncate") || tok.Is("merge"))
                return !(body || first.Is("grant") || first.Is("revoke"));
            if (tok.Is("create") || tok.Is("alter") || tok.Is("drop"))
            {
                if (body || !(first.Is("create") || first.Is("alter")))
                    return !body;
                // after CREATE / ALTER TABLE, INDEX, ...: a new statement, but for ALTER TABLE's own ALTER COLUMN and DROP [COLUMN | CONSTRAINT] x
                var next = NextSignificant(t, pos);
                return tok.Is("create") || next < 0 || (tok.Is("alter") ? !t[next].Is("column") : objectKinds.Any(t[next].Is));
            }
            if (tok.Is("select"))
            {
                // a second query at the outer level, unless joined by UNION / EXCEPT / INTERSECT or after AS (create view v as select ...)
                if (previous.Is("union") || previous.Is("all") || previous.Is("except") || previous.Is("intersect") || previous.IsSym("(") || previous.Is("as"))
                    return false;
                var depth = 0;
                var outerSelect = false;
                foreach (var x in stmt)
                {
                    if (x.IsSym("(")) depth++;
                    else if (x.IsSym(")")) depth--;
                    else if (depth == 0 && x.Is("select")) outerSelect = true;
                }
                if (outerSelect)
                    return true;
                if (first.Is("insert"))
                    return stmt.Any(x => x.Is("values"));
                return first.Is("update") || first.Is("delete") || first.Is("drop") || first.Is("create") || first.Is("alter") || first.Is("set") || first.Is("truncate") || first.Is("declare");
            }
            if (tok.Is("set"))
                return first.Is("declare") || first.Is("insert") || first.Is("delete") || first.Is("select") || first.Is("drop") || first.Is("create") || first.Is("truncate");
            return false;
        }

        #endregion

        #region statements

        private static PgStatement TranslateCondition(List<Tok> cond)
        {
            var stmt = new PgStatement();
            var body = Rewrite(Trim(cond), new Context(stmt, false, CatalogFolding(cond)));
            stmt.Sql = "select case when " + Join(body) + " then 1 else 0 end";
            return stmt;
        }

        /// <summary>Null: nothing to run on PostgreSQL (SET NOCOUNT ON, DBCC SHRINKFILE, ...).</summary>
        internal static PgStatement TranslateStatement(List<Tok> tokens)
        {
            var t = Trim(tokens);
            if (t.Count == 0)
                return null;
            var w = t.Where(x => x.Significant).ToList();
            var stmt = new PgStatement();

            string W(int i) => i < w.Count ? w[i].Text.ToLowerInvariant() : "";

            switch (W(0))
            {
                case "set":
                    if (W(1) == "identity_insert" && w.Count >= 4)
                    {
                        stmt.Sql = "select sys.identity_insert(" + NameLiteral(w[2]) + ", " + (W(3) == "on" ? "true" : "false") + ")";
                        return stmt;
                    }
                    // Unlike SQL Server, these options change nothing here. SET XACT_ABORT ON does
                    // not roll back the transaction on an error, and SET DATEFORMAT does not
                    // change how date strings are read.
                    if (w.Count > 1 && w[1].Kind == TokKind.Word && !w[1].Text.StartsWith("@"))
                        return null; // session options: nocount, xact_abort, ansi_*, dateformat, ...
                    if (w.Count > 3 && w[1].Kind == TokKind.Param && w[2].IsSym("="))
                    {
                        // SET @v = expr
                        stmt.AssignTo = new List<string> { w[1].Text };
                        stmt.Sql = "select " + Join(Rewrite(Trim(t.Skip(t.IndexOf(w[2]) + 1).ToList()), new Context(stmt, false, false)));
                        return stmt;
                    }
                    break;
                case "declare":
                    return Declare(t, stmt);
                case "select":
                    if (w.Count > 2 && w[1].Kind == TokKind.Param && w[2].IsSym("="))
                        return SelectIntoVariables(t, stmt);
                    break;
                case "dbcc":
                    if (W(1) == "checkident")
                    {
                        var args = SplitArgs(InsideParens(t, t.IndexOf(w[2])));
                        var tableTok = args.Count > 0 ? args[0].First(x => x.Significant) : null;
                        var table = tableTok == null ? "null" : tableTok.Kind == TokKind.Param ? "lower(" + Placeholder(stmt, tableTok.Text) + ")" : NameLiteral(tableTok);
                        var mode = args.Count > 1 ? "'" + Join(args[1]).Trim().Replace("'", "").ToLowerInvariant() + "'" : "'noreseed'";
                        var value = args.Count > 2 ? Join(Rewrite(args[2], new Context(stmt, false, false))) : "null";
                        stmt.Sql = "select sys.checkident(" + table + ", " + mode + ", " + value + ")";
                        return stmt;
                    }
                    return null; // checkdb, shrinkdatabase, shrinkfile, freeproccache: nothing to do here
                case "exec":
                case "execute":
                {
                    // EXEC proc 'a', 'b' -> select proc('a', 'b')
                    var nameEnd = t.IndexOf(w[1]);
                    var name = new List<Tok>();
                    var i = nameEnd;
                    while (i < t.Count && (t[i].Kind == TokKind.Word || t[i].Kind == TokKind.QuotedId || t[i].IsSym(".")))
                        name.Add(t[i++]);
                    var rest = Rewrite(Trim(t.Skip(i).ToList()), new Context(stmt, false, false));
                    stmt.Sql = "select " + Join(Rewrite(name, new Context(stmt, false, false))) + "(" + Join(rest) + ")";
                    return stmt;
                }
                case "update":
                    if (W(1) == "statistics")
                    {
                        stmt.Sql = "analyze " + Identifier(w[2], false);
                        return stmt;
                    }
                    t = EmptyStringAssignments(AliasTarget(t, w, 1));
                    break;
                case "delete":
                    t = AliasTarget(t, w, 1);
                    break;
                case "alter":
                    if (W(1) == "index" && w.Count >= 5 && W(3) == "on")
                    {
                        // Any ALTER INDEX x ON t rebuilds, whatever follows ON t. REORGANIZE and
                        // REBUILD both become reindex, and so does DISABLE, which in SQL Server
                        // leaves the index unused until it is rebuilt.
                        stmt.Sql = W(2) == "all" ? "reindex table " + Identifier(w[4], false) : "reindex index " + Identifier(w[2], false);
                        return stmt;
                    }
                    if (W(1) == "database")
                        return AlterDatabase(w, stmt);
                    if (W(1) == "table")
                    {
                        // [WITH CHECK] CHECK / NOCHECK CONSTRAINT: PostgreSQL cannot switch one foreign
                        // key off, so the session stops (and starts again) checking them all
                        var c = w.FindIndex(x => x.Is("constraint"));
                        // SQL Server's WITH CHECK CHECK CONSTRAINT also checks the rows already in
                        // the table. Going back to the default role here checks none of the rows
                        // written while it was replica. NOCHECK of one named constraint also stops
                        // the table's triggers and the foreign keys of every other table.
                        if (c > 0 && (w[c - 1].Is("nocheck") || w[c - 1].Is("check")))
                        {
                            stmt.Sql = "set session_replication_role = " + (w[c - 1].Is("nocheck") ? "replica" : "default");
                            return stmt;
                        }
                        return AlterTable(t, w, stmt);
                    }
                    break;
                case "disable":
                case "enable":
                    // DISABLE / ENABLE TRIGGER x ON t: as with NOCHECK above, the session stops (and
                    // starts again) firing the triggers
                    if (W(1) == "trigger")
                    {
                        stmt.Sql = "set session_replication_role = " + (W(0) == "disable" ? "replica" : "default");
                        return stmt;
                    }
                    break;
                case "backup":
                case "restore":
                {
                    // BACKUP DATABASE x TO DISK = 'file' WITH ... / RESTORE DATABASE x FROM DISK = 'file' WITH ...
                    // RESTORE FILELISTONLY FROM DISK = 'file': the backup's data and log, as SQL Server lists them
                    var disk = w.FindIndex(x => x.Is("disk"));
                    if (disk < 0 || disk + 2 >= w.Count || w[disk + 2].Kind != TokKind.String)
                        break;
                    stmt.ExternalPath = w[disk + 2].Text.Substring(1, w[disk + 2].Text.Length - 2).Replace("''", "'");
                    if (W(1) == "filelistonly")
                    {
                        stmt.External = "verify";
                        // SQL Server answers with one row per file in the backup and many more
                        // columns, such as PhysicalName, FileGroupName and Size, named after the
                        // database's real files. This gives only LogicalName and Type, and always
                        // the same two rows, data and log, whatever the file holds.
                        stmt.Sql = "select 'data'::text as \"LogicalName\", 'D'::text as \"Type\" union all select 'log', 'L'";
                        return stmt;
                    }
                    if (W(1) != "database")
                        break;
                    stmt.External = W(0);
                    stmt.ExternalDatabase = w[2].Text;
                    return stmt;
                }
                case "create":
                case "drop":
                    if (W(1) == "database")
                    {
                        stmt.RunAlone = true;
                        if (W(0) == "drop")
                            stmt.DroppedDatabase = w[2].Text;
                        // SQL Server's DROP DATABASE fails on a database that does not exist and
                        // on one that another connection is using. Here "if exists" makes a
                        // missing database no error, and "with (force)" ends the other connections
                        // first.
                        stmt.Sql = W(0) == "create"
                            ? "create database " + Identifier(w[2], true)
                            : "drop database if exists " + Identifier(w[2], true) + " with (force)";
                        return stmt;
                    }
                    break;
            }

            var ddl = W(0) == "create" && (W(1) == "table" || W(1) == "view" || W(1) == "function" || W(1) == "procedure") || W(0) == "declare";
            stmt.Sql = Join(Rewrite(t, new Context(stmt, ddl, CatalogFolding(t))));
            stmt.ColumnNames = WrittenColumnNames(OutputColumns(t));
            stmt.TextNames = WrittenColumnNames(t.Where(x => x.Kind == TokKind.Word || x.Kind == TokKind.QuotedId));
            if (W(0) == "select" && OutputColumns(t).Any(x => x.IsSym("*")))
                stmt.StarTables = stmt.TextNames.Keys.ToArray();
            return stmt;
        }

        /// <summary>
        /// DECLARE @v type [= expr], ... : the values are asked of the server and kept by the command
        /// for the statements after it. DECLARE @t TABLE (...) : a temporary table stands for it.
        /// </summary>
        private static PgStatement Declare(List<Tok> t, PgStatement stmt)
        {
            var decls = SplitArgs(Trim(t.Skip(1).ToList())).Select(Trim).Where(d => d.Count > 0).ToList();
            if (decls.Count == 1)
            {
                var d = decls[0].Where(x => x.Significant).ToList();
                var tableIdx = d.FindIndex(x => x.Is("table"));
                if (d[0].Kind == TokKind.Param && tableIdx > 0 && tableIdx <= 2)
                {
                    var name = TableVariableName(d[0].Text);
                    tableVariables.Add(d[0].Text);
                    var open = decls[0].FindIndex(x => x.IsSym("("));
                    stmt.TempTable = name;
                    // A table variable lasts only for its batch in SQL Server and ignores
                    // rollbacks. The temporary table tv_name lasts until the session ends and is
                    // rolled back with the transaction. Declaring the same variable in a later
                    // command on the same connection therefore meets the existing table, and
                    // PostgreSQL reports it.
                    stmt.Sql = "create temp table " + name + " (" + Join(Rewrite(InsideParens(decls[0], open), new Context(stmt, true, false))) + ")";
                    return stmt;
                }
            }
            stmt.AssignTo = new List<string>();
            var values = new List<string>();
            foreach (var decl in decls)
            {
                var nameTok = decl[0];
                var rest = Trim(decl.Skip(1).ToList());
                if (rest.Count > 0 && rest[0].Is("as"))
                    rest = Trim(rest.Skip(1).ToList());
                var eq = rest.FindIndex(x => x.IsSym("="));
                var type = MapType(eq < 0 ? rest : Trim(rest.Take(eq).ToList()));
                var value = eq < 0 ? "null" : Join(Rewrite(Trim(rest.Skip(eq + 1).ToList()), new Context(stmt, false, false)));
                stmt.AssignTo.Add(nameTok.Text);
                values.Add("cast(" + value + " as " + type + ")");
            }
            stmt.Sql = "select " + string.Join(", ", values);
            return stmt;
        }

        /// <summary>SELECT @a = x, @b = y FROM ... : the same select, its values kept in @a and @b.</summary>
        private static PgStatement SelectIntoVariables(List<Tok> t, PgStatement stmt)
        {
            stmt.AssignTo = new List<string>();
            var kept = new List<Tok>();
            var depth = 0;
            var itemStart = true;
            var inList = true;
            var first = t.FindIndex(x => x.Significant);
            for (var i = 0; i < t.Count; i++)
            {
                var tok = t[i];
                if (i == first)
                {
                    kept.Add(tok);
                    continue;
                }
                if (tok.IsSym("(")) depth++;
                if (tok.IsSym(")")) depth--;
                if (depth == 0 && tok.Is("from"))
                    inList = false;
                if (inList && itemStart && tok.Kind == TokKind.Param)
                {
                    var eq = NextSignificant(t, i);
                    if (eq >= 0 && t[eq].IsSym("="))
                    {
                        stmt.AssignTo.Add(tok.Text);
                        i = eq;
                        itemStart = false;
                        continue;
                    }
                }
                if (tok.Significant)
                    itemStart = inList && depth == 0 && tok.IsSym(",");
                kept.Add(tok);
            }
            stmt.Sql = Join(Rewrite(kept, new Context(stmt, false, CatalogFolding(t))));
            return stmt;
        }

        /// <summary>
        /// T-SQL's "update a set ... from T a where ..." and "delete a from T a where ..." name the
        /// table in the FROM; PostgreSQL's "update T a set ... where ..." / "delete from T a where ...".
        /// </summary>
        /// <summary>
        /// UPDATE ... SET col = '': SQL Server converts the empty string to the column's type (0 for a
        /// number), PostgreSQL refuses it, so the value becomes sys.empty_like(col), the empty value of
        /// the column's type.
        /// </summary>
        private static List<Tok> EmptyStringAssignments(List<Tok> t)
        {
            var result = new List<Tok>();
            var depth = 0;
            var inSet = false;
            for (var i = 0; i < t.Count; i++)
            {
                var tok = t[i];
                if (tok.IsSym("(")) depth++;
                else if (tok.IsSym(")")) depth--;
                else if (depth == 0 && tok.Is("set")) inSet = true;
                else if (depth == 0 && (tok.Is("where") || tok.Is("from") || tok.Is("output"))) inSet = false;
                var previous = result.Where(x => x.Significant).Reverse().Take(2).ToList();
                if (inSet && depth == 0 && tok.Kind == TokKind.String && tok.Text == "''" && previous.Count == 2 && previous[0].IsSym("=")
                    && (previous[1].Kind == TokKind.Word || previous[1].Kind == TokKind.QuotedId))
                {
                    result.AddRange(new[] { new Tok(TokKind.Word, "sys"), new Tok(TokKind.Symbol, "."), new Tok(TokKind.Word, "empty_like"),
                        new Tok(TokKind.Symbol, "("), previous[1], new Tok(TokKind.Symbol, ")") });
                    continue;
                }
                result.Add(tok);
            }
            return result;
        }

        private static List<Tok> AliasTarget(List<Tok> t, List<Tok> w, int aliasIdx)
        {
            if (w.Count < aliasIdx + 4 || w[aliasIdx].Is("from") || w[aliasIdx].Kind != TokKind.Word)
                return t;
            var alias = w[aliasIdx];
            // the FROM at the outer level
            var depth = 0;
            var fromIdx = -1;
            for (var i = t.IndexOf(alias) + 1; i < t.Count; i++)
            {
                if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")")) depth--;
                else if (depth == 0 && t[i].Is("from")) { fromIdx = i; break; }
            }
            if (fromIdx < 0)
                return t;
            var tableIdx = NextSignificant(t, fromIdx);
            var aliasIdx2 = tableIdx < 0 ? -1 : NextSignificant(t, tableIdx);
            if (aliasIdx2 >= 0 && t[aliasIdx2].Is("as"))
                aliasIdx2 = NextSignificant(t, aliasIdx2);
            if (aliasIdx2 < 0 || !string.Equals(t[aliasIdx2].Text, alias.Text, StringComparison.OrdinalIgnoreCase))
                return t;
            var after = NextSignificant(t, aliasIdx2);
            if (after >= 0 && !t[after].Is("where"))
                return t;
            var result = new List<Tok>();
            var aliasPos = t.IndexOf(alias);
            result.AddRange(t.Take(aliasPos));
            if (w[0].Is("delete"))
                result.Add(new Tok(TokKind.Word, "from "));
            result.Add(t[tableIdx]);
            result.Add(new Tok(TokKind.Space, " "));
            result.AddRange(t.Skip(aliasPos).Take(fromIdx - aliasPos));
            result.AddRange(t.Skip(aliasIdx2 + 1));
            return result;
        }

        internal static string TableVariableName(string variable) => "tv_" + variable.TrimStart('@').ToLowerInvariant();

        private static PgStatement AlterDatabase(List<Tok> w, PgStatement stmt)
        {
            // SQL Server's single-user / offline "with rollback immediate" ends the other sessions on
            // that database; PostgreSQL is told to do the same. The other options have no meaning here.
            var text = string.Join(" ", w.Select(x => x.Text.ToLowerInvariant()));
            // SQL Server keeps the database in single-user or offline state until it is set back.
            // Here the other sessions are only ended and new connections are still let in. The SET
            // MULTI_USER or ONLINE that would undo it returns null, so nothing runs.
            if (text.Contains(" single_user") || text.Contains(" offline"))
            {
                stmt.Sql = "select pg_terminate_backend(pid) from pg_stat_activity where datname = " +
                           NameLiteral(w[2], true) + " and pid <> pg_backend_pid()";
                return stmt;
            }
            return null;
        }

        /// <summary>
        /// ALTER TABLE t ALTER COLUMN c type [NOT] NULL becomes PostgreSQL's "alter column c type ...,
        /// alter column c set/drop not null"; ADD a type, b type gets one ADD each.
        /// </summary>
        private static PgStatement AlterTable(List<Tok> t, List<Tok> w, PgStatement stmt)
        {
            var ctx = new Context(stmt, true, false);
            var alterIdx = w.Count > 4 && w[3].Is("alter") && w[4].Is("column") ? 5 : -1;
            if (alterIdx > 0 && w.Count > alterIdx + 1)
            {
                var column = Identifier(w[alterIdx], false);
                var typeStart = t.IndexOf(w[alterIdx + 1]);
                var typeTokens = t.Skip(typeStart).ToList();
                var notNull = false;
                var sig = typeTokens.Where(x => x.Significant).ToList();
                if (sig.Count >= 2 && sig[sig.Count - 2].Is("not") && sig[sig.Count - 1].Is("null"))
                {
                    notNull = true;
                    typeTokens = typeTokens.Take(typeTokens.IndexOf(sig[sig.Count - 2])).ToList();
                }
                else if (sig.Count >= 1 && sig[sig.Count - 1].Is("null"))
                {
                    typeTokens = typeTokens.Take(typeTokens.IndexOf(sig[sig.Count - 1])).ToList();
                }
                var type = MapType(Trim(typeTokens));
                stmt.Sql = "alter table " + Identifier(w[2], false) + " alter column " + column + " type " + type +
                           " using " + column + "::" + type + ", alter column " + column + (notNull ? " set not null" : " drop not null");
                return stmt;
            }

            var rewritten = Rewrite(t, ctx);
            if (w.Count > 3 && w[3].Is("add") && !(w.Count > 4 && (w[4].Is("constraint") || w[4].Is("primary") || w[4].Is("foreign") || w[4].Is("unique"))))
            {
                // a comma at the outer level starts another added column
                var outList = new List<Tok>();
                var depth = 0;
                foreach (var tok in rewritten)
                {
                    if (tok.IsSym("(")) depth++;
                    if (tok.IsSym(")")) depth--;
                    outList.Add(tok);
                    if (depth == 0 && tok.IsSym(","))
                        outList.Add(new Tok(TokKind.Word, " add"));
                }
                rewritten = outList;
            }
            stmt.Sql = Join(rewritten);
            return stmt;
        }

        /// <summary>SQL Server's compatibility catalog views, named without the sys schema (not tables such as SystemOfMeasurement).</summary>
        private static readonly HashSet<string> LegacyCatalogViews = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "sysobjects", "syscolumns", "sysindexes", "sysindexkeys", "systypes", "sysusers", "sysconstraints",
            "sysforeignkeys", "syscomments", "sysdatabases", "sysfiles", "sysprocesses", "sysreferences"
        };

        /// <summary>
        /// Catalog look-ups compare names as SQL Server does, without case: the string literals
        /// compared with a *_name or name column are folded to lower case, as the names are.
        /// </summary>
        private static bool CatalogFolding(List<Tok> t)
        {
            var catalog = t.Any(x => x.Kind == TokKind.Word && (x.Text.StartsWith("information_schema", StringComparison.OrdinalIgnoreCase) ||
                                                                x.Is("sys") || LegacyCatalogViews.Contains(x.Text)));
            var databases = t.Any(x => x.Is("databases") || x.Is("sysdatabases"));
            return catalog && !databases;
        }

        #endregion

        #region token rewriting

        private sealed class Context
        {
            public readonly PgStatement Statement;
            public readonly bool Ddl;
            public readonly bool FoldNameLiterals;

            public Context(PgStatement statement, bool ddl, bool foldNameLiterals)
            {
                Statement = statement;
                Ddl = ddl;
                FoldNameLiterals = foldNameLiterals;
            }
        }

        private static readonly Dictionary<string, string> renamedFunctions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "isnull", "coalesce" },
            { "count_big", "count" },
            { "getutcdate", "sys.getutcdate" },
            { "ident_current", "sys.ident_current" },
            { "scope_identity", "sys.scope_identity" },
            { "serverproperty", "sys.serverproperty" },
            { "object_id", "sys.object_id" },
            { "db_id", "sys.db_id" },
            { "db_name", "current_database" },
        };

        private static readonly HashSet<string> datePartFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "dateadd", "datediff", "datepart", "datename",
        };

        private static readonly HashSet<string> tableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "nolock", "rowlock", "updlock", "holdlock", "readpast", "xlock", "tablock", "tablockx", "paglock", "readuncommitted", "readcommitted", "serializable", "noexpand", "nowait",
        };

        private static List<Tok> Rewrite(List<Tok> t, Context ctx)
        {
            var output = new List<Tok>();
            string pendingLimit = null;

            for (var i = 0; i < t.Count; i++)
            {
                var tok = t[i];
                var next = NextSignificant(t, i);

                // master.dbo.x, [master].dbo.x, master..x -> sys.x ; dbo.x -> x
                var name = tok.Kind == TokKind.Word || tok.Kind == TokKind.QuotedId ? tok.Text.ToLowerInvariant() : null;
                if (name == "master" && next >= 0 && t[next].IsSym("."))
                {
                    var j = NextSignificant(t, next);
                    if (j >= 0 && (t[j].Is("dbo") || t[j].Kind == TokKind.QuotedId && t[j].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)))
                        j = NextSignificant(t, j);
                    if (j >= 0 && t[j].IsSym("."))
                    {
                        output.Add(new Tok(TokKind.Word, "sys"));
                        output.Add(new Tok(TokKind.Symbol, "."));
                        i = j;
                        continue;
                    }
                }
                // information_schema.x -> sys.information_schema_x, which shows only this database's objects
                if (name == "information_schema" && next >= 0 && t[next].IsSym("."))
                {
                    var j = NextSignificant(t, next);
                    if (j >= 0 && t[j].Kind == TokKind.Word && informationSchemaViews.Contains(t[j].Text))
                    {
                        output.Add(new Tok(TokKind.Word, "sys.information_schema_" + t[j].Text.ToLowerInvariant()));
                        i = j;
                        continue;
                    }
                }
                if (name == "tempdb" && next >= 0 && t[next].IsSym("."))
                {
                    var j = NextSignificant(t, next);
                    if (j >= 0 && t[j].Is("dbo"))
                        j = NextSignificant(t, j);
                    if (j >= 0 && t[j].IsSym("."))
                    {
                        i = j;
                        continue;
                    }
                }
                if (name == "dbo" && next >= 0 && t[next].IsSym(".") && !PreviousIsDot(output))
                {
                    i = next;
                    continue;
                }

                switch (tok.Kind)
                {
                    case TokKind.QuotedId:
                        output.Add(new Tok(TokKind.QuotedId, Quote(tok.Text.ToLowerInvariant())));
                        continue;
                    case TokKind.Param:
                        if (tableVariables != null && tableVariables.Contains(tok.Text))
                            output.Add(new Tok(TokKind.Word, TableVariableName(tok.Text)));
                        else if (ctx.FoldNameLiterals && PrecededByNameComparison(output))
                            output.Add(new Tok(TokKind.Param, "lower(" + Placeholder(ctx.Statement, tok.Text) + ")"));
                        else
                            output.Add(new Tok(TokKind.Param, Placeholder(ctx.Statement, tok.Text)));
                        continue;
                    case TokKind.String:
                        if (ctx.FoldNameLiterals && PrecededByNameComparison(output))
                            output.Add(new Tok(TokKind.String, tok.Text.ToLowerInvariant()));
                        else if (output.LastOrDefault(x => x.Significant)?.Is("as") ?? false) // a column alias "x as 'Name'"
                            output.Add(new Tok(TokKind.QuotedId, Quote(tok.Text.Substring(1, tok.Text.Length - 2).Replace("''", "'").ToLowerInvariant())));
                        else
                            output.Add(tok);
                        continue;
                    case TokKind.Symbol when tok.Text == "(":
                    {
                        var close = MatchingParen(t, i);
                        var inner = t.GetRange(i + 1, close - i - 1);
                        var innerSig = inner.Where(x => x.Significant).ToList();
                        // table hints: "with (nolock)" or a bare "(nolock)"
                        if (innerSig.Count > 0 && innerSig.All(x => x.IsSym(",") || tableHints.Contains(x.Text)))
                        {
                            var prev = output.LastOrDefault(x => x.Significant);
                            if (prev != null && prev.Is("with"))
                                output.RemoveAt(output.LastIndexOf(prev));
                            i = close;
                            continue;
                        }
                        output.Add(tok);
                        output.AddRange(Rewrite(inner, ctx));
                        output.Add(t[close]);
                        i = close;
                        continue;
                    }
                    case TokKind.Word:
                        break;
                    default:
                        output.Add(tok);
                        continue;
                }

                var word = tok.Text;
                var lower = word.ToLowerInvariant();
                var callsFunction = next >= 0 && t[next].IsSym("(");

                // #temp tables are PostgreSQL temporary tables named tt_...
                if (word.StartsWith("#"))
                {
                    var sig = output.Where(x => x.Significant).ToList();
                    if (sig.Count >= 2 && sig[sig.Count - 1].Is("table") && sig[sig.Count - 2].Is("create"))
                        output[output.LastIndexOf(sig[sig.Count - 1])] = new Tok(TokKind.Word, "temp table");
                    output.Add(new Tok(TokKind.Word, TempTableName(word)));
                    continue;
                }
                if (lower == "pivot" && callsFunction && TryPivot(output, t, next, ctx))
                {
                    i = MatchingParen(t, next);
                    continue;
                }
                // query hints: OPTION (RECOMPILE), ...
                if (lower == "option" && callsFunction)
                {
                    i = MatchingParen(t, next);
                    continue;
                }
                // NEXT VALUE FOR seq -> nextval('seq')
                if (lower == "next" && next >= 0 && t[next].Is("value"))
                {
                    var forIdx = NextSignificant(t, next);
                    var seqIdx = forIdx >= 0 && t[forIdx].Is("for") ? NextSignificant(t, forIdx) : -1;
                    if (seqIdx >= 0)
                    {
                        output.Add(new Tok(TokKind.Word, "nextval('" + t[seqIdx].Text.ToLowerInvariant().Replace("'", "''") + "')"));
                        i = seqIdx;
                        continue;
                    }
                }
                // a column alias that PostgreSQL only takes after AS: "... number) Hour,"
                if (keywordAliases.Contains(lower) && !callsFunction && IsBareAlias(output, t, next))
                {
                    output.Add(new Tok(TokKind.Word, "as " + lower));
                    continue;
                }

                // SELECT alias = expr -> SELECT expr AS alias
                if (PreviousIsSelect(output) && next >= 0 && t[next].IsSym("=") && !lower.StartsWith("@"))
                {
                    var end = next + 1;
                    var depth = 0;
                    for (; end < t.Count; end++)
                    {
                        if (t[end].IsSym("(")) depth++;
                        else if (t[end].IsSym(")")) depth--;
                        if (depth == 0 && (t[end].IsSym(",") || t[end].Is("from")))
                            break;
                    }
                    output.Add(new Tok(TokKind.Word, Join(Rewrite(Trim(t.GetRange(next + 1, end - next - 1)), ctx)) + " as " + lower + " "));
                    i = end - 1;
                    continue;
                }

                // In SQL Server @@IDENTITY also returns an identity value inserted by a trigger,
                // where SCOPE_IDENTITY does not. Here both become the same call, so they give the
                // same value.
                if (lower == "@@identity")
                {
                    output.Add(new Tok(TokKind.Word, "sys.scope_identity()"));
                    continue;
                }
                if (lower == "@@rowcount")
                {
                    output.Add(new Tok(TokKind.Param, Placeholder(ctx.Statement, "@@rowcount")));
                    continue;
                }
                if (lower == "@@version")
                {
                    // This gives PostgreSQL's own version string, not SQL Server's, so code that
                    // reads a SQL Server version number out of @@version finds none.
                    output.Add(new Tok(TokKind.Word, "version()"));
                    continue;
                }
                // In SQL Server, LIKE treats patterns such as [a-c] and [^a] as character sets and
                // compares by the column's collation. PostgreSQL's ilike takes brackets as plain
                // characters and always ignores case, so such patterns match differently here. NOT
                // LIKE becomes NOT ILIKE in the same way.
                if (lower == "like")
                {
                    output.Add(new Tok(TokKind.Word, "ilike"));
                    continue;
                }
                if (lower == "clustered" || lower == "nonclustered")
                    continue;


                if (callsFunction)
                {
                    var open = next;
                    var close = MatchingParen(t, open);
                    var args = SplitArgs(t.GetRange(open + 1, close - open - 1));

                    if (lower == "convert" && args.Count >= 2)
                    {
                        output.Add(new Tok(TokKind.Word, Cast(Join(Rewrite(Trim(args[1]), ctx)), MapType(Trim(args[0])))));
                        i = close;
                        continue;
                    }
                    if ((lower == "cast" || lower == "try_cast") && args.Count == 1)
                    {
                        var inner = args[0];
                        var asIdx = inner.FindLastIndex(x => x.Is("as"));
                        if (asIdx > 0)
                        {
                            output.Add(new Tok(TokKind.Word, Cast(Join(Rewrite(Trim(inner.Take(asIdx).ToList()), ctx)), MapType(Trim(inner.Skip(asIdx + 1).ToList())))));
                            i = close;
                            continue;
                        }
                    }
                    var afterCall = NextSignificant(t, close);
                    // A count followed by OVER keeps PostgreSQL's bigint, where SQL Server gives
                    // an int for a windowed COUNT too.
                    if (lower == "count" && !PreviousIsDot(output) && !(afterCall >= 0 && t[afterCall].Is("over")))
                    {
                        // SQL Server's count is an int; PostgreSQL's a bigint
                        output.Add(new Tok(TokKind.Word, "cast(count(" + JoinArgs(args, ctx) + ") as int)"));
                        i = close;
                        continue;
                    }
                    if (datePartFunctions.Contains(lower) && args.Count >= 1)
                    {
                        var part = Trim(args[0]);
                        var partText = part.Count == 1 && part[0].Kind == TokKind.Word ? "'" + part[0].Text.ToLowerInvariant() + "'" : Join(Rewrite(part, ctx));
                        // a date written as a number of days (0 is 1900-01-01) or as a string literal
                        var rest = args.Skip(1).Select((a, n) =>
                        {
                            var arg = Trim(a);
                            var isDate = lower == "dateadd" ? n == 1 : lower == "datediff" ? n >= 0 : n == 0;
                            if (isDate && arg.Count == 1 && arg[0].Kind == TokKind.Number)
                                return "sys.day0(" + arg[0].Text + ")";
                            if (isDate && arg.Count == 1 && arg[0].Kind == TokKind.String)
                                return "cast(" + arg[0].Text + " as timestamp)";
                            return Join(Rewrite(arg, ctx));
                        });
                        output.Add(new Tok(TokKind.Word, "sys." + lower + "(" + string.Join(", ", new[] { partText }.Concat(rest)) + ")"));
                        i = close;
                        continue;
                    }
                    if (lower == "identity" && ctx.Ddl && !(output.LastOrDefault(x => x.Significant)?.Is("as") ?? false))
                    {
                        var seed = args.Count == 2 ? " (start with " + Join(Trim(args[0])) + " increment by " + Join(Trim(args[1])) + ")" : "";
                        output.Add(new Tok(TokKind.Word, "generated by default as identity" + seed));
                        i = close;
                        continue;
                    }
                    if ((lower == "isnull" || lower == "coalesce") && args.Count == 2 && Trim(args[1]) is var other && other.Count == 1 && (other[0].Text == "0" || other[0].Text == "1"))
                    {
                        // a bit (boolean) or a number, with 0 or 1 in its place, as SQL Server's coalesce(bit, 1) gives
                        output.Add(new Tok(TokKind.Word, "sys.isnull(" + JoinArgs(args, ctx) + ")"));
                        i = close;
                        continue;
                    }
                    if ((lower == "isnull" || lower == "coalesce") && args.Count == 2 && Trim(args[1]) is var empty && empty.Count == 1 && empty[0].Text == "''")
                    {
                        // '' in place of another type, which SQL Server converts (0 for a number): the empty value of the first one's type
                        var value = Join(Rewrite(Trim(args[0]), ctx));
                        output.Add(new Tok(TokKind.Word, "coalesce(" + value + ", sys.empty_like(" + value + "))"));
                        i = close;
                        continue;
                    }
                    // SQL Server's ISNULL returns the type of its first argument. With a
                    // varchar(2) column a, isnull(a, 'abcd') gives 'ab'. coalesce takes a type
                    // that both arguments share, so the renamed call gives 'abcd'.
                    if (renamedFunctions.TryGetValue(lower, out var renamed) && !PreviousIsDot(output))
                    {
                        output.Add(new Tok(TokKind.Word, renamed));
                        continue;
                    }
                }

                if (lower == "identity" && ctx.Ddl && !callsFunction && !(output.LastOrDefault(x => x.Significant)?.Is("as") ?? false))
                {
                    output.Add(new Tok(TokKind.Word, "generated by default as identity"));
                    continue;
                }

                // SELECT [DISTINCT] TOP n / TOP (n) -> ... LIMIT n at the end of this query
                if (lower == "top" && PreviousIsSelect(output) && next >= 0)
                {
                    int end;
                    if (t[next].IsSym("("))
                    {
                        end = MatchingParen(t, next);
                        pendingLimit = "(" + Join(Rewrite(t.GetRange(next + 1, end - next - 1), ctx)) + ")";
                    }
                    else
                    {
                        end = next;
                        pendingLimit = Join(Rewrite(new List<Tok> { t[next] }, ctx));
                    }
                    i = end;
                    continue;
                }
                if ((lower == "union" || lower == "except" || lower == "intersect") && pendingLimit != null)
                {
                    output.Add(new Tok(TokKind.Word, " limit " + pendingLimit + " "));
                    pendingLimit = null;
                }

                if (ctx.Ddl && IsTypeName(lower) && PreviousIsColumnName(output))
                {
                    var typeTokens = new List<Tok> { tok };
                    var end = i;
                    if (next >= 0 && t[next].IsSym("("))
                    {
                        end = MatchingParen(t, next);
                        typeTokens = t.GetRange(i, end - i + 1);
                    }
                    output.Add(new Tok(TokKind.Word, MapType(typeTokens)));
                    i = end;
                    continue;
                }

                output.Add(tok);
            }

            if (pendingLimit != null)
                output.Add(new Tok(TokKind.Word, " limit " + pendingLimit));
            return output;
        }

        /// <summary>
        /// (subquery) src PIVOT (agg(value) FOR col IN ([a], [b])) becomes
        /// (select others, agg(case when col = 'a' then value end) as "a", ... from (subquery) src group by others),
        /// "others" being the subquery's other output columns.
        /// </summary>
        private static bool TryPivot(List<Tok> output, List<Tok> t, int open, Context ctx)
        {
            var sig = output.Select((tok, idx) => (tok, idx)).Where(x => x.tok.Significant).ToList();
            if (sig.Count < 3)
                return false;
            var aliasPos = sig.Count - 1;
            var alias = sig[aliasPos].tok;
            var closePos = sig[aliasPos - 1].tok.Is("as") ? aliasPos - 2 : aliasPos - 1;
            if (closePos < 0 || !sig[closePos].tok.IsSym(")"))
                return false;
            var closeIdx = sig[closePos].idx;
            var depth = 0;
            var openIdx = -1;
            for (var k = closeIdx; k >= 0; k--)
            {
                if (output[k].IsSym(")")) depth++;
                else if (output[k].IsSym("(") && --depth == 0) { openIdx = k; break; }
            }
            if (openIdx < 0)
                return false;
            var subquery = output.GetRange(openIdx + 1, closeIdx - openIdx - 1);

            // agg(value) for col in (list)
            var inner = Trim(InsideParens(t, open));
            var forIdx = inner.FindIndex(x => x.Is("for"));
            var inIdx = inner.FindIndex(x => x.Is("in"));
            if (forIdx < 0 || inIdx < forIdx)
                return false;
            var aggTokens = Trim(inner.Take(forIdx).ToList());
            var aggOpen = aggTokens.FindIndex(x => x.IsSym("("));
            if (aggOpen < 0)
                return false;
            var aggName = Join(aggTokens.Take(aggOpen)).Trim();
            var valueExpr = Trim(InsideParens(aggTokens, aggOpen));
            var pivotCol = Trim(inner.Skip(forIdx + 1).Take(inIdx - forIdx - 1).ToList());
            var listOpen = inner.FindIndex(inIdx, x => x.IsSym("("));
            var values = SplitArgs(InsideParens(inner, listOpen)).Select(Trim).Where(x => x.Count > 0).ToList();

            string LastName(List<Tok> expr) => expr.Last(x => x.Significant).Text.Trim('"').ToLowerInvariant();
            var valueName = LastName(valueExpr);
            var pivotName = LastName(pivotCol);
            var valueSql = Join(Rewrite(valueExpr, ctx));
            var pivotSql = Join(Rewrite(pivotCol, ctx));

            var others = OutputColumns(subquery).Select(x => x.Text.Trim('"').ToLowerInvariant()).Where(x => x != valueName && x != pivotName).ToList();
            var columns = others.Select(Quote).ToList();
            foreach (var v in values)
            {
                var text = v[0].Kind == TokKind.QuotedId ? v[0].Text : v[0].Kind == TokKind.String ? v[0].Text.Substring(1, v[0].Text.Length - 2).Replace("''", "'") : Join(v);
                columns.Add(aggName + "(case when " + pivotSql + " = '" + text.Replace("'", "''") + "' then " + valueSql + " end) as " + Quote(text.ToLowerInvariant()));
            }
            var sql = "(select " + string.Join(", ", columns) + " from (" + Join(subquery) + ") " + alias.Text +
                      (others.Count > 0 ? " group by " + string.Join(", ", others.Select(Quote)) : "") + ")";
            output.RemoveRange(openIdx, output.Count - openIdx);
            output.Add(new Tok(TokKind.Word, sql));
            return true;
        }

        /// <summary>The token naming each output column of a query's first select list: its alias (SELECT alias = expr) or its last name.</summary>
        private static List<Tok> OutputColumns(List<Tok> query)
        {
            var names = new List<Tok>();
            var depth = 0;
            var inList = false;
            var item = new List<Tok>();
            foreach (var tok in query.Append(new Tok(TokKind.Word, "from")))
            {
                if (tok.IsSym("(")) depth++;
                if (tok.IsSym(")")) depth--;
                if (depth == 0 && tok.Is("select") && !inList && names.Count == 0)
                {
                    inList = true;
                    continue;
                }
                if (!inList)
                    continue;
                var end = tok.Is("from") || tok.Is("into") || tok.Is("union") || tok.Is("except") || tok.Is("intersect");
                if (depth == 0 && (tok.IsSym(",") || end))
                {
                    var sig = item.Where(x => x.Significant).ToList();
                    if (sig.Count > 0)
                        names.Add(sig.Count > 2 && sig[0].Kind == TokKind.Word && sig[1].IsSym("=") ? sig[0] : sig[sig.Count - 1]);
                    item.Clear();
                    if (end)
                        break;
                    continue;
                }
                item.Add(tok);
            }
            return names;
        }

        /// <summary>
        /// SQL Server names each result column as the query writes it (its alias or column, with its
        /// case), where PostgreSQL folds the names to lower case: the written names, by that lower case.
        /// </summary>
        private static Dictionary<string, string> WrittenColumnNames(IEnumerable<Tok> written)
        {
            var names = new Dictionary<string, string>();
            foreach (var tok in written)
            {
                var name = tok.Kind == TokKind.String ? tok.Text.Substring(1, tok.Text.Length - 2).Replace("''", "'") : tok.Text;
                if ((tok.Kind == TokKind.Word || tok.Kind == TokKind.QuotedId || tok.Kind == TokKind.String) && !names.ContainsKey(name.ToLowerInvariant()))
                    names.Add(name.ToLowerInvariant(), name);
            }
            return names;
        }

        private static readonly HashSet<string> informationSchemaViews = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "tables", "columns", "views", "table_constraints", "key_column_usage", "referential_constraints",
        };

        private static readonly HashSet<string> keywordAliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "year", "month", "day", "hour", "minute", "second", "filter", "over", "within", "varying", "without", "precision", "character",
        };

        private static readonly HashSet<string> notAliasFollowers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "by", "select", "distinct", "all", "as", "and", "or", "not", "on", "when", "then", "else", "where", "having", "in", "is", "set",
            "into", "from", "join", "case", "top", "interval", "with", "between", "like", "ilike", "return", "returns", "exists",
        };

        private static bool IsBareAlias(List<Tok> output, List<Tok> t, int next)
        {
            var prev = output.LastOrDefault(x => x.Significant);
            if (prev == null)
                return false;
            var prevEndsExpression = prev.IsSym(")") || prev.Kind == TokKind.Number || prev.Kind == TokKind.QuotedId || prev.Kind == TokKind.String ||
                                     prev.Kind == TokKind.Param || (prev.Kind == TokKind.Word && !notAliasFollowers.Contains(prev.Text));
            var nextEndsItem = next < 0 || t[next].IsSym(",") || t[next].IsSym(")") || t[next].Is("from") || t[next].Is("into") || t[next].IsSym(";");
            return prevEndsExpression && nextEndsItem;
        }

        internal static string TempTableName(string word) => "tt_" + word.TrimStart('#').ToLowerInvariant();

        private static string JoinArgs(List<List<Tok>> args, Context ctx) =>
            string.Join(", ", args.Select(a => Join(Rewrite(Trim(a), ctx))));

        private static bool PrecededByNameComparison(List<Tok> output)
        {
            var sig = output.Where(x => x.Significant).Reverse().Take(2).ToList();
            if (sig.Count < 2 || !(sig[0].IsSym("=") || sig[0].IsSym("<>") || sig[0].Is("ilike")))
                return false;
            var name = sig[1].Text.Trim('"').ToLowerInvariant();
            return name == "name" || name.EndsWith("_name");
        }

        private static bool PreviousIsDot(List<Tok> output)
        {
            var prev = output.LastOrDefault(x => x.Significant);
            return prev != null && prev.IsSym(".");
        }

        private static bool PreviousIsSelect(List<Tok> output)
        {
            var prev = output.LastOrDefault(x => x.Significant);
            return prev != null && (prev.Is("select") || prev.Is("distinct") || prev.Is("all"));
        }

        private static readonly HashSet<string> notColumnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "add", "column", "table", "alter", "drop", "constraint", "on", "references", "into", "key", "as", "by", "returns", "type",
        };

        private static bool PreviousIsColumnName(List<Tok> output)
        {
            var prev = output.LastOrDefault(x => x.Significant);
            if (prev == null)
                return false;
            if (prev.Kind == TokKind.QuotedId || prev.Kind == TokKind.Param)
                return true;
            return prev.Kind == TokKind.Word && !notColumnNames.Contains(prev.Text);
        }

        #endregion

        #region types

        private static readonly HashSet<string> tsqlTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "nvarchar", "nchar", "ntext", "datetime", "datetime2", "smalldatetime", "datetimeoffset", "bit", "tinyint",
            "uniqueidentifier", "image", "varbinary", "binary", "money", "smallmoney", "float", "sql_variant", "varchar",
        };

        private static bool IsTypeName(string word) => tsqlTypes.Contains(word);

        /// <summary>A T-SQL type as PostgreSQL names it, e.g. nvarchar(max) -> text, bit -> boolean.</summary>
        internal static string MapType(List<Tok> typeTokens)
        {
            var sig = typeTokens.Where(x => x.Significant).ToList();
            if (sig.Count == 0)
                return "";
            var name = sig[0].Kind == TokKind.QuotedId ? sig[0].Text.ToLowerInvariant() : sig[0].Text.ToLowerInvariant();
            var args = sig.Count > 1 && sig[1].IsSym("(") ? string.Concat(sig.Skip(2).TakeWhile(x => !x.IsSym(")")).Select(x => x.Text)).Trim() : null;
            var isMax = string.Equals(args, "max", StringComparison.OrdinalIgnoreCase);
            switch (name)
            {
                case "nvarchar":
                case "varchar":
                    return isMax ? "text" : args != null ? "varchar(" + args + ")" : "varchar";
                case "nchar":
                case "char":
                    return args != null ? "char(" + args + ")" : "char";
                case "ntext":
                case "text":
                case "sql_variant":
                case "xml":
                    return "text";
                // SQL Server stores datetime to about a three-hundredth of a second and
                // smalldatetime to the minute. timestamp keeps microseconds, so values written
                // here are not rounded the way SQL Server rounds them.
                case "datetime":
                case "datetime2":
                case "smalldatetime":
                    return "timestamp";
                case "datetimeoffset":
                    return "timestamptz";
                case "bit":
                    return "boolean";
                // tinyint holds 0 to 255 in SQL Server. smallint also takes negative values and
                // values up to 32767, so values outside 0 to 255 raise no error here.
                case "tinyint":
                    return "smallint";
                case "uniqueidentifier":
                    return "uuid";
                case "image":
                case "varbinary":
                case "binary":
                case "rowversion":
                    return "bytea";
                case "money":
                case "smallmoney":
                    return "numeric(19,4)";
                // In SQL Server, float(n) with n up to 24 is a 4-byte real. Here every float, with
                // or without n, becomes double precision, because the argument is not read for
                // this type.
                case "float":
                    return "double precision";
                case "int":
                    return "integer";
                default:
                    return string.Join("", typeTokens.Select(x => x.Kind == TokKind.QuotedId ? x.Text.ToLowerInvariant() : x.Text)).Trim();
            }
        }

        #endregion

        #region helpers

        private static string Placeholder(PgStatement stmt, string name)
        {
            var index = stmt.ParameterNames.FindIndex(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                stmt.ParameterNames.Add(name);
                index = stmt.ParameterNames.Count - 1;
            }
            return "$" + (index + 1);
        }

        /// <summary>A bit (boolean) casts to int but not to smallint (nor tinyint) in PostgreSQL: such a cast goes through int.</summary>
        private static string Cast(string value, string type) =>
            "cast(" + (type == "smallint" ? "cast(" + value + " as integer)" : value) + " as " + type + ")";

        private static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        /// <summary>A name token as PostgreSQL text; database names keep their case.</summary>
        private static string Identifier(Tok tok, bool keepCase)
        {
            if (tok.Kind == TokKind.QuotedId)
                return Quote(keepCase ? tok.Text : tok.Text.ToLowerInvariant());
            return keepCase ? Quote(tok.Text) : tok.Text;
        }

        private static string NameLiteral(Tok tok, bool keepCase = false)
        {
            var text = tok.Kind == TokKind.String ? tok.Text.Substring(1, tok.Text.Length - 2).Replace("''", "'") : tok.Text;
            if (!keepCase)
                text = text.ToLowerInvariant();
            return "'" + text.Replace("'", "''") + "'";
        }

        private static int NextSignificant(List<Tok> t, int i)
        {
            for (var j = i + 1; j < t.Count; j++)
                if (t[j].Significant)
                    return j;
            return -1;
        }

        private static int MatchingParen(List<Tok> t, int open)
        {
            var depth = 0;
            for (var j = open; j < t.Count; j++)
            {
                if (t[j].IsSym("(")) depth++;
                else if (t[j].IsSym(")") && --depth == 0) return j;
            }
            throw new SqlException("Incorrect syntax: missing ')'.", 102, 15);
        }

        private static List<Tok> InsideParens(List<Tok> t, int open) => t.GetRange(open + 1, MatchingParen(t, open) - open - 1);

        private static List<List<Tok>> SplitArgs(List<Tok> inner)
        {
            var args = new List<List<Tok>>();
            var current = new List<Tok>();
            var depth = 0;
            foreach (var tok in inner)
            {
                if (tok.IsSym("(")) depth++;
                if (tok.IsSym(")")) depth--;
                if (depth == 0 && tok.IsSym(","))
                {
                    args.Add(current);
                    current = new List<Tok>();
                    continue;
                }
                current.Add(tok);
            }
            if (current.Any(x => x.Significant) || args.Count > 0)
                args.Add(current);
            return args;
        }

        private static List<Tok> Trim(List<Tok> t)
        {
            var start = t.FindIndex(x => x.Significant);
            if (start < 0)
                return new List<Tok>();
            var end = t.FindLastIndex(x => x.Significant);
            return t.GetRange(start, end - start + 1);
        }

        private static string Join(IEnumerable<Tok> tokens) => string.Concat(tokens.Select(x => x.Text));

        #endregion
    }
}
