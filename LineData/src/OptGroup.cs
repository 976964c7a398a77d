/*
 * Defines a fixed catalogue of operations, each a Model that pairs an upper-case Code with a
 * Chinese display Name, and builds lookups from display name to code. Groups returns the
 * operations the pipeline configuration allows, switching the hot-water, loop-drawing and
 * push-style entries on or off. PowerGroups applies the same configuration and also keeps only
 * operations whose "OP-" setting is "1". Both getters read settings through ConfigData and build a
 * new dictionary on every access, so a settings change shows on the next read without any reset.
 * Names serve as dictionary keys, so they must stay distinct.
 */
using SqlSugar;
using System.Collections.Generic;

namespace LineData
{
    /// <summary>
    /// Each field is created once, before first use. readonly fixes only the reference: Code and
    /// Name have public setters, and writing them would change what every later Groups or
    /// PowerGroups call returns. A new operation must be added here and in both getters, because
    /// neither getter walks the fields.
    /// </summary>
    public class OptGroup
    {
        /// <summary>
        /// 清洗
        /// </summary>
        public static readonly Model Clean = new Model { Code = "CLEAN", Name = "清洗" };

        /// <summary>
        /// 加水
        /// </summary>
        public static readonly Model Water = new Model { Code = "WATER", Name = "加水" };

        /// <summary>
        /// 加热水
        /// </summary>
        public static readonly Model WaterHot = new Model { Code = "WATER_HOT", Name = "加热水" };

        /// <summary>
        /// 加回水
        /// </summary>
        public static readonly Model WaterAscent = new Model { Code = "WATER_ASCENT", Name = "加回水" };

        /// <summary>
        /// 抽水
        /// </summary>
        public static readonly Model Draw = new Model { Code = "DRAW", Name = "抽水" };

        /// <summary>
        /// 回路抽水
        /// </summary>
        public static readonly Model DrawLoop = new Model { Code = "DRAW_LOOP", Name = "回路抽水" };

        /// <summary>
        /// 乳化
        /// </summary>
        public static readonly Model Creaming = new Model { Code = "CREAMING", Name = "乳化" };

        /// <summary>
        /// 洗管
        /// </summary>
        public static readonly Model DrawPipe = new Model { Code = "DRAW_PIPE", Name = "洗管" };

        /// <summary>
        /// 加料
        /// </summary>
        public static readonly Model Charge = new Model { Code = "CHARGE", Name = "加料" };

        /// <summary>
        /// 回流
        /// </summary>
        public static readonly Model Reflux = new Model { Code = "REFLUX", Name = "回流" };

        /// <summary>
        /// 推料
        /// </summary>
        public static readonly Model Push = new Model { Code = "PUSH", Name = "推料" };

        /// <summary>
        /// 循环推料
        /// </summary>
        public static readonly Model CyclePush = new Model { Code = "CYCLE_PUSH", Name = "循环推料" };

        /// <summary>
        /// 放水
        /// </summary>
        public static readonly Model Off = new Model { Code = "OFF", Name = "放水" };

        /// <summary>
        /// 下料
        /// </summary>
        public static readonly Model Out = new Model { Code = "OUT", Name = "下料" };

        /// <summary>
        /// 回水下料
        /// </summary>
        public static readonly Model AscentOut = new Model { Code = "OUT_ASCENT", Name = "回水下料" };

        /// <summary>
        /// 快速下料
        /// </summary>
        public static readonly Model FastOut = new Model { Code = "OUT_FAST", Name = "快速下料" };

        /// <summary>
        /// 循环下料
        /// </summary>
        public static readonly Model CycleOut = new Model { Code = "CYCLE_OUT", Name = "循环下料" };

        /// <summary>
        /// 管道排水
        /// </summary>
        public static readonly Model Drain = new Model { Code = "DRAIN", Name = "管道排水" };

