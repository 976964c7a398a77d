// TEMPORARY compile scaffold, to be replaced by the working stand-in.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
namespace SqlSugar {
public enum DbType { Sqlite }
public enum InitKeyType { Attribute }
public enum OrderByType { Asc, Desc }
public class ConnectionConfig { public string ConnectionString {get;set;} public DbType DbType {get;set;} public bool IsAutoCloseConnection {get;set;} public InitKeyType InitKeyType {get;set;} }
[AttributeUsage(AttributeTargets.Property)] public class SugarColumn : Attribute { public bool IsNullable {get;set;} public string ColumnDescription {get;set;} public bool IsPrimaryKey {get;set;} public bool IsIdentity {get;set;} public bool IsIgnore {get;set;} public string ColumnDataType {get;set;} public int Length {get;set;} public string ColumnName {get;set;} }
[AttributeUsage(AttributeTargets.Class)] public class SugarTable : Attribute { public SugarTable(string n){} }
public class SqlSugarClient { public SqlSugarClient(ConnectionConfig c){}
 public CodeFirstProvider CodeFirst => null; public AdoProvider Ado => null;
 public ISugarQueryable<T> Queryable<T>() => null; public ISugarQueryable<T,T2> Queryable<T,T2>(Expression<Func<T,T2,JoinQueryInfos>> j) => null; public ISugarQueryable<T,T2> Queryable<T,T2>(Expression<Func<T,T2,bool>> j) => null; public IUpdateable<T> Updateable<T>(Dictionary<string,object> d) where T: class, new() => null;
 public IInsertable<T> Insertable<T>(T o) => null; public IInsertable<T> Insertable<T>(List<T> o) => null;
 public IUpdateable<T> Updateable<T>(T o) => null; public IUpdateable<T> Updateable<T>() where T: class, new() => null; public IUpdateable<T> Updateable<T>(List<T> o) => null;
 public IDeleteable<T> Deleteable<T>() where T: class, new() => null; public IDeleteable<T> Deleteable<T>(T o) where T: class, new() => null;
}
public class CodeFirstProvider { public void InitTables(params Type[] t){} }
public class AdoProvider { public int ExecuteCommand(string sql, object p = null) => 0; }
public class SugarParameter { public SugarParameter(string n, object v){} }
public interface ISugarQueryable<T> { ISugarQueryable<T> Where(Expression<Func<T,bool>> e); ISugarQueryable<T> OrderBy(string s); ISugarQueryable<T> OrderBy(Expression<Func<T,object>> e, OrderByType t = OrderByType.Asc);
 T First(); List<T> ToList(); int Count(); TR Max<TR>(Expression<Func<T,TR>> e); ISugarQueryable<TR> Select<TR>(Expression<Func<T,TR>> e); ISugarQueryable<TR> Select<TR>(); ISugarQueryable<T> Distinct(); ISugarQueryable<T> Take(int n);
 List<T> ToPageList(int p, int s); List<T> ToPageList(int p, int s, ref int c); Dictionary<string, object> ToDictionary(Expression<Func<T,object>> k, Expression<Func<T,object>> v); bool Any(); }
public interface ISugarQueryable<T,T2> { ISugarQueryable<T,T2> Where(Expression<Func<T,T2,bool>> e); ISugarQueryable<T,T2> OrderBy(Expression<Func<T,T2,object>> e, OrderByType t = OrderByType.Asc); ISugarQueryable<TR> Select<TR>(Expression<Func<T,T2,TR>> e); List<T> ToList(); T First(); }
public interface IInsertable<T> { int ExecuteCommand(); int ExecuteReturnIdentity(); }
public interface IUpdateable<T> { int ExecuteCommand(); IUpdateable<T> SetColumns(Expression<Func<T,T>> e); IUpdateable<T> SetColumns(Expression<Func<T,bool>> e); IUpdateable<T> Where(Expression<Func<T,bool>> e); IUpdateable<T> UpdateColumns(Expression<Func<T,object>> e); IUpdateable<T> IgnoreColumns(Expression<Func<T,object>> e); }
public interface IDeleteable<T> { int ExecuteCommand(); IDeleteable<T> Where(Expression<Func<T,bool>> e); }
}
namespace SqlSugar {
public enum JoinType { Left, Inner }
public class JoinQueryInfos { public JoinQueryInfos(params object[] o){} }
public static class SqlFunc { public static string MergeString(string a, string b) => a+b; }
public partial class SqlSugarClient2 {}
}
