// Stand-in for the LoPolis server (the real one cannot be had): hands the programs' SQL on to
// PostgreSQL (Npgsql) and gives results back in the types the programs cast to.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Logos.Mediator;
using Npgsql;
using NpgsqlTypes;

namespace LoPolis.Stub.Server
{
    static class Pg
    {
        public static string ConnectionString;

        public static NpgsqlConnection Open()
        {
            var c = new NpgsqlConnection(ConnectionString);
            c.Open();
            return c;
        }

        public static NpgsqlCommand Command(NpgsqlConnection c, string sql, IEnumerable<Parameter> parameters, NpgsqlTransaction tx = null)
        {
            var cmd = new NpgsqlCommand(sql, c, tx);
            if (parameters != null)
                foreach (Parameter p in parameters)
                    if (p != null) cmd.Parameters.Add(ToNpgsql(p));
            return cmd;
        }

        /// <summary>Name with or without '@'; SqlDbType and Size mapped where given; null and DBNull are NULL.</summary>
        static NpgsqlParameter ToNpgsql(Parameter p)
        {
            var np = new NpgsqlParameter { ParameterName = Bare(p.Name) };
            object v = p.Value ?? DBNull.Value;
            if (p.Type.HasValue)
            {
                Type clr;
                np.NpgsqlDbType = Map(p.Type.Value, out clr);
                if (v != DBNull.Value && clr != null && v.GetType() != clr && v is IConvertible)
                    v = Convert.ChangeType(v, clr, CultureInfo.InvariantCulture);
            }
            else if (v is byte)
                v = (short)(byte)v;
            if (p.Size > 0) np.Size = p.Size;
            np.Value = v;
            return np;
        }

        static NpgsqlDbType Map(SqlDbType t, out Type clr)
        {
            switch (t)
            {
                case SqlDbType.BigInt: clr = typeof(long); return NpgsqlDbType.Bigint;
                case SqlDbType.Int: clr = typeof(int); return NpgsqlDbType.Integer;
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt: clr = typeof(short); return NpgsqlDbType.Smallint;
                case SqlDbType.Bit: clr = typeof(bool); return NpgsqlDbType.Boolean;
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: clr = typeof(decimal); return NpgsqlDbType.Numeric;
                case SqlDbType.Float: clr = typeof(double); return NpgsqlDbType.Double;
                case SqlDbType.Real: clr = typeof(float); return NpgsqlDbType.Real;
                case SqlDbType.Date: clr = typeof(DateTime); return NpgsqlDbType.Date;
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime: clr = typeof(DateTime); return NpgsqlDbType.Timestamp;
                case SqlDbType.UniqueIdentifier: clr = null; return NpgsqlDbType.Uuid;
                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image: clr = null; return NpgsqlDbType.Bytea;
                default: clr = typeof(string); return NpgsqlDbType.Text;   // char, varchar, nvarchar, text, ntext, xml
            }
        }

        public static string Bare(string name)
        {
            return (name ?? "").TrimStart('@');
        }

        // --- results ----------------------------------------------------------------------------

        static HashSet<string> tinyintColumns;
        static Dictionary<string, string> schemaCasing;

        /// <summary>Columns declared as dbo.tinyint (T-SQL tinyint): the programs unbox them as byte.</summary>
        static HashSet<string> TinyintColumns
        {
            get
            {
                if (tinyintColumns == null)
                {
                    var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    using (var c = Open())
                    using (var cmd = new NpgsqlCommand("SELECT DISTINCT column_name FROM information_schema.columns WHERE domain_name = 'tinyint'", c))
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) set.Add(r.GetString(0));
                    tinyintColumns = set;
                }
                return tinyintColumns;
            }
        }

        /// <summary>PostgreSQL folds names to lower case; the programs' spelling comes from their SQL
        /// text first, then from schema.sql (embedded).</summary>
        static string Casing(string column, string sql)
        {
            if (schemaCasing == null)
            {
                using (var s = typeof(Pg).Assembly.GetManifestResourceStream("schema.sql"))
                using (var r = new StreamReader(s))
                    schemaCasing = Identifiers(r.ReadToEnd());
            }
            string spelt;
            if (sql != null && Identifiers(sql).TryGetValue(column, out spelt)) return spelt;
            if (schemaCasing.TryGetValue(column, out spelt)) return spelt;
            return column;
        }

        static readonly Regex Identifier = new Regex(@"[A-Za-z_][A-Za-z0-9_]*");