        /// <summary>
        /// 回水排水
        /// </summary>
        public static readonly Model AscentDrain = new Model { Code = "DRAIN_ASCENT", Name = "回水排水" };

        /// <summary>
        /// 快速排水
        /// </summary>
        public static readonly Model FastDrain = new Model { Code = "DRAIN_FAST", Name = "快速排水" };

        /// <summary>
        /// 回水注水
        /// </summary>
        public static readonly Model AscentFill = new Model { Code = "FILL_ASCENT", Name = "回水注水" };

        /// <summary>
        /// 快速注水
        /// </summary>
        public static readonly Model FastFill = new Model { Code = "FILL_FAST", Name = "快速注水" };

        /// <summary>
        /// 加发酵水
        /// </summary>
        public static readonly Model Ferment = new Model { Code = "FERMENT", Name = "加发酵水" };


        /// <summary>
        /// 加药
        /// </summary>
        public static readonly Model Dosing = new Model { Code = "DOSING", Name = "加药" };

        /// <summary>
        /// 加酸洗
        /// </summary>
        public static readonly Model Pickling = new Model { Code = "PICKING", Name = "加酸洗" };


        /// <summary>
        /// 疏通
        /// </summary>
        public static readonly Model Dredge = new Model { Code = "DREDGE", Name = "疏通" };

        /// <summary>
        /// 人工疏通
        /// </summary>
        public static readonly Model DredgeHuman = new Model { Code = "DREDGE_HUMAN", Name = "人工疏通" };

        /// <summary>
        /// 回罐加水
        /// </summary>
        public static readonly Model AscentWater = new Model { Code = "ASCENT_WATER", Name = "回罐加水" };

        /// <summary>
        /// 回罐加热水
        /// </summary>
        public static readonly Model AscentHot = new Model { Code = "ASCENT_HOT", Name = "回罐加热水" };

        /// <summary>
        /// 回罐清洗
        /// </summary>
        public static readonly Model AscentClean = new Model { Code = "ASCENT_CLEAN", Name = "回罐清洗" };

        /// <summary>
        /// 回罐回流
        /// </summary>
        public static readonly Model AscentReflux = new Model { Code = "ASCENT_REFLUX", Name = "回罐回流" };

        /// <summary>
        /// 回罐放水
        /// </summary>
        public static readonly Model AscentOff = new Model { Code = "ASCENT_OFF", Name = "回罐放水" };

        /// <summary>
        /// 回罐加药
        /// </summary>
        public static readonly Model AscentDosing = new Model { Code = "ASCENT_DOSING", Name = "回罐加药" };

        /// <summary>
        /// 回罐排污
        /// </summary>
        public static readonly Model AscentExpel = new Model { Code = "ASCENT_EXPEL", Name = "回罐排污" };

        /// <summary>
        /// 回罐清排
        /// </summary>
        public static readonly Model AscentWash = new Model { Code = "ASCENT_WASH", Name = "回罐清排" };

        /// <summary>
        /// 酵罐加水
        /// </summary>
        public static readonly Model FermentWater = new Model { Code = "FERMENT_WATER", Name = "酵罐加水" };

        /// <summary>
        /// 酵罐加回水
        /// </summary>
        public static readonly Model FermentAscent = new Model { Code = "FERMENT_ASCENT", Name = "酵罐加回水" };

        /// <summary>
        /// 酵罐进酵
        /// </summary>
        public static readonly Model FermentIn = new Model { Code = "FERMENT_IN", Name = "酵罐进酵" };

        /// <summary>
        /// 酵罐放水
        /// </summary>
        public static readonly Model FermentOff = new Model { Code = "FERMENT_OFF", Name = "酵罐放水" };

        /// <summary>
        /// 药罐加水
        /// </summary>
        public static readonly Model DosingWater = new Model { Code = "DOSING_WATER", Name = "药罐加水" };

        /// <summary>
        /// 药罐放水
        /// </summary>
        public static readonly Model DosingOff = new Model { Code = "DOSING_OFF", Name = "药罐放水" };

