// Stand-in for the SqlSugar ORM (not served by any registry here), written from LineData's calls: insert, update and delete.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SqlSugar
{
    /// <summary>
    /// Inserts all mapped columns but the identity, in one transaction; the objects are not changed.
    /// </summary>
    internal class Insertable<T> : IInsertable<T>
    {
        private readonly string cs;
        private readonly List<T> items;

        public Insertable(string cs, List<T> items) { this.cs = cs; this.items = items; }

        public int ExecuteCommand() => items.Count == 0 ? 0 : Sqlite.Run(cs, c => Sqlite.Insert(c, items));

        public int ExecuteReturnIdentity() => Sqlite.Run(cs, c =>
        {
            Sqlite.Insert(c, items);
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "SELECT last_insert_rowid()";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        });
    }

    /// <summary>
    /// Without Where, entities are written by their primary key, every column or the UpdateColumns.
    /// With Where, the matching rows get the SetColumns (evaluated on each old row), the dictionary's
    /// values or the entity's values, and are written back by rowid.
    /// </summary>
    internal class Updateable<T> : IUpdateable<T>
    {
        private readonly string cs;
        private readonly Table table = Table.Of(typeof(T));
        private readonly List<T> entities;
        private readonly Dictionary<string, object> values;
        private readonly List<Func<T, bool>> wheres = new List<Func<T, bool>>();
        private readonly List<KeyValuePair<Column, Func<T, object>>> sets = new List<KeyValuePair<Column, Func<T, object>>>();
        private List<Column> columns;

        public Updateable(string cs, List<T> entities, Dictionary<string, object> values)
        {
            this.cs = cs;
            this.entities = entities;
            this.values = values;
        }

        public IUpdateable<T> Where(Expression<Func<T, bool>> expression)
        {
            wheres.Add(expression.Compile());
            return this;
        }

        /// <summary>
        /// t => new T { A = expr, ... }
        /// </summary>
        public IUpdateable<T> SetColumns(Expression<Func<T, T>> columns)
        {
            foreach (MemberAssignment b in ((MemberInitExpression)columns.Body).Bindings)
            {
                Set(b.Member.Name, b.Expression, columns.Parameters[0]);
            }
            return this;
        }

        /// <summary>
        /// t => t.A == expr assigns expr to A.
        /// </summary>
        public IUpdateable<T> SetColumns(Expression<Func<T, bool>> column)
        {
            var assign = (BinaryExpression)column.Body;
            Set(((MemberExpression)assign.Left).Member.Name, assign.Right, column.Parameters[0]);
            return this;
        }

        /// <summary>
        /// t => new { t.A, t.B }
        /// </summary>
        public IUpdateable<T> UpdateColumns(Expression<Func<T, object>> columns)
        {
            this.columns = ((NewExpression)columns.Body).Arguments.Select(a => table.Get(((MemberExpression)a).Member.Name)).ToList();
            return this;
        }

        public int ExecuteCommand() => Sqlite.Run(cs, conn => Sqlite.InTransaction(conn, () =>
        {
            var cols = columns ?? table.Columns.Where(c => !c.IsKey).ToList();
            if (entities != null && wheres.Count == 0)
            {
                var key = table.Key;
                return entities.Sum(e => Sqlite.Update(conn, table, cols, cols.Select(c => c.Prop.GetValue(e)), Sqlite.Quote(key.Name), key.Prop.GetValue(e)));
            }
            var assign = sets.Count > 0 ? sets
                : values != null ? values.Select(v => new KeyValuePair<Column, Func<T, object>>(table.Get(v.Key), _ => v.Value)).ToList()
                : cols.Select(c => new KeyValuePair<Column, Func<T, object>>(c, _ => c.Prop.GetValue(entities[0]))).ToList();
            var setCols = assign.Select(a => a.Key).ToList();
            return Sqlite.Load<T>(conn).Where(r => wheres.All(w => w(r.Value)))
                .Sum(r => Sqlite.Update(conn, table, setCols, assign.Select(a => a.Value(r.Value)).ToList(), "rowid", r.Key));
        }));

        private void Set(string name, Expression value, ParameterExpression row)
        {
            var get = Expression.Lambda<Func<T, object>>(Expression.Convert(value, typeof(object)), row).Compile();
            sets.Add(new KeyValuePair<Column, Func<T, object>>(table.Get(name), get));
        }
    }

    /// <summary>
    /// Without Where every row goes.
    /// </summary>
    internal class Deleteable<T> : IDeleteable<T>
    {
        private readonly string cs;
        private readonly List<Func<T, bool>> wheres = new List<Func<T, bool>>();

        public Deleteable(string cs) { this.cs = cs; }

        public IDeleteable<T> Where(Expression<Func<T, bool>> expression)
        {
            wheres.Add(expression.Compile());
            return this;
        }

        public int ExecuteCommand() => Sqlite.Run(cs, conn =>
        {
            var name = Sqlite.Quote(Table.Of(typeof(T)).Name);
            if (wheres.Count == 0)
            {
                return Sqlite.Execute(conn, $"DELETE FROM {name}");
            }
            return Sqlite.InTransaction(conn, () => Sqlite.Load<T>(conn).Where(r => wheres.All(w => w(r.Value)))
                .Sum(r => Sqlite.Execute(conn, $"DELETE FROM {name} WHERE rowid = @p0", r.Key)));
        });
    }
}
