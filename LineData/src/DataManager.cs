/*
 * Creates and migrates the program's SQLite database. InitDatabase notes whether the database file
 * already exists, has SqlSugar CodeFirst create any missing tables for the listed models, seeds
 * defaults through ConfigData, FeedData and OptData only for a new file, and then always calls
 * Upgrade. Upgrade reads the number in the DB_VERSION config row and runs, in ascending order,
 * every guarded step above it: adding config keys, appending On/Off device rows for process
 * groups, and rewriting existing rows. Only after the last step is DB_VERSION set to VERSON_NO,
 * and GetDb hands every caller a new client on the same connection string.
 */
using LineData.Models;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace LineData
{
    /// <summary>
    /// All members are static and the class keeps no instance state. Every database access in it
    /// goes through the file path and connection string fixed by the two static fields below.
    /// </summary>
    public class DataManager
    {
        //版本
        public const int VERSON_NO = 75;
        //数据文件
        public static string Filename = AppDomain.CurrentDomain.BaseDirectory + "line3.db";
        /// <summary>
        /// Static field initializers run in textual order, so Filename is already set when this
        /// string is built. The string is built only once, so assigning a new Filename afterwards
        /// leaves ConnectString pointing at the old path; the two must be changed together.
        /// </summary>
        public static string ConnectString = "Data Source = " + Filename + "; Version=3;";

        /// <summary>
        /// 初始化数据库
        /// </summary>
        public static void InitDatabase()
        {
            // The existence check must come before the client below creates tables, because
            // creating tables writes the database file. Checked afterwards, the file would always
            // be present and the default seeding further down would never run.
            bool isExist = true;
            if (!File.Exists(Filename))
            {
                isExist = false;
            }

            //检测与创建数据库与表
            var db = new SqlSugarClient(new ConnectionConfig()
            {
                ConnectionString = ConnectString,
                DbType = DbType.Sqlite, //设置数据库类型
                IsAutoCloseConnection = true, //自动释放数据务，如果存在事务，在事务结束后释放
                InitKeyType = InitKeyType.Attribute //从实体特性中读取主键自增列信息
            });

            //codefirst功能 如果没有那么实例库和表,但是不会更新列如果有更新列的需求请使用migration功能
            db.CodeFirst.InitTables(typeof(ConfigModel), typeof(ComModel), typeof(TankModel),
                typeof(FeedModel), typeof(BranchModel), typeof(MealModel), typeof(MealBranchRelation),
                typeof(OptModel), typeof(MealHistoryModel), typeof(LogModel), typeof(ForageModel),
                typeof(AscentModel), typeof(FermentModel), typeof(DosingModel), typeof(PicklingModel), typeof(MealDataModel),
                typeof(TankGroupModel), typeof(BranchGroupModel), typeof(TowerModel), typeof(TowerTankRelation), typeof(BranchSwitchModel), typeof(SampleModel), typeof(BranchSubModel), typeof(HotModel), typeof(RinsingModel));

            // Seeding depends only on whether the file existed before this call. It runs after
            // InitTables, so the tables it fills are already there. An existing file is never
            // reseeded, even if some of its tables are empty; such a file is handled by Upgrade
            // alone. The three Init calls run in the order ConfigData, FeedData, OptData.
            if (!isExist)
            {
                //初始化值
                ConfigData.Init();
                FeedData.Init();
                OptData.Init();
            }

            // Upgrade runs on every start, after any seeding. A freshly seeded database therefore
            // passes through the same steps as an old one. When no DB_VERSION row exists, Upgrade
            // starts at 1, and every step is applied over the seeded rows.
            Upgrade();
        }

        /// <summary>
        /// 升级
        /// </summary>
        public static void Upgrade()
        {
            // Upgrade takes its own client from GetDb instead of sharing the one built in
            // InitDatabase. It therefore depends only on ConnectString and on what it reads from
            // the config table.
            var db = GetDb();

            //特殊字段记版本
            var verCnf = db.Queryable<ConfigModel>().Where(it => it.Key == "DB_VERSION").First();
            // A database with no DB_VERSION row counts as version 1. Each step below is guarded by
            // ver < N, and the steps run in ascending N. A stored version k therefore runs every
            // step above k once per call. For example, a stored 72 runs steps 73, 74 and 75, and
            // the method then records 75.
            var ver = 1;
            if (verCnf != null)
            {
                // The stored Value is turned into text and parsed as an int. Text that is not a
                // whole number makes int.Parse throw. That stops Upgrade before any step runs and
                // before the version is rewritten.
                ver = int.Parse(verCnf.Value.ToString());
            } else
            {
                // The row is created with the value 1 here. It is replaced with VERSON_NO only at
                // the very end, after all steps.
                ConfigData.AddOne("DB_VERSION", ver.ToString());
            }

            /***     新增      ***/
            //按时保存重启参数 V2
            if (ver < 2)
            {
                // Booleans are stored as text through ToString, so true becomes "True" and false
                // becomes "False". Numbers go in the same way, for example 30.ToString() gives
                // "30". Every AddOne call in this method therefore writes string values.
                ConfigData.AddOne("RESTART_SUSPEND", true.ToString());
            }

            //款式3更新：垂直系统升级为升回流，垂直系统改成提升 3

            //装桶清洗保留垂直系统清洗，垂直系统清洗改成提升
            if (ver < 3)
            {
                // Step 3 relabels existing WaterAscent rows that use the OptTankWater code, giving
                // them the OptAscentTransport code and name. The codes and the name are copied
                // into locals first, so the SetColumns and Where expressions capture plain string
                // values.
                var newCode = OptData.OptAscentTransport.Code;
                var newName = OptData.OptAscentTransport.Name;

                var optCode = OptData.OptTankWater.Code;
                // Both Where clauses must hold. Rows with the OptTankWater code in any other group
                // keep their code and name.
                var update = db.Updateable<OptModel>()
                    .SetColumns(t => new OptModel()
                    {
                        OptCode = newCode,
                        OptName = newName,
                    }).Where(t => t.Group == OptGroup.WaterAscent.Code)
                    .Where(t => t.OptCode == optCode);
                // The Updateable built above only describes the change. Nothing reaches the
                // database until ExecuteCommand runs.
                update.ExecuteCommand();
            }

            //款式3的温控系统 V4
            if (ver < 4)
            {
                //增加设置项
                ConfigData.AddOne("ADD_HOT", false.ToString());

                //设置选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                // New option rows are placed after every existing one. The maximum is taken over
                // all groups, not just WaterHot. If the current maximum Sort is 40, the eight rows
                // below get 41 to 48 in the order they are added to plist.
                sort++;

                // WaterHot gets four On rows followed by four Off rows for the same four devices.
                // Only the OptVltWater rows carry Delay = 1000, in both halves.
                var plist = new List<OptModel>();
                // The pump row leads the On half, so it gets the lowest Sort value of this step.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.WaterHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankWaterPump.Name,
                    OptCode = OptData.OptTankWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.WaterHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVltWater.Name,
                    OptCode = OptData.OptVltWater.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.WaterHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankWater.Name,
                    OptCode = OptData.OptTankWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.WaterHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankHot.Name,
                    OptCode = OptData.OptTankHot.Code,
                    Sort = sort++,
                });

                //水循环-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.WaterHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVltWater.Name,
                    OptCode = OptData.OptVltWater.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                // In the Off half the valve is switched off before the pump, the reverse of the On
                // half, where the pump comes first. The water and heating devices follow in their
                // On order.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.WaterHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankWaterPump.Name,
                    OptCode = OptData.OptTankWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.WaterHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankWater.Name,
                    OptCode = OptData.OptTankWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.WaterHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankHot.Name,
                    OptCode = OptData.OptTankHot.Code,
                    Sort = sort++,
                });

                //保存
                db.Insertable(plist).ExecuteCommand();
            }

            //物理分水装桶调试排水提升到与款式3统一化使用垂直系统清洗代替垂直系统排水 V5
            if (ver < 5)
            {
                //修改   方便数据升级
                var oldCode = OptData.OptTankRinsing.Code;
                // Step 5 moves Drain rows from the OptTankRinsing code to the OptTankTransport
                // code and name. Rows of other groups keep OptTankRinsing, and later steps add it
                // to new groups, such as Dredge in step 37 and the Draw groups in step 56.
                var newCode = OptData.OptTankTransport.Code;
                var newName = OptData.OptTankTransport.Name;
                // Group and old code must both match. The update changes OptCode and OptName
                // together, so the label stays consistent with the new code.
                var update = db.Updateable<OptModel>()
                    .SetColumns(t => new OptModel() {
                        OptCode = newCode,
                        OptName = newName,
                    }).Where(t => t.Group == OptGroup.Drain.Code)
                    .Where(t=>t.OptCode == oldCode);
                update.ExecuteCommand();
            }
            //款式4+ 走新报警逻辑 V6
            if (ver < 6)
            {
                //增加设置项
                ConfigData.AddOne("ERROR_MAIN", "0");
                ConfigData.AddOne("ERROR_PORT", "0");
            }

            //工艺组水冲步骤中 分组回连阀 与垂直系统提升 重复 V7
            if (ver < 7)
            {
                // Step 7 rewrites rows that still carry the literal code in preCode and the name
                // in preName, giving them OptGroupLinkLoop's code. Only OptCode is set, so these
                // rows keep their previous OptName. A row matching just one of the two conditions
                // is left alone.
                var optCode = OptData.OptGroupLinkLoop.Code;
                var preCode = "OPT_GROUP_GAP";
                var preName = "分组回连阀";
                var update = db.Updateable<OptModel>()
                    .SetColumns(t => new OptModel()
                    {
                        OptCode = optCode,
                    }).Where(t => t.OptCode == preCode)
                    .Where(t => t.OptName == preName);
                // The rewrite is not limited to one group. Every group whose rows match both code
                // and name is changed.
                update.ExecuteCommand();
            }

            //垂直系统回流功能 V8
            if (ver < 8)
            {
                //新增配置
                ConfigData.AddOne("MIN_FILL", "5");//最小液位报警值
                ConfigData.AddOne("ALARM_FILL", "30");//进桶超时报警
                ConfigData.AddOne("ALARM_WATER_OUT", "30");//排水超时报警

                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                // Each step reads the maximum Sort again. It therefore sees rows inserted by
                // earlier steps in the same Upgrade call, and its own rows are numbered after
                // them.
                sort++;

                // AscentReflux turns on the ascent pump, the valve, OptAscentOut and
                // OptAscentBack. It then turns off the valve, the pump, OptAscentOut and
                // OptAscentBack. The two valve rows are the only ones with Delay = 1000.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentReflux.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentPump.Name,
                    OptCode = OptData.OptAscentPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentReflux.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentVlt.Name,
                    OptCode = OptData.OptAscentVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentReflux.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentReflux.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentBack.Name,
                    OptCode = OptData.OptAscentBack.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentReflux.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentVlt.Name,
                    OptCode = OptData.OptAscentVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentReflux.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentPump.Name,
                    OptCode = OptData.OptAscentPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentReflux.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentReflux.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentBack.Name,
                    OptCode = OptData.OptAscentBack.Code,
                    Sort = sort++,
                });
                // The whole list goes in through one Insertable call after it is complete. Rows
                // are inserted with the Sort values assigned while building it.
                db.Insertable(plist).ExecuteCommand();
            }

            //垂直系统排水功能 V9
            if (ver < 9)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Step 9 puts the same OptBranchOut device into two groups, AscentDrain and
                // FastDrain. The rows alternate between the groups: both On rows first, then both
                // Off rows. None has a Delay. With a previous maximum Sort of M, they take M+1 to
                // M+4.
                var plist = new List<OptModel>();
                //垂直系统排水
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDrain.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                //快物料与快物料共用排水阀
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FastDrain.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                //垂直系统排水-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDrain.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                //快物料与快物料共用排水阀-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FastDrain.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                // The option rows are inserted before CHARGE_BACK is added. The two writes are
                // separate, and neither depends on the other.
                db.Insertable(plist).ExecuteCommand();


                //分列系统启动事件执行监控
                ConfigData.AddOne("CHARGE_BACK", false.ToString());
            }

            //V7款式分液加水方式可选容积或时间 V10
            if (ver < 10)
            {
                ConfigData.AddOne("WASH_WEIGHT", "50");
                //投喂推进时搅拌选项设定同提升
                ConfigData.AddOne("PUSH_STIR", true.ToString());
            }

            //发酵罐加水 V11
            if (ver < 11)
            {
                //增加设置项
                ConfigData.AddOne("FILL_SPEED", 30.ToString());

                //设置选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // FermentWater follows the WaterHot layout of step 4 with fermenter devices. On
                // runs pump, valve (Delay 1000), water, rinsing. Off runs valve (Delay 1000),
                // pump, water, rinsing. That makes eight rows.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentWater.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentWaterPump.Name,
                    OptCode = OptData.OptFermentWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentWater.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentWaterVlt.Name,
                    OptCode = OptData.OptFermentWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentWater.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentWater.Name,
                    OptCode = OptData.OptFermentWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentWater.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentRinsing.Name,
                    OptCode = OptData.OptFermentRinsing.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentWater.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentWaterVlt.Name,
                    OptCode = OptData.OptFermentWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentWater.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentWaterPump.Name,
                    OptCode = OptData.OptFermentWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentWater.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentWater.Name,
                    OptCode = OptData.OptFermentWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentWater.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentRinsing.Name,
                    OptCode = OptData.OptFermentRinsing.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();
            }

            //垂直系统按分组自动回流 V12
            if (ver < 12)
            {
                //同步分组信息
                db.Updateable<BranchGroupModel>()
                    .SetColumns(t => new BranchGroupModel()
                    {
                        MainGroupId = t.TankGroupId,
                        ReserveGroupId = t.TankGroupId,
                    }).Where(t => true).ExecuteCommand();

                //回料停止
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                // Before this point, the BranchGroupModel update has copied each row's TankGroupId
                // into both MainGroupId and ReserveGroupId. Where(t => true) is what makes that
                // update cover every row. Step 17 later relies on MainGroupId being filled.
                sort++;

                // Step 12 adds two single-device pairs: OptTankOut On/Off in the Off group, then
                // OptAscentOut On/Off in AscentOff. That is four rows, in that Sort order.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Off.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Off.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });

                //垂直系统停止
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentOff.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentOff.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.Clean.Code, "1");
                // Each process group has a config key made of "OP-" plus the group code. Here
                // every listed group gets "1" except Off and AscentOff, which get "0". Groups
                // introduced by later steps create their own OP- key in the same step, most of
                // them with "0".
                ConfigData.AddOne("OP-" + OptGroup.Water.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.Charge.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.Reflux.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.Push.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.Out.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.Drain.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.Off.Code, "0");

                ConfigData.AddOne("OP-" + OptGroup.Ferment.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.Dosing.Code, "1");

                ConfigData.AddOne("OP-" + OptGroup.AscentWater.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.AscentClean.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.AscentReflux.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.AscentOff.Code, "0");

                ConfigData.AddOne("OP-" + OptGroup.FermentWater.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.WaterAscent.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.WaterHot.Code, "1");

                ConfigData.AddOne("OP-" + OptGroup.AscentOut.Code, "1");

                ConfigData.AddOne("OP-" + OptGroup.AscentDrain.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.AscentFill.Code, "1");

                // FastOut and FastFill only receive option rows in step 47, but their OP- keys are
                // already created here in step 12.
                ConfigData.AddOne("OP-" + OptGroup.FastOut.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.FastDrain.Code, "1");
                ConfigData.AddOne("OP-" + OptGroup.FastFill.Code, "1");

            }

            //升级注册模块
            if (ver < 13)
            {
                ConfigData.AddOne("REGISTER_DATA", "<REGISTER_DATA>");
            }

            //发酵罐内循环发酵功能 V14
            if (ver < 14)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // FermentIn turns on the tank pump, the valve (Delay 1000), OptTankOut and
                // OptFermentIn. It then turns the same four off, starting with the pump. That
                // makes eight rows, and only its OP- key is set to "1" among the groups added
                // after step 12.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentIn.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentIn.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentIn.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentIn.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentIn.Name,
                    OptCode = OptData.OptFermentIn.Code,
                    Sort = sort++,
                });
                // FermentIn closes the tank pump before the valve. It is the only Off sequence
                // with a valve row in this method that does not start with the valve.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentIn.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentIn.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentIn.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentIn.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentIn.Name,
                    OptCode = OptData.OptFermentIn.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.FermentIn.Code, "1");

                //开机默认制作料也开启内循环
                ConfigData.AddOne("MAKE_FERMENT", false.ToString());

                //内循环储量参考循环上料自动报警值，默认30
                ConfigData.AddOne("ALARM_AUTO", 30.ToString());
            }


            //完成后停止清洗不循环
            if (ver < 15)
            {
                ConfigData.AddOne("BACK_NO_STOP", true.ToString());
            }

            //料称重方式
            if (ver < 16)
            {
                // The default is ConfigData.EXPORT_NONE converted with ToString, so the stored
                // text follows whatever that member holds.
                ConfigData.AddOne("MEAL_EXPORT_TYPE", ConfigData.EXPORT_NONE.ToString());
            }

            //料数据清理
            if (ver < 17)
            {
                // Step 17 binds all meal data to a single tank group. First returns the first
                // TankGroupModel row, or null when the table is empty, and the branch below is
                // chosen on that.
                var group = db.Queryable<TankGroupModel>().First();
                if(group == null)
                {
                    // With no tank group at all, every MealModel and every MealBranchRelation row
                    // is deleted. Where(t => true) is what selects all rows for Deleteable.
                    db.Deleteable<MealModel>().Where(t => true).ExecuteCommand();
                    db.Deleteable<MealBranchRelation>().Where(t => true).ExecuteCommand();
                }
                else
                {
                    //料配置写入分组
                    db.Updateable<MealModel>(new MealModel { TankGroupId = group.Id })
                    .Where(t => true).UpdateColumns(t => new { t.TankGroupId }).ExecuteCommand();

                    //删除料分支关系
                    var bids = db.Queryable<BranchModel, BranchGroupModel>((w, t) => w.GroupId == t.Id)
                        .Where((w, t) => t.MainGroupId == group.Id)
                        .Select((w, t) => w.Id).ToList();
                    // Before this delete, every meal is assigned to the chosen group.
                    // UpdateColumns limits that write to TankGroupId, so the other default
                    // properties of the new MealModel are not stored. bids holds the ids of
                    // branches whose BranchGroupModel has MainGroupId equal to the chosen group,
                    // joined through BranchModel.GroupId. Step 12 has always filled MainGroupId by
                    // now because steps run in order. Relations pointing at any other branch are
                    // removed.
                    db.Deleteable<MealBranchRelation>()
                       .Where(t => !bids.Contains(t.BrachId)).ExecuteCommand();
                }
                // MealDataModel is emptied in both cases, after the meal and relation cleanup.
                db.Deleteable<MealDataModel>().Where(t => true).ExecuteCommand();
            }

            //分组管理页面
            if (ver < 18)
            {
                // Step 18 sets SubPwd on every TankGroupModel row. UpdateColumns restricts the
                // write to that one column, so the other properties of the new object, left at
                // their defaults, are not written.
                db.Updateable(new TankGroupModel
                {
                    SubPwd = "<SUB_PWD>"
                }).Where(t => true).UpdateColumns(t => new { t.SubPwd }).ExecuteCommand();
            }

            //提升空桶判定时间
            if (ver < 19)
            {
                ConfigData.AddOne("PUSH_SKIP_WEIGHT", 20.ToString());
            }

            //用户测水指令
            if (ver < 20)
            {
                ConfigData.AddOne("USER_TEST_WATER", false.ToString());
            }

            //清洗水路管选项
            if (ver < 21)
            {
                ConfigData.AddOne("CLEAN_PIPE", false.ToString());
            }

            //料载体列数清理
            if (ver < 22)
            {
                // Step 22 uses the same one-column pattern, setting ViewColumn to 6 on every
                // branch and leaving every other BranchModel column as it was.
                db.Updateable(new BranchModel()
                {
                    ViewColumn = 6,
                }).Where(t => true).UpdateColumns(t => new { t.ViewColumn }).ExecuteCommand();
            }

            //兑料是否再发酵
            if (ver < 23)
            {
                ConfigData.AddOne("DOSING_FERMENT", true.ToString());
            }

            //提升提前搅拌
            if (ver < 24)
            {
                ConfigData.AddOne("PRE_STIR", false.ToString());
            }

            //追加补投料排渣工艺
            if (ver < 25)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // AscentExpel copies the AscentReflux shape of step 8 with OptAscentExpel in place
                // of OptAscentBack. On runs pump, valve (Delay 1000), out, expel. Off runs valve
                // (Delay 1000), pump, out, expel.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentExpel.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentPump.Name,
                    OptCode = OptData.OptAscentPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentExpel.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentVlt.Name,
                    OptCode = OptData.OptAscentVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentExpel.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentExpel.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentExpel.Name,
                    OptCode = OptData.OptAscentExpel.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentExpel.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentVlt.Name,
                    OptCode = OptData.OptAscentVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentExpel.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentPump.Name,
                    OptCode = OptData.OptAscentPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentExpel.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentExpel.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentExpel.Name,
                    OptCode = OptData.OptAscentExpel.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.AscentExpel.Code, "0");
            }

            //发酵罐自动搅拌无效时间
            if (ver < 26)
            {
                ConfigData.AddOne("STOP_STIR", "0");
            }

            //追加垂直清洗工艺
            if (ver < 27)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // AscentWash switches five devices: water pump, water valve (Delay 1000),
                // OptAscentClean, OptAscentRinsing and OptAscentOut. It turns them on in that
                // order, then off starting with the valve. That makes ten rows, with M+1 to M+10
                // for a previous maximum M.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWaterPump.Name,
                    OptCode = OptData.OptAscentWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWaterVlt.Name,
                    OptCode = OptData.OptAscentWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentClean.Name,
                    OptCode = OptData.OptAscentClean.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentRinsing.Name,
                    OptCode = OptData.OptAscentRinsing.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWaterVlt.Name,
                    OptCode = OptData.OptAscentWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWaterPump.Name,
                    OptCode = OptData.OptAscentWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentClean.Name,
                    OptCode = OptData.OptAscentClean.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentRinsing.Name,
                    OptCode = OptData.OptAscentRinsing.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentWash.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.AscentWash.Code, "0");
            }

            //不清洗情况下回流
            if (ver < 28)
            {
                ConfigData.AddOne("RESTART_MAIN", false.ToString());
                ConfigData.AddOne("RESTART_HOUR", "3");
            }

            //支路供料 V29
            if (ver < 29)
            {
                ConfigData.AddOne("SUPPLY_SPEED", "30");
                ConfigData.AddOne("ALARM_SUPPLY", "30");
                ConfigData.AddOne("MEAL_WATER", false.ToString());
            }

            //充料配置 V30
            if (ver < 30)
            {
                ConfigData.AddOne("CHARGE_SWITCH", false.ToString());
                ConfigData.AddOne("SWITCH_DELAY", "7");
            }


            //液位取样
            if (ver < 31)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // One Sort counter runs across all three groups of step 31. With a previous
                // maximum M, the Draw rows take M+1 to M+8, DrawLoop takes M+9 to M+32, and
                // DrawPipe takes M+33 to M+56.
                var plist = new List<OptModel>();
                //料仓取样
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                // Draw turns on the tank pump, the valve (Delay 1000), OptTankDraw and
                // OptTankBack. It then turns off the valve, the pump, OptTankDraw and OptTankBack.
                // Step 55 later renames its pump rows.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDraw.Name,
                    OptCode = OptData.OptTankDraw.Code,
                    Sort = sort++,
                });
                // OptTankBack is used only in Draw among the three groups of this step. DrawLoop
                // and DrawPipe use the transport, group and branch valves instead.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankBack.Name,
                    OptCode = OptData.OptTankBack.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDraw.Name,
                    OptCode = OptData.OptTankDraw.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankBack.Name,
                    OptCode = OptData.OptTankBack.Code,
                    Sort = sort++,
                });

                //圆桶环流
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                // DrawLoop opens twelve devices in this order: pump, valve, OptTankDraw,
                // transport, the two group valves, the four branch valves, OptGroupLinkLoop and
                // OptTankLoop. It then closes the same twelve, so it has 24 rows.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDraw.Name,
                    OptCode = OptData.OptTankDraw.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankTransport.Name,
                    OptCode = OptData.OptTankTransport.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkIn.Name,
                    OptCode = OptData.OptGroupLinkIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupIn.Name,
                    OptCode = OptData.OptGroupIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPre.Name,
                    OptCode = OptData.OptBranchPre.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchIn.Name,
                    OptCode = OptData.OptBranchIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchEnd.Name,
                    OptCode = OptData.OptBranchEnd.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkLoop.Name,
                    OptCode = OptData.OptGroupLinkLoop.Code,
                    Sort = sort++,
                });
                // OptTankLoop is the last On row of DrawLoop. DrawPipe below uses OptAscentLoop in
                // this position; apart from that, the two groups list the same devices in the same
                // order.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankLoop.Name,
                    OptCode = OptData.OptTankLoop.Code,
                    Sort = sort++,
                });
                // The Off half starts with the valve, then the pump, and then the remaining ten
                // devices in their On order.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDraw.Name,
                    OptCode = OptData.OptTankDraw.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankTransport.Name,
                    OptCode = OptData.OptTankTransport.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkIn.Name,
                    OptCode = OptData.OptGroupLinkIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupIn.Name,
                    OptCode = OptData.OptGroupIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPre.Name,
                    OptCode = OptData.OptBranchPre.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchIn.Name,
                    OptCode = OptData.OptBranchIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchEnd.Name,
                    OptCode = OptData.OptBranchEnd.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkLoop.Name,
                    OptCode = OptData.OptGroupLinkLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankLoop.Name,
                    OptCode = OptData.OptTankLoop.Code,
                    Sort = sort++,
                });

                //管道环流
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDraw.Name,
                    OptCode = OptData.OptTankDraw.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankTransport.Name,
                    OptCode = OptData.OptTankTransport.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkIn.Name,
                    OptCode = OptData.OptGroupLinkIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupIn.Name,
                    OptCode = OptData.OptGroupIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPre.Name,
                    OptCode = OptData.OptBranchPre.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchIn.Name,
                    OptCode = OptData.OptBranchIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchEnd.Name,
                    OptCode = OptData.OptBranchEnd.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkLoop.Name,
                    OptCode = OptData.OptGroupLinkLoop.Code,
                    Sort = sort++,
                });
                // This is where DrawPipe differs from DrawLoop, with the ascent loop valve closing
                // the path instead of the tank loop valve.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentLoop.Name,
                    OptCode = OptData.OptAscentLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDraw.Name,
                    OptCode = OptData.OptTankDraw.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankTransport.Name,
                    OptCode = OptData.OptTankTransport.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkIn.Name,
                    OptCode = OptData.OptGroupLinkIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupIn.Name,
                    OptCode = OptData.OptGroupIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPre.Name,
                    OptCode = OptData.OptBranchPre.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchIn.Name,
                    OptCode = OptData.OptBranchIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchEnd.Name,
                    OptCode = OptData.OptBranchEnd.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkLoop.Name,
                    OptCode = OptData.OptGroupLinkLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentLoop.Name,
                    OptCode = OptData.OptAscentLoop.Code,
                    Sort = sort++,
                });
                // All 56 rows of the three groups go in with one insert. The OP- keys that follow
                // give each new group "0".
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.Draw.Code, "0");
                ConfigData.AddOne("OP-" + OptGroup.DrawLoop.Code, "0");
                ConfigData.AddOne("OP-" + OptGroup.DrawPipe.Code, "0");

                //水回流
                ConfigData.AddOne("WATER_BACK", false.ToString());

                //取样回流
                ConfigData.AddOne("DRAW_LOOP", false.ToString());
            }

            //追加排空料回液工艺
            if (ver < 32)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Step 32 adds two sets with one counter. First comes an OptAscentExpel On/Off
                // pair in AscentOff, which already holds the OptAscentOut pair from step 12. Then
                // come eight DosingWater rows in the pump, valve (Delay 1000), water, rinsing
                // pattern, switched on and then off valve first.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentOff.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentExpel.Name,
                    OptCode = OptData.OptAscentExpel.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentOff.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentExpel.Name,
                    OptCode = OptData.OptAscentExpel.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingWater.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWaterPump.Name,
                    OptCode = OptData.OptDosingWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingWater.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWaterVlt.Name,
                    OptCode = OptData.OptDosingWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingWater.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWater.Name,
                    OptCode = OptData.OptDosingWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingWater.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingRinsing.Name,
                    OptCode = OptData.OptDosingRinsing.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingWater.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWaterVlt.Name,
                    OptCode = OptData.OptDosingWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingWater.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWaterPump.Name,
                    OptCode = OptData.OptDosingWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingWater.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWater.Name,
                    OptCode = OptData.OptDosingWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingWater.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingRinsing.Name,
                    OptCode = OptData.OptDosingRinsing.Code,
                    Sort = sort++,
                });
                // Only DosingWater gets a new OP- key here. AscentOff already has its "0" key from
                // step 12.
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.DosingWater.Code, "0");
            }

            //大桶产品搅拌预下水 V33
            if (ver < 33)
            {
                ConfigData.AddOne("WASH_ASCENT", false.ToString());
            }

            //PH匹配发酵加水 V34
            if (ver < 34)
            {
                //增加设置项
                ConfigData.AddOne("MAKE_FERMENT_CHARGE", true.ToString());
            }

            //WENS方向控制
            if (ver < 35)
            {
                ConfigData.AddOne("WENS_UP", false.ToString());
            }

            //WENS最多数量
            if (ver < 36)
            {
                ConfigData.AddOne("WENS_NUM", "");
            }

            //垂直系统排料单独增加
            if (ver < 37)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Dredge has five devices: water pump, water valve (Delay 1000), OptTankDredge,
                // OptTankOut and OptTankRinsing. They are turned on in that order and off starting
                // with the valve, ten rows in all. It reuses OptTankRinsing, which step 5 took out
                // of the Drain group.
                var plist = new List<OptModel>();
                //和清洗相同的物理 区分不同的工艺
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankWaterPump.Name,
                    OptCode = OptData.OptTankWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVltWater.Name,
                    OptCode = OptData.OptVltWater.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDredge.Name,
                    OptCode = OptData.OptTankDredge.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVltWater.Name,
                    OptCode = OptData.OptVltWater.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankWaterPump.Name,
                    OptCode = OptData.OptTankWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDredge.Name,
                    OptCode = OptData.OptTankDredge.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Dredge.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.Dredge.Code, "0");
            }

            //左右上下出料阀限制 V38
            if (ver < 38)
            {
                ConfigData.AddOne("OUT_LIMIT", true.ToString());
            }

            //V5款式的单个桶入料功能 V39
            if (ver < 39)
            {
                ConfigData.AddOne("IN_OPEN", false.ToString());
                ConfigData.AddOne("IN_NUM", 3.ToString());
                ConfigData.AddOne("IN_DELAY", 2000.ToString());
                ConfigData.AddOne("OUT_STAT", true.ToString());
            }

            //支路多路出料开关
            if (ver < 40)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // OutSwitch has only two devices and no pump. The valve (Delay 1000) and OptField
                // are turned on, then the valve (Delay 1000) and OptField are turned off, four
                // rows in all.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.OutSwitch.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.OutSwitch.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptField.Name,
                    OptCode = OptData.OptField.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.OutSwitch.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.OutSwitch.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptField.Name,
                    OptCode = OptData.OptField.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.OutSwitch.Code, "0");
            }

            //支路外循环开关
            if (ver < 41)
            {
                ConfigData.AddOne("BRANCH_SWITCH", false.ToString());
            }

            //追加料仓排料工艺
            if (ver < 42)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Step 42 appends an OptTankExpel On/Off pair to the Off group, after the
                // OptTankOut pair from step 12. No OP- key is written because Off already has one.
                var plist = new List<OptModel>();
                //料仓排料
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Off.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankExpel.Name,
                    OptCode = OptData.OptTankExpel.Code,
                    Sort = sort++,
                });
                //料仓排料-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Off.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankExpel.Name,
                    OptCode = OptData.OptTankExpel.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();
            }

            //支路配方数量转百分比
            if (ver < 43)
            {
                //不作处理，超过100%表示支路不均匀
                var list = db.Queryable<MealModel>().ToList();
                // Each meal's own DayCount is written into every relation with that MealId, one
                // update per meal. The (int) cast drops any fraction, so 12.7 is stored as 12.
                // With no meals in the table, nothing changes.
                foreach (var item in list)
                {
                    db.Updateable<MealBranchRelation>()
                    .Where(t => t.MealId == item.Id)
                    .SetColumns(t => new MealBranchRelation
                    {
                        DayCount = (int)item.DayCount,
                    }).ExecuteCommand();
                }
            }

            //过料阀修正系数 0.3电阀
            if (ver < 44)
            {
                ConfigData.AddOne("OUT_CORRECT", "0.3");
            }

            //支路过料阀判定系数 0.3电阀
            if (ver < 45)
            {
                ConfigData.AddOne("MIN_SCALE", "2.5");
            }

            //料库容量报警
            if (ver < 46)
            {
                ConfigData.AddOne("MISTAKE_STAT", 2.ToString());
            }

            //追加快物快排工艺
            if (ver < 47)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Step 47 puts OptBranchPushPre On/Off pairs into FastOut, FastDrain and FastFill,
                // six rows in all with no Delay. FastDrain then holds both OptBranchOut from step
                // 9 and OptBranchPushPre.
                var plist = new List<OptModel>();
                //快物支出
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FastOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPushPre.Name,
                    OptCode = OptData.OptBranchPushPre.Code,
                    Sort = sort++,
                });
                //快物支出-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FastOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPushPre.Name,
                    OptCode = OptData.OptBranchPushPre.Code,
                    Sort = sort++,
                });
                //快物排空
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FastDrain.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPushPre.Name,
                    OptCode = OptData.OptBranchPushPre.Code,
                    Sort = sort++,
                });
                //快物排空-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FastDrain.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPushPre.Name,
                    OptCode = OptData.OptBranchPushPre.Code,
                    Sort = sort++,
                });
                //快物充料
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FastFill.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPushPre.Name,
                    OptCode = OptData.OptBranchPushPre.Code,
                    Sort = sort++,
                });
                //快物充料-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FastFill.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPushPre.Name,
                    OptCode = OptData.OptBranchPushPre.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();
            }

            //生产菌种量统计
            if (ver < 48)
            {
                ConfigData.AddOne("DATA_GATHER", false.ToString());
            }

            //追加乳化工艺
            if (ver < 49)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Creaming runs its Off half in the reverse of its On order. On runs
                // OptTankCreaming, OptTankOut (Delay 1000), OptTankCp. Off runs OptTankCp (Delay
                // 1000), OptTankOut, OptTankCreaming. The Delay therefore sits on a different
                // device in each half.
                var plist = new List<OptModel>();
                //液位出离心乳化
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Creaming.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankCreaming.Name,
                    OptCode = OptData.OptTankCreaming.Code,
                    Sort = sort++,
                });
                //离心出液位
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Creaming.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                //液位返离心乳化
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Creaming.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankCp.Name,
                    OptCode = OptData.OptTankCp.Code,
                    Sort = sort++,
                });
                //液位返离心乳化-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Creaming.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankCp.Name,
                    OptCode = OptData.OptTankCp.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                //离心出液位-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Creaming.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                //液位出离心乳化-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Creaming.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankCreaming.Name,
                    OptCode = OptData.OptTankCreaming.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.Creaming.Code, "0");
            }

            //工作界面支路信息布局
            if (ver < 50)
            {
                ConfigData.AddOne("BRANCH_VIEW", 0.ToString());
            }

            //提升搅拌限制
            if (ver < 51)
            {
                ConfigData.AddOne("WASH_ASCENT_WEIGHT", 0.ToString());
            }

            //多路支路运行避免冲突
            if (ver < 52)
            {
                ConfigData.AddOne("MANY_BRANCH", false.ToString());
            }

            //追加大桶温控工艺
            if (ver < 53)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Three groups share one counter in step 53: AscentHot with eight rows, DosingOff
                // with four, and DosingHot with eight. With a previous maximum M, they take M+1 to
                // M+8, M+9 to M+12 and M+13 to M+20.
                var plist = new List<OptModel>();
                //大桶温控
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWaterPump.Name,
                    OptCode = OptData.OptAscentWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWaterVlt.Name,
                    OptCode = OptData.OptAscentWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                // AscentHot uses the ascent water pump and valve like AscentWash, but follows them
                // with OptAscentWater and OptAscentHot.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWater.Name,
                    OptCode = OptData.OptAscentWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentHot.Name,
                    OptCode = OptData.OptAscentHot.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWaterVlt.Name,
                    OptCode = OptData.OptAscentWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWaterPump.Name,
                    OptCode = OptData.OptAscentWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentWater.Name,
                    OptCode = OptData.OptAscentWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentHot.Name,
                    OptCode = OptData.OptAscentHot.Code,
                    Sort = sort++,
                });

                //大桶外循环
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingOff.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingOut.Name,
                    OptCode = OptData.OptDosingOut.Code,
                    Sort = sort++,
                });
                // DosingOff switches OptDosingOut and OptDosingExpel on together and off in the
                // same order, with no Delay on any row.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingOff.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingExpel.Name,
                    OptCode = OptData.OptDosingExpel.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingOff.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingOut.Name,
                    OptCode = OptData.OptDosingOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingOff.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingExpel.Name,
                    OptCode = OptData.OptDosingExpel.Code,
                    Sort = sort++,
                });

                //兑料物料热循环
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWaterPump.Name,
                    OptCode = OptData.OptDosingWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWaterVlt.Name,
                    OptCode = OptData.OptDosingWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWater.Name,
                    OptCode = OptData.OptDosingWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingHot.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingHot.Name,
                    OptCode = OptData.OptDosingHot.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWaterVlt.Name,
                    OptCode = OptData.OptDosingWaterVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWaterPump.Name,
                    OptCode = OptData.OptDosingWaterPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingWater.Name,
                    OptCode = OptData.OptDosingWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DosingHot.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingHot.Name,
                    OptCode = OptData.OptDosingHot.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.AscentHot.Code, "0");
                ConfigData.AddOne("OP-" + OptGroup.DosingOff.Code, "0");
                ConfigData.AddOne("OP-" + OptGroup.DosingHot.Code, "0");
            }

            //追加垂直工艺清洗垂直系统
            if (ver < 54)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // AscentDosing has the same shape as AscentReflux, using dosing devices. On runs
                // pump, valve (Delay 1000), OptDosingOut, OptDosingAscent. Off runs valve (Delay
                // 1000), pump, out, ascent.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDosing.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingPump.Name,
                    OptCode = OptData.OptDosingPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDosing.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingVlt.Name,
                    OptCode = OptData.OptDosingVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDosing.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingOut.Name,
                    OptCode = OptData.OptDosingOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDosing.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingAscent.Name,
                    OptCode = OptData.OptDosingAscent.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDosing.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingVlt.Name,
                    OptCode = OptData.OptDosingVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDosing.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingPump.Name,
                    OptCode = OptData.OptDosingPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDosing.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingOut.Name,
                    OptCode = OptData.OptDosingOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.AscentDosing.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptDosingAscent.Name,
                    OptCode = OptData.OptDosingAscent.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.AscentDosing.Code, "0");
            }

            //料仓清洗再发酵带出
            if (ver < 55)
            {
                //修改   方便数据升级
                var optCode = OptData.OptTankPump.Code;
                // Step 55 renames OptTankPump to OptTankDrawPump only inside Draw, DrawLoop and
                // DrawPipe. FermentIn keeps OptTankPump. CycleOut and CyclePush are created later,
                // by step 65, with OptTankPump, so this rename never reaches them.
                var newCode = OptData.OptTankDrawPump.Code;
                var newName = OptData.OptTankDrawPump.Name;

                // Each update is built in two statements: the group filter here and the code
                // filter on the next one. Both Where clauses apply, so only that group's pump rows
                // get the new code and name.
                var update1 = db.Updateable<OptModel>()
                    .Where(t => t.Group == OptGroup.Draw.Code);
                update1.Where(t => t.OptCode == optCode)
                    .SetColumns(t => new OptModel()
                    {
                        OptCode = newCode,
                        OptName = newName,
                    }).ExecuteCommand();

                var update2 = db.Updateable<OptModel>()
                    .Where(t => t.Group == OptGroup.DrawLoop.Code);
                update2.Where(t => t.OptCode == optCode)
                    .SetColumns(t => new OptModel()
                    {
                        OptCode = newCode,
                        OptName = newName,
                    }).ExecuteCommand();

                var update3 = db.Updateable<OptModel>()
                    .Where(t => t.Group == OptGroup.DrawPipe.Code);
                update3.Where(t => t.OptCode == optCode)
                    .SetColumns(t => new OptModel()
                    {
                        OptCode = newCode,
                        OptName = newName,
                    }).ExecuteCommand();
            }

            //料仓清洗-料仓提升-排空
            if (ver < 56)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Step 56 adds OptTankRinsing On/Off pairs to Draw, DrawLoop and DrawPipe, six
                // rows in all. They get Sort values above all existing rows, so they come after
                // the Off rows step 31 put in those groups.
                var plist = new List<OptModel>();
                //料仓洗料
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });
                //料仓洗料-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Draw.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });

                //料仓洗料
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });
                //料仓洗料-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawLoop.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });

                //料仓洗料
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });
                //料仓洗料-关
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DrawPipe.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();
            }

            //两路泡菜
            if (ver < 57)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Pickling turns on the pickling pump, OptPicklingOut and OptPicklingDeliver, then
                // turns off the same three in the same order. That makes six rows with no Delay.
                var plist = new List<OptModel>();
                //泡菜出
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Pickling.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingPump.Name,
                    OptCode = OptData.OptPicklingPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Pickling.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingOut.Name,
                    OptCode = OptData.OptPicklingOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Pickling.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingDeliver.Name,
                    OptCode = OptData.OptPicklingDeliver.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Pickling.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingPump.Name,
                    OptCode = OptData.OptPicklingPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Pickling.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingOut.Name,
                    OptCode = OptData.OptPicklingOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.Pickling.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingDeliver.Name,
                    OptCode = OptData.OptPicklingDeliver.Code,
                    Sort = sort++,
                });

                //泡菜排空
                plist.Add(new OptModel()
                {
                    Group = OptGroup.PicklingOff.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingOut.Name,
                    OptCode = OptData.OptPicklingOut.Code,
                    Sort = sort++,
                });
                // PicklingOff uses the out/expel pair shape of DosingOff: OptPicklingOut and
                // OptPicklingExpel on, then both off.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.PicklingOff.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingExpel.Name,
                    OptCode = OptData.OptPicklingExpel.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.PicklingOff.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingOut.Name,
                    OptCode = OptData.OptPicklingOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.PicklingOff.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptPicklingExpel.Name,
                    OptCode = OptData.OptPicklingExpel.Code,
                    Sort = sort++,
                });
                db.Insertable(plist).ExecuteCommand();

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.Pickling.Code, "0");
                ConfigData.AddOne("OP-" + OptGroup.PicklingOff.Code, "0");

                //搅拌关闭后的保持时间
                ConfigData.AddOne("STIR_KEEP_LIMIT", 60.ToString());

                //数据采集的开始时间
                ConfigData.AddOne("RUN_TIME", "1970-01-01 00:00:00");
            }

            //修改日志按钮文案
            if (ver < 58)
            {
                // In this SetColumns form, t.Text == value assigns the value. MergeString puts the
                // literal in front of the existing text, so a MANUAL row with From 1 and text X
                // becomes the first literal followed by X. Rows with From 2 get the second
                // literal.
                db.Updateable<LogModel>().Where(t => t.Group == "MANUAL" && t.From == 1)
                    .SetColumns(t => t.Text == SqlFunc.MergeString("开始", t.Text)).ExecuteCommand();
                db.Updateable<LogModel>().Where(t => t.Group == "MANUAL" && t.From == 2)
                    .SetColumns(t => t.Text == SqlFunc.MergeString("停止", t.Text)).ExecuteCommand();

                // The group rename has to come last. Both prefix updates select rows by Group ==
                // "MANUAL", so renaming first would leave them nothing to match. MANUAL rows with
                // any other From value only receive the new group.
                db.Updateable<LogModel>().Where(t => t.Group == "MANUAL")
                    .SetColumns(t => t.Group == "USER").ExecuteCommand();
            }

            //流量控制开关
            if (ver < 59)
            {
                ConfigData.AddOne("FLOW_CTRL", false.ToString());
            }

            //搅拌和流量的报警时间
            if (ver < 60)
            {
                ConfigData.AddOne("ALARM_MIX", 30.ToString());
                ConfigData.AddOne("ALARM_FLOW", 3.ToString());
            }

            //投喂逻辑改变
            if (ver < 61)
            {
                //双精度字段
                db.Ado.ExecuteCommand("ALTER TABLE config RENAME COLUMN value to value2; ");
                // The old value column has just been renamed to value2. A new TEXT column named
                // value is added, and every row's value2 is copied into it. The three statements
                // depend on this order, and value2 stays in the table afterwards. RENAME COLUMN
                // needs an SQLite engine that supports it.
                db.Ado.ExecuteCommand("ALTER TABLE config Add COLUMN value TEXT; ");
                db.Ado.ExecuteCommand("UPDATE config set value = value2; ");
                //UI
                ConfigData.AddOne("ROOM_FEED", "");
                ConfigData.AddOne("FEED_STYLE", ConfigData.FEED_STYLE_NORMAL.ToString());
                ConfigData.AddOne("USER_FEED", false.ToString());
            }

            //支路取料提醒
            if (ver < 62)
            {
                ConfigData.AddOne("HISTORY_TIP", false.ToString());
                ConfigData.AddOne("TIP_UNIT", "");
            }

            //支路补水
            if (ver < 63)
            {
                ConfigData.AddOne("BRANCH_SUB", false.ToString());//永久开启，没有辅助
                // BRANCH_SUB_STATUS takes its default from the same ConfigData.FEED_STYLE_NORMAL
                // member that FEED_STYLE uses in step 61.
                ConfigData.AddOne("BRANCH_SUB_STATUS", ConfigData.FEED_STYLE_NORMAL.ToString());//恒通&物理
            }

            //料质量列表的百分比更改成100% 避免饲喂恒通
            if (ver < 64)
            {
                // Every MealBranchRelation row gets Percent = 100, whatever its meal or branch.
                db.Updateable<MealBranchRelation>()
                    .Where(t => true)
                    .SetColumns(t => new MealBranchRelation
                    {
                        Percent = 100,
                    }).ExecuteCommand();
            }

            //R2追加大桶内部排料
            if (ver < 65)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // Step 65 builds CycleOut with 26 rows and CyclePush with 24. With a previous
                // maximum M, they take M+1 to M+26 and M+27 to M+50. The list is passed to
                // OptData.UpgradeList instead of db.Insertable, and the later option steps use the
                // same call.
                var plist = new List<OptModel>();
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                // CycleOut follows the DrawLoop device order but has OptTankOut in third place,
                // where DrawLoop has OptTankDraw.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankTransport.Name,
                    OptCode = OptData.OptTankTransport.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkIn.Name,
                    OptCode = OptData.OptGroupLinkIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupIn.Name,
                    OptCode = OptData.OptGroupIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPre.Name,
                    OptCode = OptData.OptBranchPre.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchIn.Name,
                    OptCode = OptData.OptBranchIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchEnd.Name,
                    OptCode = OptData.OptBranchEnd.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkLoop.Name,
                    OptCode = OptData.OptGroupLinkLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankLoop.Name,
                    OptCode = OptData.OptTankLoop.Code,
                    Sort = sort++,
                });
                // OptField appears only in CycleOut. CyclePush lists the same devices without it,
                // which is why the two groups differ by two rows.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptField.Name,
                    OptCode = OptData.OptField.Code,
                    Sort = sort++,
                });
                // The Off half starts with the valve and then the pump. The other eleven devices
                // follow in their On order.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankTransport.Name,
                    OptCode = OptData.OptTankTransport.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkIn.Name,
                    OptCode = OptData.OptGroupLinkIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupIn.Name,
                    OptCode = OptData.OptGroupIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPre.Name,
                    OptCode = OptData.OptBranchPre.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchIn.Name,
                    OptCode = OptData.OptBranchIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchEnd.Name,
                    OptCode = OptData.OptBranchEnd.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkLoop.Name,
                    OptCode = OptData.OptGroupLinkLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankLoop.Name,
                    OptCode = OptData.OptTankLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CycleOut.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptField.Name,
                    OptCode = OptData.OptField.Code,
                    Sort = sort++,
                });

                //大桶推进
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankTransport.Name,
                    OptCode = OptData.OptTankTransport.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkIn.Name,
                    OptCode = OptData.OptGroupLinkIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupIn.Name,
                    OptCode = OptData.OptGroupIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPre.Name,
                    OptCode = OptData.OptBranchPre.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchIn.Name,
                    OptCode = OptData.OptBranchIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchEnd.Name,
                    OptCode = OptData.OptBranchEnd.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkLoop.Name,
                    OptCode = OptData.OptGroupLinkLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankLoop.Name,
                    OptCode = OptData.OptTankLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVlt.Name,
                    OptCode = OptData.OptVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankPump.Name,
                    OptCode = OptData.OptTankPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankOut.Name,
                    OptCode = OptData.OptTankOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankTransport.Name,
                    OptCode = OptData.OptTankTransport.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkIn.Name,
                    OptCode = OptData.OptGroupLinkIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupIn.Name,
                    OptCode = OptData.OptGroupIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchPre.Name,
                    OptCode = OptData.OptBranchPre.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchIn.Name,
                    OptCode = OptData.OptBranchIn.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchOut.Name,
                    OptCode = OptData.OptBranchOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptBranchEnd.Name,
                    OptCode = OptData.OptBranchEnd.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptGroupLinkLoop.Name,
                    OptCode = OptData.OptGroupLinkLoop.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.CyclePush.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankLoop.Name,
                    OptCode = OptData.OptTankLoop.Code,
                    Sort = sort++,
                });
                // UpgradeList receives all 50 rows in one call, in the order they were added.
                OptData.UpgradeList(plist);

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.CyclePush.Code, "0");
                ConfigData.AddOne("OP-" + OptGroup.CycleOut.Code, "0");
            }

            //PID的补料辅助开关
            if (ver < 66)
            {
                // Unlike the other AddOne calls, the default here is not a literal. It is whatever
                // GetOne returns for WATER_SPEED at upgrade time, so it differs between
                // installations.
                var value = ConfigData.GetOne("WATER_SPEED");
                ConfigData.AddOne("ASCENT_SPEED", value);//原水车流速修成垂直速度，防止升级后负面情况
            }

            //物料带水 67
            if (ver < 67)
            {
                ConfigData.AddOne("WITH_OUT_FEED", false.ToString());
            }

            //垂直系统排料成对
            if (ver < 68)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // DredgeHuman uses the Dredge devices of step 37 without OptTankOut. On runs
                // OptTankDredge, OptTankRinsing, water pump, water valve. Off runs water valve,
                // pump, dredge, rinsing. That makes eight rows.
                var plist = new List<OptModel>();
                //垂直系统排料
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DredgeHuman.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDredge.Name,
                    OptCode = OptData.OptTankDredge.Code,
                    Sort = sort++,
                });
                //垂直系统清洗
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DredgeHuman.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DredgeHuman.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankWaterPump.Name,
                    OptCode = OptData.OptTankWaterPump.Code,
                    Sort = sort++,
                });
                // This On valve row has no Delay, unlike the Dredge group. Only the Off valve row
                // below carries 1000.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DredgeHuman.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVltWater.Name,
                    OptCode = OptData.OptVltWater.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DredgeHuman.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptVltWater.Name,
                    OptCode = OptData.OptVltWater.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DredgeHuman.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankWaterPump.Name,
                    OptCode = OptData.OptTankWaterPump.Code,
                    Sort = sort++,
                });
                //垂直系统排料
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DredgeHuman.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankDredge.Name,
                    OptCode = OptData.OptTankDredge.Code,
                    Sort = sort++,
                });
                //垂直系统清洗
                plist.Add(new OptModel()
                {
                    Group = OptGroup.DredgeHuman.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptTankRinsing.Name,
                    OptCode = OptData.OptTankRinsing.Code,
                    Sort = sort++,
                });
                OptData.UpgradeList(plist);
                ConfigData.AddOne("OP-" + OptGroup.DredgeHuman.Code, "0");
            }

            //周期倍增
            if (ver < 69)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // FermentOff has the same pair shape as DosingOff and PicklingOff. OptFermentOut
                // and OptFermentExpel are turned on, then both off, four rows with no Delay.
                var plist = new List<OptModel>();
                //发酵空投 添加反水动作
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentOff.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentOut.Name,
                    OptCode = OptData.OptFermentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentOff.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentExpel.Name,
                    OptCode = OptData.OptFermentExpel.Code,
                    Sort = sort++,
                });

                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentOff.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentOut.Name,
                    OptCode = OptData.OptFermentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentOff.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentExpel.Name,
                    OptCode = OptData.OptFermentExpel.Code,
                    Sort = sort++,
                });
                OptData.UpgradeList(plist);

                //执行分组配置
                ConfigData.AddOne("OP-" + OptGroup.FermentOff.Code, "0");
            }

            //视图尺寸
            if (ver < 70)
            {
                ConfigData.AddOne("VIEW_SCALE", "1");//视图尺寸默认100%
            }

            //发酵垂直工艺
            if (ver < 71)
            {
                //工艺引用新增到选项
                int sort = db.Queryable<OptModel>().Max(it => it.Sort);
                sort++;

                // FermentAscent turns on OptFermentAscent, OptAscentOut, the ascent pump and the
                // ascent valve. It then turns off the valve (Delay 1000), the pump,
                // OptFermentAscent and OptAscentOut.
                var plist = new List<OptModel>();
                //发酵上垂直
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentAscent.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentAscent.Name,
                    OptCode = OptData.OptFermentAscent.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentAscent.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentAscent.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentPump.Name,
                    OptCode = OptData.OptAscentPump.Code,
                    Sort = sort++,
                });
                // The On valve row here has no Delay. Only the Off valve row that follows has
                // 1000.
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentAscent.Code,
                    OptAction = (int)OptAction.On,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentVlt.Name,
                    OptCode = OptData.OptAscentVlt.Code,
                    Sort = sort++,
                });
                //发酵下垂直
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentAscent.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentVlt.Name,
                    OptCode = OptData.OptAscentVlt.Code,
                    Delay = 1000,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentAscent.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentPump.Name,
                    OptCode = OptData.OptAscentPump.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentAscent.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptFermentAscent.Name,
                    OptCode = OptData.OptFermentAscent.Code,
                    Sort = sort++,
                });
                plist.Add(new OptModel()
                {
                    Group = OptGroup.FermentAscent.Code,
                    OptAction = (int)OptAction.Off,
                    OptType = (int)OptType.Device,
                    OptName = OptData.OptAscentOut.Name,
                    OptCode = OptData.OptAscentOut.Code,
                    Sort = sort++,
                });
                OptData.UpgradeList(plist);
                ConfigData.AddOne("OP-" + OptGroup.FermentAscent.Code, "0");
            }

            //发酵内循环增加不锈钢管道自动开启自动循环搅拌控制
            if (ver < 72)
            {
                ConfigData.AddOne("FERMENT_AUTO_STIR", "");
                ConfigData.AddOne("FERMENT_AUTO_MINUTE", 2.ToString());
                ConfigData.AddOne("FERMENT_AUTO_GAP", 120.ToString());
            }

            //搅拌报警间隔
            if (ver < 73)
            {
                ConfigData.AddOne("ALARM_MIX_GAP", 20.ToString());
            }

            //垂直系统提升进桶
            if (ver < 74)
            {
                ConfigData.AddOne("ALARM_MIX_GAP", 20.ToString());

                //工艺引用新增到选项
                ConfigData.AddOne("OP-" + OptGroup.FermentAscent.Code, "0");
            }

            //遇到黑料自动排出
            if (ver < VERSON_NO)
            {
                // This step is guarded by VERSON_NO itself rather than a literal. With VERSON_NO
                // at 75 it runs for stored versions up to 74. Raising VERSON_NO would also make it
                // run for databases already at 75.
                ConfigData.AddOne("MIX_DREDGE", 0.ToString());
            }

            //版本号单独处理
            if (ver != VERSON_NO)
            {
                // The version is written only here, after every step has finished. An exception in
                // any step leaves the stored version as it was, and the next start runs all steps
                // above it again. The test is != rather than <, so a stored value above VERSON_NO
                // is also rewritten to VERSON_NO.
                ConfigData.UpdateValue("DB_VERSION", VERSON_NO.ToString());
            }

        }


        /// <summary>
        /// 数据库实例，更新或查询
        /// </summary>
        /// <returns></returns>
        public static SqlSugarClient GetDb()
        {
            // Each call builds a new client on the same ConnectString, and nothing is shared
            // between callers. With IsAutoCloseConnection set, each command opens and closes its
            // own connection, so the returned client needs no explicit close.
            return new SqlSugarClient(new ConnectionConfig()
            {
                ConnectionString = ConnectString,
                DbType = DbType.Sqlite, //设置数据库类型
                IsAutoCloseConnection = true, //自动释放数据务，如果存在事务，在事务结束后释放
            });
        }
    }
}