        /// <summary>
        /// 药罐加热水
        /// </summary>
        public static readonly Model DosingHot = new Model { Code = "DOSING_HOT", Name = "药罐加热水" };

        /// <summary>
        /// 酸洗放水
        /// </summary>
        public static readonly Model PicklingOff = new Model { Code = "PICKING_OFF", Name = "酸洗放水" };

        /// <summary>
        /// 下料切换
        /// </summary>
        public static readonly Model OutSwitch = new Model { Code = "OUT_SWITCH", Name = "下料切换" };

        /// <summary>
        /// 所有指令
        /// </summary>
        public static Dictionary<string, string> Groups
        {
            // Built anew on each read. The base operations are always present, ADD_HOT adds
            // WaterHot, DRAW_LOOP adds three drawing operations, and PUSH_STYLE picks at most one
            // of two triples. At most 41 of the 44 defined operations therefore appear together.
            get
            {
                // Keyed by display Name with Code as the value, so a lookup by display text gives
                // the code. Add throws ArgumentException if a Name is repeated.
                var dic = new Dictionary<string, string>();

                // Clean, Water and WaterAscent head the list and never depend on pipeline
                // settings.
                dic.Add(Clean.Name, Clean.Code);
                dic.Add(Water.Name, Water.Code);
                dic.Add(WaterAscent.Name, WaterAscent.Code);

                // One call fetches all three settings used below. Their values go through ToString
                // and are then parsed: the first two must read as "True" or "False" in any case,
                // and PUSH_STYLE as an integer. Otherwise bool.Parse or int.Parse throws and the
                // getter fails.
                var pipeConfig = ConfigData.GetByKeys(new List<string> { "ADD_HOT", "DRAW_LOOP", "PUSH_STYLE" });

                //如果添加热水
                if (bool.Parse(pipeConfig["ADD_HOT"].ToString()))
                {
                    // Hot-water filling is listed only when ADD_HOT parses to true.
                    dic.Add(WaterHot.Name, WaterHot.Code);
                }

                //如果启用回路
                if (bool.Parse(pipeConfig["DRAW_LOOP"].ToString()))
                {
                    // Draw, DrawLoop and DrawPipe are added or left out together, following
                    // DRAW_LOOP.
                    dic.Add(Draw.Name, Draw.Code);
                    dic.Add(DrawLoop.Name, DrawLoop.Code);
                    dic.Add(DrawPipe.Name, DrawPipe.Code);
                }

                // From here to the push-style check, every entry is added regardless of
                // configuration.
                dic.Add(Charge.Name, Charge.Code);
                dic.Add(Reflux.Name, Reflux.Code);
                dic.Add(Creaming.Name, Creaming.Code);
                dic.Add(Push.Name, Push.Code);
                dic.Add(CyclePush.Name, CyclePush.Code);
                dic.Add(Out.Name, Out.Code);
                dic.Add(OutSwitch.Name, OutSwitch.Code);
                dic.Add(CycleOut.Name, CycleOut.Code);
                dic.Add(Drain.Name, Drain.Code);
                dic.Add(Off.Name, Off.Code);
                dic.Add(Dredge.Name, Dredge.Code);
                dic.Add(DredgeHuman.Name, DredgeHuman.Code);
                dic.Add(Ferment.Name, Ferment.Code);

                //加药 加酸洗 开关
                dic.Add(Dosing.Name, Dosing.Code);
                // Dosing and Pickling are always added here, though PowerGroups can drop them
                // through their OP switches.
                dic.Add(Pickling.Name, Pickling.Code);

                //回罐操作
                dic.Add(AscentWater.Name, AscentWater.Code);
                // The eight tank operations below, and the ferment, dosing and pickling-off groups
                // after them, are also unconditional in this getter.
                dic.Add(AscentHot.Name, AscentHot.Code);
                dic.Add(AscentClean.Name, AscentClean.Code);
                dic.Add(AscentReflux.Name, AscentReflux.Code);
                dic.Add(AscentDosing.Name, AscentDosing.Code);
                dic.Add(AscentOff.Name, AscentOff.Code);
                dic.Add(AscentExpel.Name, AscentExpel.Code);
                dic.Add(AscentWash.Name, AscentWash.Code);

                //酵罐操作
                dic.Add(FermentWater.Name, FermentWater.Code);
                dic.Add(FermentAscent.Name, FermentAscent.Code);
                dic.Add(FermentIn.Name, FermentIn.Code);
                dic.Add(FermentOff.Name, FermentOff.Code);

                //药罐操作
                dic.Add(DosingWater.Name, DosingWater.Code);
                dic.Add(DosingHot.Name, DosingHot.Code);
                dic.Add(DosingOff.Name, DosingOff.Code);

                //酸洗操作
                dic.Add(PicklingOff.Name, PicklingOff.Code);

                // PUSH_STYLE is compared with two constants on ConfigData, and a value matching
                // neither adds no push-style entries. Example: when PUSH_STYLE equals
                // ConfigData.PUSH_FAST, FastOut, FastDrain and FastFill are added and the three
                // Ascent entries stay out.
                var pushType = int.Parse(pipeConfig["PUSH_STYLE"].ToString());
                if (pushType == ConfigData.PUSH_ASCENT)
                {
                    dic.Add(AscentOut.Name, AscentOut.Code);
                    dic.Add(AscentDrain.Name, AscentDrain.Code);
                    dic.Add(AscentFill.Name, AscentFill.Code);
                }
                else if (pushType == ConfigData.PUSH_FAST)
                {
                    dic.Add(FastOut.Name, FastOut.Code);
                    dic.Add(FastDrain.Name, FastDrain.Code);
                    dic.Add(FastFill.Name, FastFill.Code);
                }
                // The caller gets its own dictionary, so changing it does not affect later reads.
                return dic;
            }
        }

