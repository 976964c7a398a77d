/*
 * Keeps the program's settings as key/value text rows of ConfigModel in the database reached
 * through GetDb, and fixes every key name and coded value the rest of the program uses to read
 * them. Init writes the full default row set in one batch. GetOne, GetAll, GetByKeys and GetOp
 * read rows back, and UpdateValue and SaveFeed overwrite existing rows. AddOne is the only method
 * that checks whether a key exists before inserting. Every value is stored as a string, so callers
 * parse numbers and booleans themselves, and the reading methods expect Init or AddOne to have
 * created the row already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData.Models;
using Newtonsoft.Json;
using SqlSugar;

namespace LineData
{
    /// <summary>
    /// Static-only access layer over the ConfigModel table. Each method takes a fresh client from
    /// GetDb() and runs one query or command, so no state is kept here between calls.
    /// </summary>
    public class ConfigData : DataBase
    {
        /// <summary>
        /// Prefix shared by the per-operation switch keys. A key is built as OP + OptGroup.X.Code;
        /// for example, a group whose Code is "A" is stored under "OP-A". GetOp selects rows by
        /// this prefix, so no other key may start with it.
        /// </summary>
        public const string OP = "OP-";
        /// <summary>
        /// Stored values for an "OP-" key: OP_NONE turns that operation group off and OP_HAS turns
        /// it on. They are written with ToString(), so rows hold "0" or "1".
        /// </summary>
        public const int OP_NONE = 0;
        public const int OP_HAS = 1;
        /// <summary>
        /// Coded values for the PUSH_STYLE setting. Init seeds PUSH_TANK.
        /// </summary>
        public const int PUSH_TANK = 0;
        public const int PUSH_ASCENT = 1;
        public const int PUSH_FAST = 2;
        public const int PUSH_CYCLE = 3;
        /// <summary>
        /// Coded values for the MEAL_EXPORT_TYPE setting. Init seeds EXPORT_NONE.
        /// </summary>
        public const int EXPORT_NONE = 0;
        public const int EXPORT_CALC = 1;
        public const int EXPORT_REAL = 2;
        public const int EXPORT_ALL = 3;
        /// <summary>
        /// Coded values for the FEED_STYLE and BRANCH_SUB_STATUS settings. Init seeds
        /// FEED_STYLE_NORMAL for both.
        /// </summary>
        public const int FEED_STYLE_NORMAL = 0;
        public const int FEED_STYLE_DELIVER = 1;
        /// <summary>
        /// Key names follow. Each constant's text is the exact Key string stored in the table, so
        /// renaming a value orphans existing rows unless they are migrated.
        /// </summary>
        public const string DB_VERSION = "DB_VERSION";
        public const string WATER_SPEED = "WATER_SPEED";
        public const string BACK_SPEED = "BACK_SPEED";
        public const string CLEAR_SPEED = "CLEAR_SPEED";
        public const string DRAIN_SPEED = "DRAIN_SPEED";
        public const string FILL_SPEED = "FILL_SPEED";
        public const string SUPPLY_SPEED = "SUPPLY_SPEED";
        public const string ASCENT_SPEED = "ASCENT_SPEED";
        public const string CHARGE_FLY = "CHARGE_FLY";
        public const string CLEAR_FLY = "CLEAR_FLY";
        public const string FORAGE_WEIGHT = "FORAGE_WEIGHT";
        public const string UNIT_WATER_WEIGHT = "UNIT_WATER_WEIGHT";
        public const string MODE_TEST = "MODE_TEST";
        public const string MODE_STATISTICS = "MODE_STATISTICS";
        public const string MODE_DEBUG = "MODE_DEBUG";
        public const string MODE_ERROR = "MODE_ERROR";
        public const string ALARM_WATER = "ALARM_WATER";
        public const string ALARM_CHARGE = "ALARM_CHARGE";
        public const string ALARM_OUT = "ALARM_OUT";
        public const string ALARM_PUSH = "ALARM_PUSH";
        public const string ALARM_DRAIN = "ALARM_DRAIN";
        public const string ALARM_CLEAN = "ALARM_CLEAN";
        public const string ALARM_FERMENT = "ALARM_FERMENT";
        public const string ALARM_DOSING = "ALARM_DOSING";
        public const string ALARM_FILL = "ALARM_FILL";
        public const string ALARM_WATER_OUT = "ALARM_WATER_OUT";
        public const string ALARM_SUPPLY = "ALARM_SUPPLY";
        public const string ALARM_AUTO = "ALARM_AUTO";
        public const string ALARM_WEIGHT = "ALARM_WEIGHT";
        public const string ALARM_MIX = "ALARM_MIX";
        public const string ALARM_FLOW = "ALARM_FLOW";
        public const string ALARM_MIX_GAP = "ALARM_MIX_GAP";
        public const string ERROR_MAIN = "ERROR_MAIN";
        public const string ERROR_PORT = "ERROR_PORT";
        public const string NET_USERNAME = "NET_USERNAME";
        public const string NET_PASSWORD = "NET_PASSWORD";
        public const string ADD_ASCENT = "ADD_ASCENT";
        public const string MIN_FILL = "MIN_FILL";
        public const string CHARGE_BACK = "CHARGE_BACK";
        public const string WASH_WEIGHT = "WASH_WEIGHT";
        public const string WASH_ASCENT = "WASH_ASCENT";
        public const string WASH_ASCENT_WEIGHT = "WASH_ASCENT_WEIGHT";
        public const string PUSH_STIR = "PUSH_STIR";
        public const string BACK_NO_STOP = "BACK_NO_STOP";
        public const string PUSH_SKIP_WEIGHT = "PUSH_SKIP_WEIGHT";
        public const string DOSING_FERMENT = "DOSING_FERMENT";
        public const string PRE_STIR = "PRE_STIR";
        public const string STOP_STIR = "STOP_STIR";
        public const string MEAL_WATER = "MEAL_WATER";
        public const string CHARGE_SWITCH = "CHARGE_SWITCH";
        public const string SWITCH_DELAY = "SWITCH_DELAY";
        public const string WATER_BACK = "WATER_BACK";
        public const string OUT_LIMIT = "OUT_LIMIT";
        public const string IN_OPEN = "IN_OPEN";
        public const string IN_NUM = "IN_NUM";
        public const string IN_DELAY = "IN_DELAY";
        public const string OUT_STAT = "OUT_STAT";
        public const string MISTAKE_STAT = "MISTAKE_STAT";
        public const string OUT_CORRECT = "OUT_CORRECT";
        public const string MIN_SCALE = "MIN_SCALE";
        public const string MANY_BRANCH = "MANY_BRANCH";
        public const string FLOW_CTRL = "FLOW_CTRL";
        public const string WITH_OUT_FEED = "WITH_OUT_FEED";
        public const string MIX_DREDGE = "MIX_DREDGE";
        public const string DRAW_LOOP = "DRAW_LOOP";
        public const string ADD_HOT = "ADD_HOT";
        public const string PUSH_STYLE = "PUSH_STYLE";
        public const string RENEW_TIME = "RENEW_TIME";
        public const string RESTART_SUSPEND = "RESTART_SUSPEND";
        public const string MEAL_EXPORT_TYPE = "MEAL_EXPORT_TYPE";
        public const string USER_TEST_WATER = "USER_TEST_WATER";
        public const string STIR_KEEP_LIMIT = "STIR_KEEP_LIMIT";
        public const string RUN_TIME = "RUN_TIME";
        /// <summary>
        /// Key under which the settings password is stored. Its seeded value is set in Init.
        /// </summary>
        public const string SETTING_PWD = "SETTING_PWD";
        public const string RESTART_MAIN = "RESTART_MAIN";
        public const string RESTART_HOUR = "RESTART_HOUR";
        public const string BRANCH_VIEW = "BRANCH_VIEW";
        public const string HISTORY_TIP = "HISTORY_TIP";
        public const string TIP_UNIT = "TIP_UNIT";
        public const string REGISTER_DATA = "REGISTER_DATA";
        /// <summary>
        /// Fixed text written as the initial REGISTER_DATA value by Init. It is stored exactly as
        /// given and is not parsed anywhere in this class.
        /// </summary>
        public const string REGISTER_INIT = "l2iiUNbuSvfewPdaiKMF1xT8Ct/L4b6S9fJm8J7AB2swsPRD1d/6uWrFmRcGrn//IsiTCPR92vsrrH/5zipmt5lUgzLBM0NQL1zBVZh/JKf5kWnYCAPPTXsTniRZXsBjQ2LQ4Q1AjW0A8FTHMFSE6UZZD7FEp3ipOwyGBddGjhQ=";
        public const string MAKE_FERMENT = "MAKE_FERMENT";
        /// <summary>
        /// The constant name and its stored key text differ: rows for this setting are keyed
        /// "CLEAN_PIPE", and that string is what must be used when the table is queried directly.
        /// </summary>
        public const string CLEAN_OUT = "CLEAN_PIPE";
        public const string MAKE_FERMENT_CHARGE = "MAKE_FERMENT_CHARGE";
        public const string ZENVOVAN_UP = "ZENVOVAN_UP";
        public const string ZENVOVAN_NUM = "ZENVOVAN_NUM";
        public const string BRANCH_SWITCH = "BRANCH_SWITCH";
        public const string BRANCH_SUB = "BRANCH_SUB";
        public const string BRANCH_SUB_STATUS = "BRANCH_SUB_STATUS";
        public const string DATA_GATHER = "DATA_GATHER";
        public const string ROOM_FEED = "ROOM_FEED";
        public const string FEED_STYLE = "FEED_STYLE";
        public const string USER_FEED = "USER_FEED";
        public const string VIEW_SCALE = "VIEW_SCALE";
        public const string FERMENT_AUTO_STIR = "FERMENT_AUTO_STIR";
        public const string FERMENT_AUTO_MINUTE = "FERMENT_AUTO_MINUTE";
        public const string FERMENT_AUTO_GAP = "FERMENT_AUTO_GAP";

        /// <summary>
        /// Seeds the table with one row per known setting, in a single batched insert. It does not
        /// check for existing rows, so it fits only a table that lacks these keys. To add a single
        /// new key to a populated table, use AddOne, which checks first.
        /// </summary>
        public static void Init()
        {
            // Every Value is text. Booleans come from bool.ToString() ("True"/"False"), integers
            // from int.ToString(), and the OP/PUSH/EXPORT/FEED codes from the constants above.
            // Readers must parse these forms back.
            List<ConfigModel> list = new List<ConfigModel>
                                  {
                                          new ConfigModel {Key = DB_VERSION, Value = DataManager.VERSON_NO.ToString()},

                                          new ConfigModel {Key = WATER_SPEED, Value = "30"},
                                          new ConfigModel {Key = BACK_SPEED, Value = "50"},
                                          new ConfigModel {Key = CLEAR_SPEED, Value = " 30 "},
                                          new ConfigModel {Key = DRAIN_SPEED, Value = "30"},
                                          new ConfigModel {Key = FILL_SPEED, Value = "30"},
                                          new ConfigModel {Key = SUPPLY_SPEED, Value = "30"},
                                          new ConfigModel {Key = ASCENT_SPEED, Value = "30"},

                                          new ConfigModel {Key = CHARGE_FLY, Value = "0"},
                                          new ConfigModel {Key = CLEAR_FLY, Value = "0"},

                                          new ConfigModel {Key = FORAGE_WEIGHT, Value = "8000"},
                                          new ConfigModel {Key = UNIT_WATER_WEIGHT, Value = "1.575"},

                                          //模式
                                          new ConfigModel {Key = MODE_TEST, Value = false.ToString()},
                                          new ConfigModel {Key = MODE_STATISTICS, Value = false.ToString()},
                                          new ConfigModel {Key = MODE_DEBUG, Value = false.ToString()},
                                          new ConfigModel {Key = MODE_ERROR, Value = false.ToString()},

                                          //报警超时
                                          new ConfigModel {Key = ALARM_WATER, Value = "30"},
                                          new ConfigModel {Key = ALARM_CHARGE, Value = "30"},
                                          new ConfigModel {Key = ALARM_OUT, Value = "30"},
                                          new ConfigModel {Key = ALARM_PUSH, Value = "30"},
                                          new ConfigModel {Key = ALARM_DRAIN, Value = "30"},
                                          new ConfigModel {Key = ALARM_CLEAN, Value = "30"},
                                          new ConfigModel {Key = ALARM_FERMENT, Value = "30"},
                                          new ConfigModel {Key = ALARM_DOSING, Value = "30"},
                                          new ConfigModel {Key = ALARM_FILL, Value = "30"},
                                          new ConfigModel {Key = ALARM_WATER_OUT, Value = "30"},
                                          new ConfigModel {Key = ALARM_SUPPLY, Value = "30"},
                                          new ConfigModel {Key = ALARM_AUTO, Value = "30"},
                                          new ConfigModel {Key = ALARM_WEIGHT, Value = "5"},
                                          new ConfigModel {Key = ALARM_MIX, Value = "30"},
                                          new ConfigModel {Key = ALARM_FLOW, Value = "3"},
                                          new ConfigModel {Key = ALARM_MIX_GAP, Value = "20"},

                                          //异常锁定
                                          new ConfigModel {Key = ERROR_MAIN, Value = "0"},
                                          new ConfigModel {Key = ERROR_PORT, Value = "0"},

                                          new ConfigModel {Key = SETTING_PWD, Value = "06251112"},

                                          new ConfigModel {Key = PUSH_STYLE, Value = PUSH_TANK.ToString()},

                                          new ConfigModel {Key = NET_USERNAME, Value = ""},

                                          new ConfigModel {Key = NET_PASSWORD, Value = ""},

                                          new ConfigModel {Key = RENEW_TIME, Value = "6"},

                                          new ConfigModel {Key = RESTART_SUSPEND, Value = true.ToString()},

                                          new ConfigModel {Key = ADD_HOT, Value = false.ToString()},

                                          new ConfigModel {Key = DRAW_LOOP, Value = false.ToString()},
                                          new ConfigModel {Key = ADD_ASCENT, Value = false.ToString()},

                                          new ConfigModel {Key = MIN_FILL, Value = "5"},
                                          new ConfigModel {Key = CHARGE_BACK, Value = false.ToString()},
                                          new ConfigModel {Key = WASH_WEIGHT, Value = 50.ToString()},

                                          new ConfigModel {Key = PUSH_STIR, Value = true.ToString()},
                                          new ConfigModel {Key = BACK_NO_STOP, Value = true.ToString()},
                                          new ConfigModel {Key = PUSH_SKIP_WEIGHT, Value = "20"},

                                          new ConfigModel {Key = DOSING_FERMENT, Value = true.ToString()},

                                          new ConfigModel {Key = USER_TEST_WATER, Value = false.ToString()},

                                          new ConfigModel {Key = PRE_STIR, Value = false.ToString()},
                                          new ConfigModel {Key = STOP_STIR, Value = "0"},

                                          new ConfigModel {Key = MEAL_WATER, Value = false.ToString()},

                                          new ConfigModel {Key = CHARGE_SWITCH, Value = false.ToString()},
                                          new ConfigModel {Key = SWITCH_DELAY, Value = 7.ToString()},

                                          new ConfigModel {Key = WATER_BACK, Value = false.ToString()},

                                          new ConfigModel {Key = WASH_ASCENT, Value = false.ToString()},
                                          new ConfigModel {Key = WASH_ASCENT_WEIGHT, Value = 0.ToString()},

                                          new ConfigModel {Key = OUT_LIMIT, Value = true.ToString()},

                                          new ConfigModel {Key = IN_OPEN, Value = false.ToString()},
                                          new ConfigModel {Key = IN_NUM, Value = 3.ToString()},
                                          new ConfigModel {Key = IN_DELAY, Value = 2000.ToString()},

                                          new ConfigModel {Key = OUT_STAT, Value = true.ToString()},
                                          new ConfigModel {Key = MISTAKE_STAT, Value = "2"},
                                          new ConfigModel {Key = OUT_CORRECT, Value = "0.3"},

                                          new ConfigModel {Key = MIN_SCALE, Value = "2.5"},

                                          new ConfigModel {Key = MANY_BRANCH, Value = false.ToString()},

                                          new ConfigModel {Key = RESTART_MAIN, Value = false.ToString()},
                                          new ConfigModel {Key = RESTART_HOUR, Value = 3.ToString()},

                                          new ConfigModel {Key = BRANCH_VIEW, Value = 0.ToString()},
                                          new ConfigModel {Key = HISTORY_TIP, Value = false.ToString()},
                                          new ConfigModel {Key = TIP_UNIT, Value = ""},
                                          new ConfigModel {Key = STIR_KEEP_LIMIT, Value = 60.ToString()},
                                          new ConfigModel {Key = RUN_TIME, Value = "1970-01-01 00:00:00"},

                                          new ConfigModel {Key = FLOW_CTRL, Value = false.ToString()},
                                          new ConfigModel {Key = WITH_OUT_FEED, Value = false.ToString()},

                                          new ConfigModel {Key = MIX_DREDGE, Value = "0"},//搅拌清池

                                          new ConfigModel {Key = OP + OptGroup.Clean.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.Water.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.Charge.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.Reflux.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.Push.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.CyclePush.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.Out.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.CycleOut.Code
                                                                , Value = OP_NONE.ToString()
                                                          },
                                          new ConfigModel {Key = OP + OptGroup.Drain.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.Off.Code, Value = OP_NONE.ToString()},

                                          new ConfigModel {Key = OP + OptGroup.Ferment.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.FermentWater.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.FermentIn.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.FermentOff.Code
                                                                , Value = OP_NONE.ToString()
                                                          },
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.FermentAscent.Code
                                                                , Value = OP_NONE.ToString()
                                                          },

                                          new ConfigModel {Key = OP + OptGroup.Dosing.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentWater.Code
                                                                , Value = OP_HAS.ToString()
                                                          },
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentClean.Code
                                                                , Value = OP_HAS.ToString()
                                                          },
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentReflux.Code
                                                                , Value = OP_HAS.ToString()
                                                          },
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.WaterAscent.Code
                                                                , Value = OP_HAS.ToString()
                                                          },
                                          new ConfigModel {Key = OP + OptGroup.WaterHot.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.AscentOut.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentDrain.Code
                                                                , Value = OP_NONE.ToString()
                                                          },
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentFill.Code
                                                                , Value = OP_HAS.ToString()
                                                          },
                                          new ConfigModel {Key = OP + OptGroup.AscentOff.Code, Value = OP_NONE.ToString()},

                                          new ConfigModel {Key = OP + OptGroup.FastOut.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.FastDrain.Code, Value = OP_HAS.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.FastFill.Code, Value = OP_HAS.ToString()},

                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentExpel.Code
                                                                , Value = OP_NONE.ToString()
                                                          },
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentWash.Code
                                                                , Value = OP_NONE.ToString()
                                                          },

                                          new ConfigModel {Key = OP + OptGroup.Draw.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.DrawLoop.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.DrawPipe.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.DosingWater.Code
                                                                , Value = OP_NONE.ToString()
                                                          },
                                          new ConfigModel {Key = OP + OptGroup.Dredge.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.DredgeHuman.Code
                                                                , Value = OP_NONE.ToString()
                                                          },
                                          new ConfigModel {Key = OP + OptGroup.OutSwitch.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.Creaming.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentHot.Code
                                                                , Value = OP_NONE.ToString()
                                                          },
                                          new ConfigModel {
                                                                  Key = OP + OptGroup.AscentDosing.Code
                                                                , Value = OP_NONE.ToString()
                                                          },
                                          new ConfigModel {Key = OP + OptGroup.DosingHot.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.DosingOff.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.Pickling.Code, Value = OP_NONE.ToString()},
                                          new ConfigModel {Key = OP + OptGroup.PicklingOff.Code, Value = OP_NONE.ToString()},

                                          new ConfigModel {Key = REGISTER_DATA, Value = REGISTER_INIT},

                                          new ConfigModel {Key = MAKE_FERMENT, Value = false.ToString()},
                                          new ConfigModel {Key = CLEAN_OUT, Value = false.ToString()},

                                          new ConfigModel {Key = MEAL_EXPORT_TYPE, Value = EXPORT_NONE.ToString()},

                                          new ConfigModel {
                                                                  Key = MAKE_FERMENT_CHARGE
                                                                , Value = true.ToString()
                                                          },
                                          new ConfigModel {Key = ZENVOVAN_UP, Value = false.ToString()},
                                          new ConfigModel {Key = ZENVOVAN_NUM, Value = string.Empty},
                                          new ConfigModel {Key = BRANCH_SWITCH, Value = false.ToString()},
                                          new ConfigModel {Key = DATA_GATHER, Value = false.ToString()},
                                          new ConfigModel {Key = BRANCH_SUB, Value = false.ToString()},
                                          new ConfigModel {Key = BRANCH_SUB_STATUS, Value = FEED_STYLE_NORMAL.ToString()},
                                          new ConfigModel {
                                                                  Key = ROOM_FEED
                                                                , Value = ""
                                                          },
                                          new ConfigModel {
                                                                  Key = FEED_STYLE
                                                                , Value = FEED_STYLE_NORMAL.ToString()
                                                          },
                                          new ConfigModel {
                                                                  Key = USER_FEED
                                                                , Value = false.ToString()
                                                          },

                                          new ConfigModel {Key = VIEW_SCALE, Value = "1"},
                                          new ConfigModel {Key = FERMENT_AUTO_STIR, Value = ""},
                                          new ConfigModel {Key = FERMENT_AUTO_MINUTE, Value = "2"},
                                          new ConfigModel {Key = FERMENT_AUTO_GAP, Value = "120"},
                                  };
            // One Insertable call over the whole list writes all default rows in a single command
            // rather than one round trip per key.
            GetDb().Insertable(list).ExecuteCommand();
        }

        /// <summary>
        /// Returns every operation-group switch, keyed by its full "OP-..." name. For example, a
        /// row "OP-A" with value "1" means that group is enabled (OP_HAS).
        /// </summary>
        public static Dictionary<string, object> GetOp()
        {
            // StartsWith(OP) is turned into a prefix match on Key by the SqlSugar query. The
            // values stay as stored strings boxed as object, so callers compare them against
            // OP_HAS.ToString() or parse them.
            return GetDb().Queryable<ConfigModel>().Where(t => t.Key.StartsWith(OP)).ToDictionary(it => it.Key, it => it.Value);
        }

        /// <summary>
        /// Reads the feed table kept as JSON text under ROOM_FEED and returns it as a FeedConfig.
        /// When the stored text deserializes to null, it returns the built-in default table
        /// instead.
        /// </summary>
        public static FeedConfig GetFeed()
        {
            // Requires the ROOM_FEED row to exist: First() on SqlSugar yields null when nothing
            // matches, and .Value is then read from that null. Init seeds this row.
            FeedConfig config = JsonConvert.DeserializeObject<FeedConfig>(GetDb().Queryable<ConfigModel>().Where(it => it.Key == ROOM_FEED).First().Value.ToString());
            // Only a null result from JsonConvert triggers the defaults. Malformed JSON makes
            // DeserializeObject throw instead of falling back.
            if (config == null)
            {
                // The default table holds Normal, a single value of 3. Pregnant is a list of seven
                // values starting at 3.5, and Partum is a list of rows with seven values each. In
                // Partum, the values rise row by row from all 1s up to rows running 5.5 through
                // 8.5. The defaults are built in memory and not written back; SaveFeed must be
                // called to persist them.
                config = new FeedConfig
                         {
                             Normal = 3,
                             Pregnant = new List<double> {3.5, 3, 3, 3, 3, 3, 3},
                             Partum = new List<List<double>>
                                      {
                                              new List<double> {1, 1, 1, 1, 1, 1, 1},
                                              new List<double> {2, 2, 2, 2, 2, 2, 2},
                                              new List<double> {2.5, 2.5, 2.5, 2.5, 2.5, 2.5, 2.5},
                                              new List<double> {3, 3, 3, 3, 3, 3, 3},
                                              new List<double> {3.5, 3.5, 3.5, 3.5, 3.5, 3.5, 3.5},
                                              new List<double> {4, 4, 4, 4, 4, 4, 4},
                                              new List<double> {4.5, 4.5, 4.5, 5, 5, 5.5, 5.5},
                                              new List<double> {5, 5, 5, 6, 6, 6.5, 6.5},
                                              new List<double> {5, 5.5, 6, 6.5, 7, 7.5, 7.5},
                                              new List<double> {5, 5.5, 6, 6.5, 7, 7.5, 8},
                                              new List<double> {5, 5.5, 6, 6.5, 7, 7.5, 8},
                                              new List<double> {5, 5.5, 6, 6.5, 7, 7.5, 8},
                                              new List<double> {5, 5.5, 6, 6.5, 7, 7.5, 8},
                                              new List<double> {5, 5.5, 6, 6.5, 7, 7.5, 8},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5},
                                              new List<double> {5.5, 6, 6.5, 7, 7.5, 8, 8.5}
                                      }
                         };
            }
            // The returned object is either freshly deserialized or freshly built, so callers may
            // change it before passing it to SaveFeed.
            return config;
        }

        /// <summary>
        /// Replaces the ROOM_FEED value with the JSON serialization of the given FeedConfig.
        /// GetFeed reads that JSON back on its next call.
        /// </summary>
        public static void SaveFeed(FeedConfig feed)
        {
            // Updateable updates only a row that already exists, so if ROOM_FEED is missing
            // nothing is stored. Serializing null produces the JSON text "null", which GetFeed
            // reads back as null and then swaps for the default table.
            GetDb().Updateable(new ConfigModel {Key = ROOM_FEED, Value = JsonConvert.SerializeObject(feed)}).ExecuteCommand();
        }

        /// <summary>
        /// Returns the raw string value for one key. Callers must parse it, for example bool.Parse
        /// for "True"/"False" values or int/double parsing for numeric ones.
        /// </summary>
        public static string GetOne(string key)
        {
            // Expects the key to exist. First() gives null for an unknown key, and reading .Value
            // from it then fails, so new keys should be added through AddOne before being read.
            return GetDb().Queryable<ConfigModel>().Where(it => it.Key == key).First().Value.ToString();
        }

        /// <summary>
        /// Adds a single setting with a default value only if the key is not yet present, so
        /// repeated calls with the same key leave the first stored value untouched.
        /// </summary>
        public static void AddOne(string key, string def)
        {
            // One client serves both the existence query and the insert that may follow it.
            SqlSugarClient db = GetDb();
            // SqlSugar's First() returns null when no row matches. That null is the "key is
            // absent" signal here.
            if (db.Queryable<ConfigModel>().Where(it => it.Key == key).First() == null)
            {
                // The new row takes def as given. An existing row's value is never overwritten by
                // this method.
                db.Insertable(new ConfigModel {Key = key, Value = def}).ExecuteCommand();
            }
        }

        /// <summary>
        /// Loads every setting row into one dictionary keyed by Key, with values being the stored
        /// strings typed as object.
        /// </summary>
        public static Dictionary<string, object> GetAll()
        {
            // Reads the whole table in one query, so the result includes the "OP-" switches, the
            // ROOM_FEED JSON text and every other row.
            return GetDb().Queryable<ConfigModel>().ToDictionary(it => it.Key, it => it.Value);
        }

        /// <summary>
        /// Loads only the rows whose Key appears in keys. Requested keys with no row are simply
        /// absent from the result rather than mapped to null.
        /// </summary>
        public static Dictionary<string, object> GetByKeys(List<string> keys)
        {
            // keys.Contains(t.Key) is turned by SqlSugar into an IN condition over the list, so
            // the filtering happens in the database.
            return GetDb().Queryable<ConfigModel>().Where(t => keys.Contains(t.Key)).ToDictionary(it => it.Key, it => it.Value);
        }

        /// <summary>
        /// Writes many settings in one batch. Each dictionary entry becomes a row update, matched
        /// to its existing row through ConfigModel's mapped key.
        /// </summary>
        public static void UpdateValue(Dictionary<string, object> data)
        {
            // Rows are collected first so the whole dictionary goes out in a single Updateable
            // command.
            List<ConfigModel> list = new List<ConfigModel>();
            // Each value is converted with ToString(), so booleans are stored as "True"/"False"
            // and numbers in their default text form. This matches the format Init seeds.
            foreach (KeyValuePair<string, object> pair in data)
            {
                // A null value in the dictionary makes ToString() throw before any row is written,
                // because the batch is sent only after the loop finishes.
                list.Add(new ConfigModel {Key = pair.Key, Value = pair.Value.ToString()});
            }
            // This only updates rows that already exist. Keys not yet in the table are not
            // inserted and need AddOne first.
            GetDb().Updateable(list).ExecuteCommand();
        }

        /// <summary>
        /// Single-key form of the batch update. The value is stored as value.ToString() and must
        /// not be null.
        /// </summary>
        public static void UpdateValue(string key, object value)
        {
            // Only Key and Value are set on the row object. This is enough for the update as long
            // as ConfigModel has no other mapped columns.
            ConfigModel item = new ConfigModel {Key = key, Value = value.ToString()};
            // This updates the existing row for key. It does not create one, so a key that was
            // never seeded is left unstored.
            GetDb().Updateable(item).ExecuteCommand();
        }
    }
}
