/*
 * Manages communication port records for main board, branch board, inverter, scale, signal and
 * flow meter ports, with list, add, edit and delete through GetDb. The TYPE_ constants equal the
 * positions of the matching labels in COM_TYPE, so a ComType value can index that list. ToDelete
 * removes a row unconditionally, and CanDel is the separate check that searches the tables
 * referring to a port id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SqlSugar;
using LineData.Models;

namespace LineData
{
	/// <summary>
	/// 串口
	/// </summary>
	public class ComData : DataBase
	{
		/// <summary>
		/// Each ComType code equals the index of its label in COM_TYPE. For example, TYPE_BRANCH 1
		/// maps to "分板".
		/// </summary>
		public const int TYPE_MAIN = 0;
		public const int TYPE_BRANCH = 1;
		public const int TYPE_INVERTER = 2;
		public const int TYPE_SCALE = 3;
		public const int TYPE_SIGNAL = 4;
		public const int TYPE_FLOW = 5;

		public const int SCALE_KL = 0;
		public const int SCALE_TLD = 1;

		public const int INVERTER_SMS = 0;  //三能(汇能)
		public const int INVERTER_DFS = 1;  //德丰社

		public const int STYLE_SERIAL = 0;  //串口
		public const int STYLE_NET = 1;  //网口

		public static readonly List<string> COM_TYPE = new List<string>{ "主板", "分板", "变频器", "称重", "信号", "流量计" };

		/// <summary>
		/// 获取列表
		/// </summary>
		/// <returns></returns>
		public static List<ComModel> GetList()
	    {
		    var db = GetDb();
			// The sort column is named as a string, so renaming No on the model would not be
			// caught at compile time.
			return db.Queryable<ComModel>().OrderBy("No").ToList();
	    }

		/// <summary>
		/// 根据类型获取
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static List<ComModel> GetList(int type)
	    {
		    var db = GetDb();
		    // Uses the same ordering, limited to one ComType. For example, passing 2 returns the
		    // inverter ports.
		    return db.Queryable<ComModel>().Where(t => t.ComType == type).OrderBy("No").ToList();
	    }

		/// <summary>
		/// 判断编号是否已存在
		/// </summary>
		/// <param name="id"></param>
		/// <param name="no"></param>
		/// <returns></returns>
		public static bool IsNoExist(int id, int no)
	    {
		    var db = GetDb();
		    // The argument order is (id, no), the reverse of BranchGroupData.ExistNo. Rows with
		    // this id are left out, so editing a port that keeps its own number passes.
		    return db.Queryable<ComModel>().Where(t => t.Id != id).Where(t => t.No == no).Count() > 0;
	    }

		/// <summary>
		/// 增加
		/// </summary>
		/// <param name="data"></param>
		public static void ToAdd(ComModel data)
	    {
		    var db = GetDb();
		    db.Insertable(data).ExecuteCommand();
	    }

		/// <summary>
		/// 编辑
		/// </summary>
		/// <param name="data"></param>
		public static void ToEdit(ComModel data)
	    {
		    var db = GetDb();
		    db.Updateable(data).ExecuteCommand();
	    }

		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="id"></param>
		public static void ToDelete(int id)
	    {
		    var db = GetDb();
		    db.Deleteable<ComModel>().Where(t => t.Id == id).ExecuteCommand();
		}

		/// <summary>
		/// 判断是否可删
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <returns></returns>
	    public static bool CanDel(int id, int type)
	    {
		    var db = GetDb();
			
			// IndexOf("分板") is 1, the same as TYPE_BRANCH. A branch board therefore counts as in
			// use only when some branch names it as BoardId.
			if (type == COM_TYPE.IndexOf("分板"))
		    {
			    if (db.Queryable<BranchModel>().Where(t => t.BoardId == id).Count() > 0)
			    {
				    return false;
			    }
			}
		    else
		    {
			    // Every other type is checked against all port columns of tank, ascent, ferment,
			    // dosing and tower rows, whatever kind the port is. The first table with a match
			    // returns false.
			    if (db.Queryable<TankModel>().Where(t => t.WaterInverterId == id || t.StirInverterId == id || t.InverterId == id || t.MainId == id
				    || t.FlowId == id || t.ScaleId == id).Count() > 0)
			    {
				    return false;
			    }

			    if (db.Queryable<AscentModel>().Where(t => t.WaterInverterId == id || t.InverterId == id || t.MainId == id
				    || t.ScaleId == id).Count() > 0)
			    {
				    return false;
			    }

			    if (db.Queryable<FermentModel>().Where(t => t.WaterInverterId == id || t.InverterId == id || t.MainId == id)
				    .Count() > 0)
			    {
				    return false;
			    }

				if (db.Queryable<DosingModel>().Where(t => t.InverterId == id || t.MainId == id).Count() > 0)
			    {
				    return false;
			    }

			    if (db.Queryable<TowerModel>().Where(t => t.SignalId == id || t.MainId == id)
				    .Count() > 0)
			    {
				    return false;
			    }
			}

		    // Reached only when no checked table refers to the id.
		    return true;
	    }
    }
}