        /// <summary>
        /// 所有指令
        /// </summary>
        public static Dictionary<string, string> PowerGroups
        {
            // Same selection as Groups for the same settings, plus one more gate per operation:
            // the setting named "OP-" followed by the Code must be exactly "1" after ToString. For
            // example, Dredge is kept only when "OP-DREDGE" reads "1"; "0", "true" or " 1" drop
            // it. The result is thus always a subset of Groups built from the same settings.
            get
            {
                // Holds the per-operation switches. Each lookup below indexes it with "OP-" plus
                // the Code, so a switch is found under a key built from the Code, not from the
                // field name.
                var config = ConfigData.GetOp();

                var dic = new Dictionary<string, string>();

                // Each block below repeats one test and one Add, in the same order as Groups.
                if (config["OP-" + Clean.Code].ToString() == "1")
                {
                    dic.Add(Clean.Name, Clean.Code);
                }

                if (config["OP-" + Water.Code].ToString() == "1")
                {
                    dic.Add(Water.Name, Water.Code);
                }

                if (config["OP-" + WaterAscent.Code].ToString() == "1")
                {
                    dic.Add(WaterAscent.Name, WaterAscent.Code);
                }

                // Read separately from config on each access; the same parsing rules as in Groups
                // apply.
                var pipeConfig = ConfigData.GetByKeys(new List<string> { "ADD_HOT", "DRAW_LOOP", "PUSH_STYLE" });

                //如果添加热水
                if (bool.Parse(pipeConfig["ADD_HOT"].ToString()) && config["OP-" + WaterHot.Code].ToString() == "1")
                {
                    // Reached only when ADD_HOT is true and OP-WATER_HOT is "1". && tests the
                    // hot-water flag first, so the OP switch is not read when hot water is off.
                    dic.Add(WaterHot.Name, WaterHot.Code);
                }

                //如果启用回路
                if (bool.Parse(pipeConfig["DRAW_LOOP"].ToString()))
                {
                    // The three drawing switches are read only when DRAW_LOOP is true. When it is
                    // false, none of the three is added, whatever their OP values.
                    if (config["OP-" + Draw.Code].ToString() == "1")
                    {
                        dic.Add(Draw.Name, Draw.Code);
                    }

                    if (config["OP-" + DrawLoop.Code].ToString() == "1")
                    {
                        dic.Add(DrawLoop.Name, DrawLoop.Code);
                    }

                    if (config["OP-" + DrawPipe.Code].ToString() == "1")
                    {
                        dic.Add(DrawPipe.Name, DrawPipe.Code);
                    }
                }

                // From Charge down to PicklingOff, each operation depends only on its own OP
                // switch, not on ADD_HOT, DRAW_LOOP or PUSH_STYLE.
                if (config["OP-" + Charge.Code].ToString() == "1")
                {
                    dic.Add(Charge.Name, Charge.Code);
                }

                if (config["OP-" + Reflux.Code].ToString() == "1")
                {
                    dic.Add(Reflux.Name, Reflux.Code);
                }
                if (config["OP-" + Creaming.Code].ToString() == "1")
                {
                    dic.Add(Creaming.Name, Creaming.Code);
                }
                if (config["OP-" + Push.Code].ToString() == "1")
                {
                    dic.Add(Push.Name, Push.Code);
                }
                if (config["OP-" + CyclePush.Code].ToString() == "1")
                {
                    dic.Add(CyclePush.Name, CyclePush.Code);
                }
                if (config["OP-" + Out.Code].ToString() == "1")
                {
                    dic.Add(Out.Name, Out.Code);
                }
                if (config["OP-" + OutSwitch.Code].ToString() == "1")
                {
                    dic.Add(OutSwitch.Name, OutSwitch.Code);
                }
                if (config["OP-" + CycleOut.Code].ToString() == "1")
                {
                    dic.Add(CycleOut.Name, CycleOut.Code);
                }
                if (config["OP-" + Drain.Code].ToString() == "1")
                {
                    dic.Add(Drain.Name, Drain.Code);
                }
                if (config["OP-" + Off.Code].ToString() == "1")
                {
                    dic.Add(Off.Name, Off.Code);
                }
                if (config["OP-" + Dredge.Code].ToString() == "1")
                {
                    dic.Add(Dredge.Name, Dredge.Code);
                }
                if (config["OP-" + DredgeHuman.Code].ToString() == "1")
                {
                    dic.Add(DredgeHuman.Name, DredgeHuman.Code);
                }
                if (config["OP-" + Ferment.Code].ToString() == "1")
                {
                    dic.Add(Ferment.Name, Ferment.Code);
                }

                //加药 加酸洗 开关
                if (config["OP-" + Dosing.Code].ToString() == "1")
                {
                    dic.Add(Dosing.Name, Dosing.Code);
                }
                if (config["OP-" + Pickling.Code].ToString() == "1")
                {
                    dic.Add(Pickling.Name, Pickling.Code);
                }

                //回罐操作
                if (config["OP-" + AscentWater.Code].ToString() == "1")
                {
                    dic.Add(AscentWater.Name, AscentWater.Code);
                }

                if (config["OP-" + AscentHot.Code].ToString() == "1")
                {
                    dic.Add(AscentHot.Name, AscentHot.Code);
                }

                if (config["OP-" + AscentClean.Code].ToString() == "1")
                {
                    dic.Add(AscentClean.Name, AscentClean.Code);
                }
                if (config["OP-" + AscentReflux.Code].ToString() == "1")
                {
                    dic.Add(AscentReflux.Name, AscentReflux.Code);
                }
                if (config["OP-" + AscentDosing.Code].ToString() == "1")
                {
                    dic.Add(AscentDosing.Name, AscentDosing.Code);
                }
                if (config["OP-" + AscentOff.Code].ToString() == "1")
                {
                    dic.Add(AscentOff.Name, AscentOff.Code);
                }
                if (config["OP-" + AscentExpel.Code].ToString() == "1")
                {
                    dic.Add(AscentExpel.Name, AscentExpel.Code);
                }
                if (config["OP-" + AscentWash.Code].ToString() == "1")
                {
                    dic.Add(AscentWash.Name, AscentWash.Code);
                }
                //酵罐操作
                if (config["OP-" + FermentWater.Code].ToString() == "1")
                {
                    dic.Add(FermentWater.Name, FermentWater.Code);
                }
                if (config["OP-" + FermentAscent.Code].ToString() == "1")
                {
                    dic.Add(FermentAscent.Name, FermentAscent.Code);
                }
                if (config["OP-" + FermentIn.Code].ToString() == "1")
                {
                    dic.Add(FermentIn.Name, FermentIn.Code);
                }
                if (config["OP-" + FermentOff.Code].ToString() == "1")
                {
                    dic.Add(FermentOff.Name, FermentOff.Code);
                }

                //药罐操作
                if (config["OP-" + DosingWater.Code].ToString() == "1")
                {
                    dic.Add(DosingWater.Name, DosingWater.Code);
                }
                if (config["OP-" + DosingHot.Code].ToString() == "1")
                {
                    dic.Add(DosingHot.Name, DosingHot.Code);
                }
                if (config["OP-" + DosingOff.Code].ToString() == "1")
                {
                    dic.Add(DosingOff.Name, DosingOff.Code);
                }

                //酸洗操作
                if (config["OP-" + PicklingOff.Code].ToString() == "1")
                {
                    dic.Add(PicklingOff.Name, PicklingOff.Code);
                }

                //推料指令
                var pushType = int.Parse(pipeConfig["PUSH_STYLE"].ToString());
                // Only the switches of the active push style are read. With PUSH_ASCENT,
                // OP-OUT_ASCENT, OP-DRAIN_ASCENT and OP-FILL_ASCENT decide each entry and the
                // fast-style switches are ignored; a style matching neither constant adds nothing.
                if (pushType == ConfigData.PUSH_ASCENT)
                {
                    if (config["OP-" + AscentOut.Code].ToString() == "1")
                    {
                        dic.Add(AscentOut.Name, AscentOut.Code);
                    }
                    if (config["OP-" + AscentDrain.Code].ToString() == "1")
                    {
                        dic.Add(AscentDrain.Name, AscentDrain.Code);
                    }
                    if (config["OP-" + AscentFill.Code].ToString() == "1")
                    {
                        dic.Add(AscentFill.Name, AscentFill.Code);
                    }
                }
                else if (pushType == ConfigData.PUSH_FAST)
                {
                    // Mirrors the branch above for PUSH_FAST, reading OP-OUT_FAST, OP-DRAIN_FAST
                    // and OP-FILL_FAST.
                    if (config["OP-" + FastOut.Code].ToString() == "1")
                    {
                        dic.Add(FastOut.Name, FastOut.Code);
                    }
                    if (config["OP-" + FastDrain.Code].ToString() == "1")
                    {
                        dic.Add(FastDrain.Name, FastDrain.Code);
                    }
                    if (config["OP-" + FastFill.Code].ToString() == "1")
                    {
                        dic.Add(FastFill.Name, FastFill.Code);
                    }
                }
                // A new dictionary per call, as in Groups.
                return dic;
            }
        }

        /// <summary>
        /// A plain pair of a code and a display name, reached from outside as OptGroup.Model.
        /// </summary>
        public class Model
        {
            /// <summary>
            /// Upper-case identifier, also used to build the "OP-" switch key in PowerGroups.
            /// </summary>
            public string Code { get; set; }
            /// <summary>
            /// Display text, used as the dictionary key in both getters.
            /// </summary>
            public string Name { get; set; }
        }
    }
}
