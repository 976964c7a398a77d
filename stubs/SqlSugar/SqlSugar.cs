// Stand-in for the SqlSugar ORM (not served by any registry here), written from LineData's calls: the client and its public types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SqlSugar
{
    public enum DbType { Sqlite }

    public enum InitKeyType { Attribute }

    public enum OrderByType { Asc, Desc }

    public enum JoinType { Inner, Left }

    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }
        public DbType DbType { get; set; }
        public bool IsAutoCloseConnection { get; set; }
        public InitKeyType InitKeyType { get; set; }
    }

    /// <summary>
    /// Table name of an entity; a derived class's own attribute wins over its base class's.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class SugarTable : Attribute
    {
        public SugarTable(string tableName) { TableName = tableName; }
        public string TableName { get; }
    }

    /// <summary>
    /// Column options; the column is named after the property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsIgnore { get; set; }
        public bool IsNullable { get; set; }
        public string ColumnDataType { get; set; }
        public string ColumnDescription { get; set; }
    }

    public class SugarParameter
    {
        public SugarParameter(string name, object value) { ParameterName = name; Value = value; }
        public string ParameterName { get; }
        public object Value { get; }
    }

    /// <summary>
    /// Only appears inside a join lambda: (w, t) => new JoinQueryInfos(JoinType.Left, condition).
    /// </summary>
    public class JoinQueryInfos
    {
        public JoinQueryInfos(JoinType joinType, bool whereExpression) { }
    }

    public static class SqlFunc
    {
        public static string MergeString(string value1, string value2) => value1 + value2;
    }

    /// <summary>
    /// A cheap client over one SQLite file; every operation opens and closes its own connection.
    /// </summary>
    public class SqlSugarClient
    {
        private readonly string cs;

        public SqlSugarClient(ConnectionConfig config)
        {
            // Only the connection string is read. DbType, IsAutoCloseConnection and InitKeyType
            // are ignored, and the client always talks to SQLite through Mono.Data.Sqlite, whereas
            // SqlSugar chooses its provider from DbType.
            cs = config.ConnectionString;
            CodeFirst = new CodeFirstProvider(cs);
            Ado = new AdoProvider(cs);
        }

        public CodeFirstProvider CodeFirst { get; }
        public AdoProvider Ado { get; }

        /// <summary>
        /// The rows of a query come from reading the whole table through Sqlite.Load, whereas
        /// SqlSugar turns the query's expressions into SQL.
        /// </summary>
        public ISugarQueryable<T> Queryable<T>() => new Query<T>(() => Sqlite.Run(cs, c => Sqlite.Load<T>(c)).Select(r => r.Value).ToList());

        public ISugarQueryable<T, T2> Queryable<T, T2>(Expression<Func<T, T2, JoinQueryInfos>> join)
        {
            var info = (NewExpression)join.Body;
            return new JoinQuery<T, T2>(cs, Expression.Lambda(info.Arguments[1], join.Parameters), (JoinType)((ConstantExpression)info.Arguments[0]).Value);
        }

        public ISugarQueryable<T, T2> Queryable<T, T2>(Expression<Func<T, T2, bool>> join) => new JoinQuery<T, T2>(cs, join, JoinType.Inner);

        public IInsertable<T> Insertable<T>(T item) => new Insertable<T>(cs, new List<T> { item });
        public IInsertable<T> Insertable<T>(List<T> items) => new Insertable<T>(cs, items);

        public IUpdateable<T> Updateable<T>() where T : class, new() => new Updateable<T>(cs, null, null);
        public IUpdateable<T> Updateable<T>(T item) => new Updateable<T>(cs, new List<T> { item }, null);
        public IUpdateable<T> Updateable<T>(List<T> items) => new Updateable<T>(cs, items, null);
        public IUpdateable<T> Updateable<T>(Dictionary<string, object> columns) where T : class, new() => new Updateable<T>(cs, null, columns);

        public IDeleteable<T> Deleteable<T>() where T : class, new() => new Deleteable<T>(cs);
    }

    public class CodeFirstProvider
    {
        private readonly string cs;
        internal CodeFirstProvider(string cs) { this.cs = cs; }

        /// <summary>
        /// Creates each missing table and adds the columns an older file lacks; never drops or alters.
        /// </summary>
        public void InitTables(params Type[] entityTypes)
        {
            Sqlite.Run(cs, c => { foreach (var type in entityTypes) Sqlite.CreateOrAlter(c, Table.Of(type)); return 0; });
        }
    }

    public class AdoProvider
    {
        private readonly string cs;
        internal AdoProvider(string cs) { this.cs = cs; }

        /// <summary>
        /// Runs the SQL as it is given, with its parameters bound by name.
        /// </summary>
        public int ExecuteCommand(string sql, params SugarParameter[] parameters) => Sqlite.Run(cs, c => Sqlite.Execute(c, sql, parameters));
        public int ExecuteCommand(string sql, List<SugarParameter> parameters) => ExecuteCommand(sql, parameters.ToArray());
    }

    public interface ISugarQueryable<T>
    {
        ISugarQueryable<T> Where(Expression<Func<T, bool>> expression);
        ISugarQueryable<T> OrderBy(string orderFields);
        ISugarQueryable<T> OrderBy(Expression<Func<T, object>> expression, OrderByType type = OrderByType.Asc);
        ISugarQueryable<T> Distinct();
        ISugarQueryable<T> Take(int num);
        ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> expression);
        ISugarQueryable<TResult> Select<TResult>();
        T First();
        List<T> ToList();
        int Count();
        TResult Max<TResult>(Expression<Func<T, TResult>> expression);
        List<T> ToPageList(int pageNumber, int pageSize);
        List<T> ToPageList(int pageNumber, int pageSize, ref int totalNumber);
        Dictionary<string, object> ToDictionary(Expression<Func<T, object>> key, Expression<Func<T, object>> value);
    }

    public interface ISugarQueryable<T, T2>
    {
        ISugarQueryable<T, T2> Where(Expression<Func<T, T2, bool>> expression);
        ISugarQueryable<T, T2> OrderBy(Expression<Func<T, T2, object>> expression, OrderByType type = OrderByType.Asc);
        ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, TResult>> expression);
        T First();
        List<T> ToList();
    }

    public interface IInsertable<T>
    {
        int ExecuteCommand();
        int ExecuteReturnIdentity();
    }

    public interface IUpdateable<T>
    {
        IUpdateable<T> Where(Expression<Func<T, bool>> expression);
        IUpdateable<T> SetColumns(Expression<Func<T, T>> columns);
        IUpdateable<T> SetColumns(Expression<Func<T, bool>> column);
        IUpdateable<T> UpdateColumns(Expression<Func<T, object>> columns);
        int ExecuteCommand();
    }

    public interface IDeleteable<T>
    {
        IDeleteable<T> Where(Expression<Func<T, bool>> expression);
        int ExecuteCommand();
    }
}
