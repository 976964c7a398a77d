// 主机控制器的替身：命令 layout 在没有罐组的 line3.db 里写一条小线（主机自己的设置画面不在本项目中）。
using System;
using System.Collections.Generic;
using System.Linq;
using LineData;
using LineData.Models;

namespace LineHost
{
    /// <summary>
    /// 一条小线：罐组1（罐1、罐2），罐1接发酵罐与回水罐，塔1，分路组1的三条分路各两栏，一个饭单喂三条分路
    /// </summary>
    public static class Layout
    {
        public static void Write()
        {
            if (TankGroupData.GetList().Count > 0)
            {
                Console.WriteLine("{0} 已有罐组，不写入", DataManager.Filename);
                return;
            }
            int gid = TankGroupData.AddOne(new TankGroupModel { No = 1, IsMeal = true });
            // 罐1接发酵罐与回水罐，两个自动作业（制发酵水、测试）都能在它上面运行
            int fid = FermentData.ToAdd(new FermentModel { No = 1, ScaleId = 11, InSpeed = 40, WashWeight = 20 });
            int aid = AscentData.ToAdd(new AscentModel { No = 1, ScaleId = 21, LastWeight = 10 });
            var tanks = new List<int>();
            for (int i = 1; i <= 2; i++)
            {
                tanks.Add(TankData.ToAdd(new TankModel { No = i, GroupId = gid, ScaleId = i, MaxWeight = 500, LastWeight = 50, FermentId = i == 1 ? fid : 0, AscentId = i == 1 ? aid : 0 }));
            }
            int tower = TowerData.ToAdd(new TowerModel { No = 1, Status = TowerData.STATUS_OPEN });
            TowerData.UpdateTankRelation(tower, tanks);

            int bgid = BranchGroupData.AddOne(new BranchGroupModel { No = 1, MainGroupId = gid });
            var branches = new List<int>();
            for (int i = 1; i <= 3; i++)
            {
                var branch = new BranchModel { No = i, GroupId = bgid, MainLen = 2, FieldNum = 2, Birthday = BranchData.GetBirthday(60) };
                branch.FieldList.Add(new FieldInfo { No = 1, Num = 10, Birthday = BranchData.GetBirthday(60) });
                branch.FieldList.Add(new FieldInfo { No = 2, Num = 10, Birthday = BranchData.GetBirthday(60) });
                branches.Add(BranchData.AddOne(branch));
            }
            int start = (DateTime.Now.Hour * 60 + DateTime.Now.Minute + 2) % (24 * 60);
            int mealId = MealData.AddOne(new MealModel { TankGroupId = gid, StartTime = start, Stir = 1, Scale = 3, DayCount = 2, Status = 1 });
            MealData.UpdateBranchRelation(mealId, branches, branches.Select(t => 2).ToList(), branches.Select(t => 100).ToList());

            Console.WriteLine("{0}:", DataManager.Filename);
            Console.WriteLine("罐组1：罐1（秤1，接发酵罐1 秤11、回水罐1 秤21）、罐2（秤2），空罐 50 kg，最大 500 kg");
            Console.WriteLine("塔1：罐1、罐2");
            Console.WriteLine("分路组1：分路1、2、3，主管 2 m，各 2 栏 × 10 头，日龄 60");
            Console.WriteLine("饭单：每日 2 餐，水料比 3，混合 1 分钟，{0:00}:{1:00} 开始，喂分路1、2、3", start / 60, start % 60);
        }
    }
}