        static Dictionary<string, string> Identifiers(string text)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Identifier.Matches(text))
            {
                string old;
                if (!d.TryGetValue(m.Value, out old) || (old == old.ToLowerInvariant() && m.Value != old))
                    d[m.Value] = m.Value;
            }
            return d;
        }

        public static object Value(object v, string column)
        {
            if (v is short && TinyintColumns.Contains(column)) return (byte)(short)v;
            return v;
        }

        /// <summary>Names the table and its columns, turns tinyint columns into Byte and sets the
        /// binary remoting format.</summary>
        public static DataTable Finish(DataTable dt, string sql, string tableName)
        {
            if (dt.Columns.Cast<DataColumn>().Any(col => col.DataType == typeof(short) && TinyintColumns.Contains(col.ColumnName)))
            {
                DataTable t = dt.Clone();
                foreach (DataColumn col in t.Columns)
                    if (col.DataType == typeof(short) && TinyintColumns.Contains(col.ColumnName)) col.DataType = typeof(byte);
                foreach (DataRow row in dt.Rows)
                    t.Rows.Add(row.ItemArray.Select((x, i) => x is short && t.Columns[i].DataType == typeof(byte) ? (object)Convert.ToByte(x) : x).ToArray());
                t.AcceptChanges();
                dt = t;
            }
            foreach (DataColumn col in dt.Columns)
            {
                col.ColumnName = Casing(col.ColumnName, sql);
                col.ReadOnly = false;
                // Mono cannot binary-serialize a column with MaxLength (System.Data.SimpleType).
                if (col.DataType == typeof(string)) col.MaxLength = -1;
            }
            dt.TableName = tableName ?? "Table";
            dt.RemotingFormat = SerializationFormat.Binary;
            return dt;
        }

        // --- the IMediator database calls ---------------------------------------------------------

        public static object Scalar(string sql, Parameter[] parameters)
        {
            using (var c = Open())
            using (var cmd = Command(c, TSql.ToPostgres(sql), parameters))
            using (var r = cmd.ExecuteReader())
            {
                do
                {
                    if (r.FieldCount > 0)
                        return r.Read() ? Value(r.GetValue(0), r.GetName(0)) : null;
                } while (r.NextResult());
                return null;
            }
        }

        public static int Execute(string sql, Parameter[] parameters)
        {
            using (var c = Open())
            using (var cmd = Command(c, TSql.ToPostgres(sql), parameters))
                return cmd.ExecuteNonQuery();
        }

        public static DataTable GetTable(string sql, Parameter[] parameters, string tableName)
        {
            string pgSql = TSql.ToPostgres(sql);
            using (var c = Open())
            using (var cmd = Command(c, pgSql, parameters))
            using (var a = new NpgsqlDataAdapter(cmd))
            {
                var dt = new DataTable();
                a.Fill(dt);
                return Finish(dt, sql, tableName);
            }
        }

        public static DataTable GetSchema(string sql, string tableName)
        {
            using (var c = Open())
            using (var cmd = Command(c, TSql.ToPostgres(sql), null))
            using (var a = new NpgsqlDataAdapter(cmd))
            {
                var dt = new DataTable();
                a.FillSchema(dt, SchemaType.Source);
                return Finish(dt, sql, tableName);
            }
        }

        static readonly Regex Name = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$");

        /// <summary>A procedure is a function: SELECT * FROM name(p => @p, …); its result columns fill
        /// the output parameters by name (DBNull where the result has none).</summary>
        public static DataTable Procedure(string name, Parameter[] inputs, Parameter[] outputs, bool table, string tableName, out int affected)
        {
            name = name.Replace("[", "").Replace("]", "");
            foreach (string n in new[] { name }.Concat((inputs ?? new Parameter[0]).Where(p => p != null).Select(p => Bare(p.Name))))
                if (!Name.IsMatch(n)) throw new ArgumentException("Neveljavno ime: " + n);
            string args = string.Join(", ", (inputs ?? new Parameter[0]).Where(p => p != null)
                .Select(p => Bare(p.Name) + " => @" + Bare(p.Name)));
            string sql = "SELECT * FROM " + name + "(" + args + ")";
            using (var c = Open())
            using (var cmd = Command(c, sql, inputs))
            {
                DataTable dt = null;
                if (!table && (outputs == null || outputs.Length == 0))
                    affected = cmd.ExecuteNonQuery();
                else
                {
                    affected = -1;
                    dt = new DataTable();
                    using (var a = new NpgsqlDataAdapter(cmd)) a.Fill(dt);
                    dt = Finish(dt, null, tableName);
                }
                if (outputs != null)
                    foreach (Parameter o in outputs)
                        if (o != null)
                            o.Value = dt != null && dt.Rows.Count > 0 && dt.Columns.Contains(Bare(o.Name))
                                ? dt.Rows[0][Bare(o.Name)] : DBNull.Value;
                return dt;
            }
        }

        // --- DataTable / DataSet changes ----------------------------------------------------------

        /// <summary>INSERT/UPDATE/DELETE per changed row, by the table's name and primary key. Added
        /// and changed rows go table by table, deleted rows in reverse order (children first).</summary>
        public static int Apply(IList<DataTable> tables, bool transaction)
        {
            int n = 0;
            using (var c = Open())
            using (NpgsqlTransaction tx = transaction ? c.BeginTransaction() : null)
            {
                foreach (DataTable t in tables)
                    n += Apply(c, tx, t, DataRowState.Added | DataRowState.Modified);
                foreach (DataTable t in tables.Reverse())
                    n += Apply(c, tx, t, DataRowState.Deleted);
                if (tx != null) tx.Commit();
            }
            foreach (DataTable t in tables) t.AcceptChanges();
            return n;
        }

        static int Apply(NpgsqlConnection c, NpgsqlTransaction tx, DataTable t, DataRowState states)
        {
            List<DataRow> rows = t.Rows.Cast<DataRow>().Where(r => (r.RowState & states) != 0).ToList();
            if (rows.Count == 0) return 0;

            string table = t.TableName.Replace("[", "").Replace("]", "");
            var columns = new List<string>();
            var key = new List<string>();
            var identity = new List<string>();
            using (var cmd = new NpgsqlCommand(
                "SELECT a.attname, coalesce(a.attnum = ANY (i.indkey), false), " +
                "a.attidentity <> '' OR coalesce(pg_get_expr(d.adbin, d.adrelid) LIKE 'nextval(%', false) FROM pg_attribute a " +
                "LEFT JOIN pg_index i ON i.indrelid = a.attrelid AND i.indisprimary " +
                "LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum " +
                "WHERE a.attrelid = to_regclass(@t) AND a.attnum > 0 AND NOT a.attisdropped ORDER BY a.attnum", c, tx))
            {
                cmd.Parameters.AddWithValue("t", table);
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        columns.Add(r.GetString(0));
                        if (r.GetBoolean(1)) key.Add(r.GetString(0));
                        if (r.GetBoolean(2)) identity.Add(r.GetString(0));
                    }
            }
            if (columns.Count == 0) throw new DataException("Tabela " + table + " ne obstaja.");
            if (key.Count == 0) key = t.PrimaryKey.Select(k => k.ColumnName.ToLowerInvariant()).ToList();
            if (key.Count == 0) throw new DataException("Tabela " + table + " nima primarnega ključa.");

            // The table's columns that the DataTable has, by name regardless of case.
            var map = new List<KeyValuePair<string, DataColumn>>();
            foreach (string col in columns)
                if (t.Columns.Contains(col)) map.Add(new KeyValuePair<string, DataColumn>(col, t.Columns[col]));
            if (key.Any(k => !t.Columns.Contains(k))) throw new DataException("Tabeli " + table + " manjka stolpec ključa.");

            int n = 0;
            foreach (DataRow row in rows)
            {
                using (var cmd = new NpgsqlCommand { Connection = c, Transaction = tx })
                {
                    int i = 0;
                    Func<object, string> param = v =>
                    {
                        string p = "p" + (i++);
                        cmd.Parameters.AddWithValue(p, v is byte ? (object)(short)(byte)v : v ?? DBNull.Value);
                        return "@" + p;
                    };
                    Func<string> where = () => string.Join(" AND ", key.Select(k =>
                        "\"" + k + "\" = " + param(row[t.Columns[k], DataRowVersion.Original])));

                    if (row.RowState == DataRowState.Added)
                    {
                        // Like an identity column in T-SQL, a serial column takes the database's value.
                        var set = map.Where(m => row[m.Value] != DBNull.Value && !identity.Contains(m.Key)).ToList();
                        cmd.CommandText = set.Count == 0
                            ? "INSERT INTO " + table + " DEFAULT VALUES RETURNING *"
                            : "INSERT INTO " + table + " (" + string.Join(", ", set.Select(m => "\"" + m.Key + "\"")) +
                              ") VALUES (" + string.Join(", ", set.Select(m => param(row[m.Value]))) + ") RETURNING *";
                        using (var r = cmd.ExecuteReader())
                        {
                            r.Read();
                            // Values the database chose (serial keys, defaults) go back into the row.
                            for (int f = 0; f < r.FieldCount; f++)
                                if (t.Columns.Contains(r.GetName(f)))
                                {
                                    DataColumn col = t.Columns[r.GetName(f)];
                                    bool ro = col.ReadOnly;
                                    col.ReadOnly = false;
                                    row[col] = Value(r.GetValue(f), r.GetName(f));
                                    col.ReadOnly = ro;
                                }
                        }
                        n++;
                        continue;
                    }
                    if (row.RowState == DataRowState.Modified)
                        cmd.CommandText = "UPDATE " + table + " SET " +
                            string.Join(", ", map.Select(m => "\"" + m.Key + "\" = " + param(row[m.Value]))) + " WHERE " + where();
                    else
                        cmd.CommandText = "DELETE FROM " + table + " WHERE " + where();
                    int done = cmd.ExecuteNonQuery();
                    if (done == 0)
                        throw new DBConcurrencyException("Vrstice v tabeli " + table + " ni več v bazi.");
                    n += done;
                }
            }
            return n;
        }
    }
}
