// Stand-in for the SqlSugar ORM (not served by any registry here), written from LineData's calls: queries, evaluated in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace SqlSugar
{
    /// <summary>
    /// A query over rows in database order: the Where calls are ANDed, the OrderBy calls add keys.
    /// </summary>
    internal class Query<T> : ISugarQueryable<T>
    {
        private readonly Func<List<T>> source;
        private readonly List<Func<T, bool>> wheres = new List<Func<T, bool>>();
        private readonly List<KeyValuePair<Func<T, object>, bool>> orders = new List<KeyValuePair<Func<T, object>, bool>>();
        private bool distinct;
        private int take = -1;

        public Query(Func<List<T>> source) { this.source = source; }

        public ISugarQueryable<T> Where(Expression<Func<T, bool>> expression)
        {
            // The predicate is compiled and run in memory on each row that source returns, and
            // every Where added must hold for a row to pass; SqlSugar instead translates the
            // expression into the SQL WHERE clause that the database runs.
            wheres.Add(expression.Compile());
            return this;
        }

        public ISugarQueryable<T> OrderBy(string orderFields)
        {
            // Each comma-separated part is read as a column name of T followed by an optional desc
            // in any case, so "No desc, Id" sorts by No descending, then by Id ascending, and
            // words after the second are ignored; SqlSugar puts this string into the SQL ORDER BY
            // as it stands, so there it may hold any SQL expression.
            foreach (var field in orderFields.Split(','))
            {
                var words = field.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var col = Table.Of(typeof(T)).Get(words[0]);
                orders.Add(new KeyValuePair<Func<T, object>, bool>(t => col.Prop.GetValue(t), words.Length > 1 && words[1].ToLower() == "desc"));
            }
            return this;
        }

        public ISugarQueryable<T> OrderBy(Expression<Func<T, object>> expression, OrderByType type = OrderByType.Asc)
        {
            orders.Add(new KeyValuePair<Func<T, object>, bool>(expression.Compile(), type == OrderByType.Desc));
            return this;
        }

        public ISugarQueryable<T> Distinct()
        {
            distinct = true;
            return this;
        }

        public ISugarQueryable<T> Take(int num)
        {
            take = num;
            return this;
        }

        public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> expression)
        {
            var select = expression.Compile();
            return new Query<TResult>(() => Run().Select(select).ToList());
        }

        /// <summary>
        /// Maps each row to TResult by column name.
        /// </summary>
        public ISugarQueryable<TResult> Select<TResult>()
        {
            var cols = Table.Of(typeof(TResult)).Columns;
            return new Query<TResult>(() => Run().Select(row => row is TResult same ? same : Copy<TResult>(row, cols)).ToList());
        }

        public T First() => Run().FirstOrDefault();

        public List<T> ToList() => Run().ToList();

        public int Count() => Run().Count();

        /// <summary>
        /// The default value (0) when there are no rows.
        /// </summary>
        public TResult Max<TResult>(Expression<Func<T, TResult>> expression)
        {
            var values = Run().Select(expression.Compile()).ToList();
            return values.Count == 0 ? default(TResult) : values.Aggregate((a, b) => SqlOrder.Instance.Compare(a, b) >= 0 ? a : b);
        }

        public List<T> ToPageList(int pageNumber, int pageSize)
        {
            int total = 0;
            return ToPageList(pageNumber, pageSize, ref total);
        }

        /// <summary>
        /// Pages start at 1; totalNumber gets the number of rows on all pages.
        /// </summary>
        public List<T> ToPageList(int pageNumber, int pageSize, ref int totalNumber)
        {
            var all = Run().ToList();
            totalNumber = all.Count;
            return all.Skip((Math.Max(pageNumber, 1) - 1) * pageSize).Take(pageSize).ToList();
        }

        public Dictionary<string, object> ToDictionary(Expression<Func<T, object>> key, Expression<Func<T, object>> value)
        {
            Func<T, object> k = key.Compile(), v = value.Compile();
            var result = new Dictionary<string, object>();
            foreach (var row in Run())
            {
                result[k(row)?.ToString()] = v(row);
            }
            return result;
        }

        private IEnumerable<T> Run()
        {
            var rows = SqlOrder.Sort(source().Where(row => wheres.All(w => w(row))), orders);
            if (distinct)
            {
                var cols = Table.Of(typeof(T)).Columns;
                rows = rows.GroupBy(row => cols.Count == 0 ? (object)row : string.Join("\u001f", cols.Select(c => Convert.ToString(c.Prop.GetValue(row), CultureInfo.InvariantCulture))))
                    .Select(g => g.First());
            }
            return take >= 0 ? rows.Take(take) : rows;
        }

        private static TResult Copy<TResult>(T row, List<Column> cols)
        {
            var result = (TResult)Activator.CreateInstance(typeof(TResult));
            foreach (var col in cols)
            {
                var from = typeof(T).GetProperty(col.Name);
                if (from != null) col.Prop.SetValue(result, from.GetValue(row));
            }
            return result;
        }
    }

    /// <summary>
    /// A join: pairs in rowid order of T, then of T2. A left-join miss pairs the row with null, and a
    /// member of the missing side reads as its default value (SQL gives NULL there).
    /// </summary>
    internal class JoinQuery<T, T2> : ISugarQueryable<T, T2>
    {
        private readonly string cs;
        private readonly Func<T, T2, bool> on;
        private readonly JoinType type;
        private readonly List<Func<T, T2, bool>> wheres = new List<Func<T, T2, bool>>();
        private readonly List<KeyValuePair<Func<Tuple<T, T2>, object>, bool>> orders = new List<KeyValuePair<Func<Tuple<T, T2>, object>, bool>>();

        public JoinQuery(string cs, LambdaExpression on, JoinType type)
        {
            this.cs = cs;
            this.on = Compile<Func<T, T2, bool>>(on);
            this.type = type;
        }

        public ISugarQueryable<T, T2> Where(Expression<Func<T, T2, bool>> expression)
        {
            wheres.Add(Compile<Func<T, T2, bool>>(expression));
            return this;
        }

        public ISugarQueryable<T, T2> OrderBy(Expression<Func<T, T2, object>> expression, OrderByType type = OrderByType.Asc)
        {
            var key = Compile<Func<T, T2, object>>(expression);
            orders.Add(new KeyValuePair<Func<Tuple<T, T2>, object>, bool>(p => key(p.Item1, p.Item2), type == OrderByType.Desc));
            return this;
        }

        public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, TResult>> expression)
        {
            var select = Compile<Func<T, T2, TResult>>(expression);
            return new Query<TResult>(() => Run().Select(p => select(p.Item1, p.Item2)).ToList());
        }

        public T First() => Run().Select(p => p.Item1).FirstOrDefault();

        public List<T> ToList() => Run().Select(p => p.Item1).ToList();

        private IEnumerable<Tuple<T, T2>> Run()
        {
            // Both tables are read through one Sqlite.Run call and joined here in memory by
            // testing the compiled on-condition for every pair of rows, so the work grows with the
            // product of the two row counts; SqlSugar sends the join to the database as SQL.
            var tables = Sqlite.Run(cs, c => Tuple.Create(Sqlite.Load<T>(c), Sqlite.Load<T2>(c)));
            var pairs = new List<Tuple<T, T2>>();
            foreach (var w in tables.Item1)
            {
                var matches = tables.Item2.Where(t => on(w.Value, t.Value)).Select(t => Tuple.Create(w.Value, t.Value)).ToList();
                if (matches.Count == 0 && type == JoinType.Left)
                {
                    matches.Add(Tuple.Create(w.Value, default(T2)));
                }
                pairs.AddRange(matches);
            }
            return SqlOrder.Sort(pairs.Where(p => wheres.All(f => f(p.Item1, p.Item2))), orders);
        }

        private static D Compile<D>(LambdaExpression e) => Expression.Lambda<D>(new NullSafe(e.Parameters[1]).Visit(e.Body), e.Parameters).Compile();

        /// <summary>
        /// Rewrites t.M to (t == null ? default : t.M) for the joined side t.
        /// </summary>
        private class NullSafe : ExpressionVisitor
        {
            private readonly ParameterExpression side;
            public NullSafe(ParameterExpression side) { this.side = side; }

            protected override Expression VisitMember(MemberExpression node) => node.Expression == side
                ? Expression.Condition(Expression.Equal(side, Expression.Constant(null, side.Type)), Expression.Default(node.Type), node)
                : base.VisitMember(node);
        }
    }

    /// <summary>
    /// SQLite's order: NULL first, text by ordinal (BINARY); a stable sort.
    /// </summary>
    internal class SqlOrder : IComparer<object>
    {
        public static readonly SqlOrder Instance = new SqlOrder();

        public int Compare(object x, object y)
        {
            if (x == null || y == null) return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            if (x is string a && y is string b) return string.CompareOrdinal(a, b);
            return Comparer<object>.Default.Compare(x, y);
        }

        public static IEnumerable<R> Sort<R>(IEnumerable<R> rows, List<KeyValuePair<Func<R, object>, bool>> keys)
        {
            IOrderedEnumerable<R> sorted = null;
            foreach (var key in keys)
            {
                sorted = sorted == null
                    ? (key.Value ? rows.OrderByDescending(key.Key, Instance) : rows.OrderBy(key.Key, Instance))
                    : (key.Value ? sorted.ThenByDescending(key.Key, Instance) : sorted.ThenBy(key.Key, Instance));
            }
            return sorted ?? rows;
        }
    }
}
