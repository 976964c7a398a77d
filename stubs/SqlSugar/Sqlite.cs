// Stand-in for the SqlSugar ORM (not served by any registry here), written from LineData's calls: table metadata and SQLite access.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace SqlSugar
{
    /// <summary>
    /// A mapped column: a public read/write property without IsIgnore, named after the property.
    /// </summary>
    internal class Column
    {
        public PropertyInfo Prop;
        public bool IsKey, IsIdentity;
        public string SqlType;
        public string Name => Prop.Name;
    }

    /// <summary>
    /// An entity's table and columns from [SugarTable] and [SugarColumn], cached per type.
    /// </summary>
    internal class Table
    {
        private static readonly ConcurrentDictionary<Type, Table> cache = new ConcurrentDictionary<Type, Table>();

        public string Name;
        public List<Column> Columns;
        public Column Key => Columns.First(c => c.IsKey);

        public static Table Of(Type type) => cache.GetOrAdd(type, t => new Table
        {
            Name = t.GetCustomAttribute<SugarTable>(true)?.TableName ?? t.Name,
            Columns = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                .Select(p => new { p, a = p.GetCustomAttribute<SugarColumn>(true) })
                .Where(x => x.a == null || !x.a.IsIgnore)
                .Select(x => new Column
                {
                    Prop = x.p,
                    IsKey = x.a?.IsPrimaryKey == true,
                    IsIdentity = x.a?.IsIdentity == true,
                    SqlType = x.a?.ColumnDataType ?? SqlTypeOf(x.p.PropertyType)
                }).ToList()
        });

        /// <summary>
        /// SQLite matches names without regard to case, and so does this (config has "value" after v61).
        /// </summary>
        public Column Find(string name) => Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

        public Column Get(string name) => Find(name) ?? throw new ArgumentException($"{Name} has no column {name}");

        private static string SqlTypeOf(Type type)
        {
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal)) return "REAL";
            if (type == typeof(DateTime)) return "DATETIME";
            if (type == typeof(string)) return "TEXT";
            return "INTEGER";
        }
    }

    /// <summary>
    /// The SQLite side: one connection per operation, all operations of the process one at a time.
    /// </summary>
    internal static class Sqlite
    {
        private static readonly object gate = new object();

        /// <summary>
        /// One process-wide lock makes every operation run one at a time, each on a fresh
        /// connection that is disposed when the work returns; SqlSugarClient itself takes no such
        /// lock.
        /// </summary>
        public static R Run<R>(string connectionString, Func<SqliteConnection, R> work)
        {
            lock (gate)
            using (var conn = new SqliteConnection(connectionString))
            {
                conn.Open();
                return work(conn);
            }
        }

        public static int InTransaction(SqliteConnection conn, Func<int> work)
        {
            using (var tx = conn.BeginTransaction())
            {
                int n = work();
                tx.Commit();
                return n;
            }
        }

        public static string Quote(string name) => "\"" + name + "\"";

        /// <summary>
        /// Values bind as @p0, @p1, ...; a SugarParameter binds under its own name.
        /// </summary>
        public static int Execute(SqliteConnection conn, string sql, params object[] values)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.Add(values[i] is SugarParameter p
                        ? new SqliteParameter(p.ParameterName, ToDb(p.Value))
                        : new SqliteParameter("@p" + i, ToDb(values[i])));
                }
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Every row of T's table with its rowid, in rowid order. A NULL column leaves the property at its default.
        /// </summary>
        public static List<KeyValuePair<long, T>> Load<T>(SqliteConnection conn)
        {
            var table = Table.Of(typeof(T));
            var rows = new List<KeyValuePair<long, T>>();
            using (var cmd = conn.CreateCommand())
            {
                // Every row is read with its rowid because Where conditions on updates and deletes
                // are compiled C# lambdas run on these loaded objects, not SQL as in SqlSugar;
                // matching rows are then written back by rowid.
                cmd.CommandText = $"SELECT rowid AS __rowid__, * FROM {Quote(table.Name)} ORDER BY rowid";
                using (var reader = cmd.ExecuteReader())
                {
                    var cols = Enumerable.Range(0, reader.FieldCount).Select(i => i == 0 ? null : table.Find(reader.GetName(i))).ToArray();
                    while (reader.Read())
                    {
                        var item = (T)Activator.CreateInstance(typeof(T));
                        for (int i = 1; i < cols.Length; i++)
                        {
                            if (cols[i] != null && !reader.IsDBNull(i))
                            {
                                cols[i].Prop.SetValue(item, FromDb(Read(reader, i), cols[i].Prop.PropertyType));
                            }
                        }
                        rows.Add(new KeyValuePair<long, T>(reader.GetInt64(0), item));
                    }
                }
            }
            return rows;
        }

        public static int Insert<T>(SqliteConnection conn, List<T> items)
        {
            var table = Table.Of(typeof(T));
            var cols = table.Columns.Where(c => !c.IsIdentity).ToList();
            var sql = $"INSERT INTO {Quote(table.Name)} ({string.Join(", ", cols.Select(c => Quote(c.Name)))}) VALUES ({string.Join(", ", cols.Select((c, i) => "@p" + i))})";
            return InTransaction(conn, () => items.Sum(item => Execute(conn, sql, cols.Select(c => c.Prop.GetValue(item)).ToArray())));
        }

        /// <summary>
        /// UPDATE one row, found by its key column or by "rowid".
        /// </summary>
        public static int Update(SqliteConnection conn, Table table, List<Column> cols, IEnumerable<object> values, string where, object whereValue)
        {
            var sets = string.Join(", ", cols.Select((c, i) => Quote(c.Name) + " = @p" + i));
            return Execute(conn, $"UPDATE {Quote(table.Name)} SET {sets} WHERE {where} = @p{cols.Count}", values.Concat(new[] { whereValue }).ToArray());
        }

        public static void CreateOrAlter(SqliteConnection conn, Table table)
        {
            var existing = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = $"PRAGMA table_info({Quote(table.Name)})";
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read()) existing.Add(reader.GetString(1));
                }
            }
            if (existing.Count == 0)
            {
                Execute(conn, $"CREATE TABLE {Quote(table.Name)} ({string.Join(", ", table.Columns.Select(Definition))})");
            }
            foreach (var col in table.Columns.Where(c => existing.Count > 0 && !existing.Contains(c.Name)))
            {
                Execute(conn, $"ALTER TABLE {Quote(table.Name)} ADD COLUMN {Definition(col)}");
            }
        }

        // Columns other than the key are left NULLable: SQLite cannot add a NOT NULL column to rows that exist.
        private static string Definition(Column c) => Quote(c.Name) + " "
            + (c.IsIdentity ? "INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL" : c.SqlType + (c.IsKey ? " NOT NULL PRIMARY KEY" : ""));

        private static object Read(SqliteDataReader reader, int i)
        {
            try
            {
                return reader.GetValue(i);
            }
            catch (FormatException)
            {
                return reader.GetString(i);
            }
        }

        private static object FromDb(object v, Type type)
        {
            var inv = CultureInfo.InvariantCulture;
            if (type.IsInstanceOfType(v)) return v;
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(v, inv));
            if (type == typeof(string)) return Convert.ToString(v, inv);
            if (type == typeof(DateTime)) return v is string s ? DateTime.Parse(s, inv) : Convert.ToDateTime(v, inv);
            if (type == typeof(bool)) return v is string b ? b == "1" || string.Equals(b, "true", StringComparison.OrdinalIgnoreCase) : Convert.ToInt64(v, inv) != 0;
            return Convert.ChangeType(v, type, inv);
        }

        private static object ToDb(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is bool b) return b ? 1L : 0L;
            if (v is Enum || v is uint) return Convert.ToInt64(v);
            return v;
        }
    }
}
