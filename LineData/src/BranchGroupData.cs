/*
 * Reads and writes branch group rows through the SqlSugar client returned by GetDb. GetList
 * left-joins each group to its tank group to fill TankGroupNo, sorted by No. AddOne and EditOne
 * first derive TankGroupId from LinkStatus: 0 takes MainGroupId, and any other value takes
 * ReserveGroupId. In the linked case they also reset every row whose MainGroupId equals that
 * ReserveGroupId, before the row itself is written. HasRelation reports whether any branch still
 * refers to a group, and DeleteOne does no such check itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SqlSugar;
using LineData.Models;

namespace LineData
{
	public class BranchGroupData : DataBase
	{
		/// <summary>
		/// 获取列表
		/// </summary>
		/// <returns></returns>
	    public static List<BranchGroupModel> GetList()
	    {
		    // The join is a left join, so groups whose TankGroupId matches no tank group still
		    // appear in the list.
		    var db = GetDb();
			return db.Queryable<BranchGroupModel, TankGroupModel>((w, t) => new JoinQueryInfos(JoinType.Left,
				w.TankGroupId == t.Id))
				.OrderBy((w, t) => w.No)
				.Select<BranchGroupModel>((w, t) => new BranchGroupModel()
				{
					Id = w.Id,
					No = w.No,
					TankGroupId = w.TankGroupId,
					TankGroupNo = t.No,
					MainGroupId = w.MainGroupId,
					ReserveGroupId = w.ReserveGroupId,
					MainId = w.MainId,
					InNum = w.InNum,
					PushNum = w.PushNum,
					LinkStatus = w.LinkStatus,
					LinkLen = w.LinkLen,
					LinkInNum = w.LinkInNum,
					LinkPushNum = w.LinkPushNum,
					LinkLoopNum = w.LinkLoopNum,
					LinkInNum2 = w.LinkInNum2,
					LinkPushNum2 = w.LinkPushNum2,
					LinkLoopNum2 = w.LinkLoopNum2
				})
				.ToList();
	    }

		/// <summary>
		/// 获取单个
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
	    public static BranchGroupModel GetOne(int id)
	    {
		    return GetDb().Queryable<BranchGroupModel>().Where(t => t.Id == id).First();
	    }

		/// <summary>
		/// 是否有相同编号
		/// </summary>
		/// <param name="no"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool ExistNo(int no, int id)
	    {
		    // Rows with the given id are excluded, so an edited record that keeps its own number
		    // is not reported as a duplicate.
		    return GetDb().Queryable<BranchGroupModel>().Where(t => t.Id != id).Where(t => t.No == no).Count() > 0;
	    }

		/// <summary>
		/// 增加
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static int AddOne(BranchGroupModel data)
	    {
		    var db = GetDb();
		    // Example: with MainGroupId 3, ReserveGroupId 5 and LinkStatus 1, TankGroupId becomes
		    // 5 and the reset below runs. With LinkStatus 0, TankGroupId becomes 3 and no other
		    // row changes.
		    if (data.LinkStatus == 0)
		    {
			    data.TankGroupId = data.MainGroupId;
		    }
		    else
		    {
			    data.TankGroupId = data.ReserveGroupId;

				//将支流管组其他绑定为主流管组的支管组unlink

				var updateBranchGroup = db.Updateable<BranchGroupModel>(new Dictionary<string, object>()
			    {
					{"TankGroupId", data.ReserveGroupId },
					{"LinkStatus", 0 }
			    });
			    // Every row whose main group is the reserve group gets TankGroupId set to that
			    // group and LinkStatus set to 0. This runs before the insert, so the new row is
			    // not affected.
			    updateBranchGroup.Where(t => t.MainGroupId == data.ReserveGroupId).ExecuteCommand();
		    }

		    // Returns the identity value generated for the inserted row.
		    return db.Insertable<BranchGroupModel>(data).ExecuteReturnIdentity();
	    }

		/// <summary>
		/// 编辑
		/// </summary>
		/// <param name="data"></param>
		public static void EditOne(BranchGroupModel data)
	    {
		    var db = GetDb();
			if (data.LinkStatus == 0)
		    {
			    data.TankGroupId = data.MainGroupId;
		    }
		    else
		    {
			    data.TankGroupId = data.ReserveGroupId;

			    //将支流管组其他绑定为主流管组的支管组unlink

			    var updateBranchGroup = db.Updateable<BranchGroupModel>(new Dictionary<string, object>()
			    {
				    { "TankGroupId", data.ReserveGroupId },
				    { "LinkStatus", 0 }
			    });

			    // This runs before the full update below, so if this row itself matches the
			    // filter, the values written next replace the reset.
			    updateBranchGroup.Where(t => t.MainGroupId == data.ReserveGroupId).ExecuteCommand();
		    }

		    // Writes every column of data to the row matched by its primary key.
		    db.Updateable<BranchGroupModel>(data).ExecuteCommand();
	    }

		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="id"></param>
		public static void DeleteOne(int id)
	    {
		    GetDb().Deleteable<BranchGroupModel>().Where(t => t.Id == id).ExecuteCommand();
		}

		/// <summary>
		/// 是否被支管关联
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool HasRelation(int id)
	    {
		    // Counts branches whose GroupId is this id, and any count above zero means the group
		    // is in use.
		    return GetDb().Queryable<BranchModel>().Where(t => t.GroupId == id).Count() > 0;
	    }
		
    }
}
