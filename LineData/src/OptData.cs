/*
 * Builds the complete step table for a new database and writes it with a single insert. Init
 * defines a local Add that turns one process group into rows: its open sequence first, then its
 * close sequence. Each element becomes an OptModel carrying the group code, the action as an int,
 * the device type, the element's name and code, a delay and a running sort number. W wraps a step
 * in the private Wait subtype, and Add turns that marker into the delay. The two enums supply the
 * integers stored in the OptType and OptAction columns.
 */
using System.Collections.Generic;
using System.Linq;
using LineData.Models;
using SqlSugar;

namespace LineData
{
    public partial class OptData : DataBase
    {
        public const int TYPE_START = 0;//启动
        public const int TYPE_STOP = 1;//停止

        /// <summary>
        /// OptAction.On and Off take their values from these, so changing them also changes the
        /// action numbers that Init stores.
        /// </summary>
        public const int ACTION_OPEN = 0;//单元打开
        public const int ACTION_CLOSE = 1;//单元关闭

        /// <summary>
        /// 新数据库的步骤表：新库直接为 v75，Upgrade 不再加步骤，所以这里写入各次升级所加的全部步骤
        /// </summary>
        public static void Init()
        {
            // Every Add call appends to this one list, and its current Count gives the next Sort.
            // Sort numbers therefore run on across the whole table instead of restarting for each
            // group.
            var list = new List<OptModel>();
            //一组步骤：开启顺序与关闭顺序（关闭与开启相同时省略），W() 为延迟 1000
            void Add(OptGroup.Model group, CtrlModel[] on, CtrlModel[] off = null)
            {
                // Off rows are added after the On rows of the same group. When off is omitted, the
                // open list is reused, so the close rows repeat the open order with the same
                // delays.
                foreach (var (action, opts) in new[] { (OptAction.On, on), (OptAction.Off, off ?? on) })
                {
                    foreach (var opt in opts)
                    {
                        // Delay comes only from the Wait marker. Sort is read before the row is
                        // added, so the first row gets 1. Example: Clean adds 5 open and 5 close
                        // rows (Sort 1 to 10), so Water's first open row gets 11.
                        list.Add(new OptModel
                        {
                            Group = group.Code,
                            OptAction = (int)action,
                            OptType = (int)OptType.Device,
                            OptName = opt.Name,
                            OptCode = opt.Code,
                            Delay = opt is Wait ? 1000 : 0,
                            Sort = list.Count + 1,
                        });
                    }
                }
            }

            //基础工艺组（早于升级，代码中无原始步骤，按升级组的同一模式推定）
            Add(OptGroup.Clean, new[] { OptTankWaterPump, W(OptVltWater), OptTankClean, OptTankOut, OptTankRinsing },
                new[] { W(OptVltWater), OptTankWaterPump, OptTankClean, OptTankOut, OptTankRinsing });
            // Pattern for the pump-and-valve groups: opening runs the pump, then the delayed
            // valve, while closing runs the delayed valve first and then the pump. The remaining
            // steps keep the same order in both directions.
            Add(OptGroup.Water, new[] { OptTankWaterPump, W(OptVltWater), OptTankWater },
                new[] { W(OptVltWater), OptTankWaterPump, OptTankWater });
            Add(OptGroup.WaterAscent, new[] { OptAscentPump, W(OptAscentVlt), OptAscentOut, OptAscentTransport },
                new[] { W(OptAscentVlt), OptAscentPump, OptAscentOut, OptAscentTransport });
            // With a single list, the close rows repeat OptTankCage and OptTankIn without delay,
            // so this group gives four rows.
            Add(OptGroup.Charge, new[] { OptTankCage, OptTankIn });
            Add(OptGroup.Reflux, new[] { OptTankPump, W(OptVlt), OptTankOut, OptTankBack },
                new[] { W(OptVlt), OptTankPump, OptTankOut, OptTankBack });
            Add(OptGroup.Push, new[] { OptTankWaterPump, W(OptVltWater), OptTankRinsing, OptTankTransport, OptGroupLinkPush, OptGroupPush, OptBranchPush, OptGroupLinkLoop },
                new[] { W(OptVltWater), OptTankWaterPump, OptTankRinsing, OptTankTransport, OptGroupLinkPush, OptGroupPush, OptBranchPush, OptGroupLinkLoop });
            Add(OptGroup.Out, new[] { OptTankPump, W(OptVlt), OptTankOut, OptTankTransport, OptGroupLinkIn, OptGroupIn, OptBranchPre, OptBranchIn, OptField },
                new[] { W(OptVlt), OptTankPump, OptTankOut, OptTankTransport, OptGroupLinkIn, OptGroupIn, OptBranchPre, OptBranchIn, OptField });
            Add(OptGroup.AscentOut, new[] { OptAscentPump, W(OptAscentVlt), OptAscentOut, OptAscentPush },
                new[] { W(OptAscentVlt), OptAscentPump, OptAscentOut, OptAscentPush });
            Add(OptGroup.AscentFill, new[] { OptAscentPump, W(OptAscentVlt), OptAscentFill },
                new[] { W(OptAscentVlt), OptAscentPump, OptAscentFill });
            Add(OptGroup.Drain, new[] { OptTankTransport, OptBranchDrain });
            Add(OptGroup.Ferment, new[] { OptFermentPump, W(OptFermentVlt), OptFermentOut, OptFermentDeliver },
                new[] { W(OptFermentVlt), OptFermentPump, OptFermentOut, OptFermentDeliver });
            Add(OptGroup.Dosing, new[] { OptDosingPump, W(OptDosingVlt), OptDosingOut, OptDosingDeliver },
                new[] { W(OptDosingVlt), OptDosingPump, OptDosingOut, OptDosingDeliver });
            Add(OptGroup.AscentWater, new[] { OptAscentWaterPump, W(OptAscentWaterVlt), OptAscentWater, OptAscentRinsing },
                new[] { W(OptAscentWaterVlt), OptAscentWaterPump, OptAscentWater, OptAscentRinsing });
            Add(OptGroup.AscentClean, new[] { OptAscentWaterPump, W(OptAscentWaterVlt), OptAscentClean, OptAscentRinsing },
                new[] { W(OptAscentWaterVlt), OptAscentWaterPump, OptAscentClean, OptAscentRinsing });

            //升级 V4 - V71 所加步骤（V55 料仓抽水泵已改）
            Add(OptGroup.WaterHot, new[] { OptTankWaterPump, W(OptVltWater), OptTankWater, OptTankHot },
                new[] { W(OptVltWater), OptTankWaterPump, OptTankWater, OptTankHot });
            Add(OptGroup.AscentReflux, new[] { OptAscentPump, W(OptAscentVlt), OptAscentOut, OptAscentBack },
                new[] { W(OptAscentVlt), OptAscentPump, OptAscentOut, OptAscentBack });
            // One step and no close list, so the group gets one open row and one close row.
            Add(OptGroup.AscentDrain, new[] { OptBranchOut });
            Add(OptGroup.FastDrain, new[] { OptBranchOut, OptBranchPushPre });
            Add(OptGroup.FermentWater, new[] { OptFermentWaterPump, W(OptFermentWaterVlt), OptFermentWater, OptFermentRinsing },
                new[] { W(OptFermentWaterVlt), OptFermentWaterPump, OptFermentWater, OptFermentRinsing });
            Add(OptGroup.Off, new[] { OptTankOut, OptTankExpel });
            Add(OptGroup.AscentOff, new[] { OptAscentOut, OptAscentExpel });
            // Only one list here, so the close rows also start with the pump, with the delay on
            // the valve in second place.
            Add(OptGroup.FermentIn, new[] { OptTankPump, W(OptVlt), OptTankOut, OptFermentIn });
            Add(OptGroup.AscentExpel, new[] { OptAscentPump, W(OptAscentVlt), OptAscentOut, OptAscentExpel },
                new[] { W(OptAscentVlt), OptAscentPump, OptAscentOut, OptAscentExpel });
            Add(OptGroup.AscentWash, new[] { OptAscentWaterPump, W(OptAscentWaterVlt), OptAscentClean, OptAscentRinsing, OptAscentOut },
                new[] { W(OptAscentWaterVlt), OptAscentWaterPump, OptAscentClean, OptAscentRinsing, OptAscentOut });
            Add(OptGroup.Draw, new[] { OptTankDrawPump, W(OptVlt), OptTankDraw, OptTankBack, OptTankRinsing },
                new[] { W(OptVlt), OptTankDrawPump, OptTankDraw, OptTankBack, OptTankRinsing });
            // Shared middle of the drawing route. DrawLoop and DrawPipe build on it and differ
            // only in the step that follows it (OptTankLoop or OptAscentLoop).
            var pipe = new[] { OptTankDraw, OptTankTransport, OptGroupLinkIn, OptGroupIn, OptBranchPre, OptBranchIn, OptBranchOut, OptBranchEnd, OptGroupLinkLoop };
            Add(OptGroup.DrawLoop, new[] { OptTankDrawPump, W(OptVlt) }.Concat(pipe).Concat(new[] { OptTankLoop, OptTankRinsing }).ToArray(),
                new[] { W(OptVlt), OptTankDrawPump }.Concat(pipe).Concat(new[] { OptTankLoop, OptTankRinsing }).ToArray());
            Add(OptGroup.DrawPipe, new[] { OptTankDrawPump, W(OptVlt) }.Concat(pipe).Concat(new[] { OptAscentLoop, OptTankRinsing }).ToArray(),
                new[] { W(OptVlt), OptTankDrawPump }.Concat(pipe).Concat(new[] { OptAscentLoop, OptTankRinsing }).ToArray());
            Add(OptGroup.DosingWater, new[] { OptDosingWaterPump, W(OptDosingWaterVlt), OptDosingWater, OptDosingRinsing },
                new[] { W(OptDosingWaterVlt), OptDosingWaterPump, OptDosingWater, OptDosingRinsing });
            Add(OptGroup.Dredge, new[] { OptTankWaterPump, W(OptVltWater), OptTankDredge, OptTankOut, OptTankRinsing },
                new[] { W(OptVltWater), OptTankWaterPump, OptTankDredge, OptTankOut, OptTankRinsing });
            // With one list, the delayed valve leads both the open and the close rows.
            Add(OptGroup.OutSwitch, new[] { W(OptVlt), OptField });
            Add(OptGroup.FastOut, new[] { OptBranchPushPre });
            Add(OptGroup.FastFill, new[] { OptBranchPushPre });
            // Here the delay moves: it sits on OptTankOut when opening and on OptTankCp when
            // closing.
            Add(OptGroup.Creaming, new[] { OptTankCreaming, W(OptTankOut), OptTankCp }, new[] { W(OptTankCp), OptTankOut, OptTankCreaming });
            Add(OptGroup.AscentHot, new[] { OptAscentWaterPump, W(OptAscentWaterVlt), OptAscentWater, OptAscentHot },
                new[] { W(OptAscentWaterVlt), OptAscentWaterPump, OptAscentWater, OptAscentHot });
            Add(OptGroup.DosingOff, new[] { OptDosingOut, OptDosingExpel });
            Add(OptGroup.DosingHot, new[] { OptDosingWaterPump, W(OptDosingWaterVlt), OptDosingWater, OptDosingHot },
                new[] { W(OptDosingWaterVlt), OptDosingWaterPump, OptDosingWater, OptDosingHot });
            Add(OptGroup.AscentDosing, new[] { OptDosingPump, W(OptDosingVlt), OptDosingOut, OptDosingAscent },
                new[] { W(OptDosingVlt), OptDosingPump, OptDosingOut, OptDosingAscent });
            Add(OptGroup.Pickling, new[] { OptPicklingPump, OptPicklingOut, OptPicklingDeliver });
            Add(OptGroup.PicklingOff, new[] { OptPicklingOut, OptPicklingExpel });
            // Like pipe, but it starts at OptTankOut instead of OptTankDraw and ends with
            // OptTankLoop. CycleOut appends OptField, while CyclePush uses it unchanged.
            var cycle = new[] { OptTankOut, OptTankTransport, OptGroupLinkIn, OptGroupIn, OptBranchPre, OptBranchIn, OptBranchOut, OptBranchEnd, OptGroupLinkLoop, OptTankLoop };
            Add(OptGroup.CycleOut, new[] { OptTankPump, W(OptVlt) }.Concat(cycle).Concat(new[] { OptField }).ToArray(),
                new[] { W(OptVlt), OptTankPump }.Concat(cycle).Concat(new[] { OptField }).ToArray());
            Add(OptGroup.CyclePush, new[] { OptTankPump, W(OptVlt) }.Concat(cycle).ToArray(), new[] { W(OptVlt), OptTankPump }.Concat(cycle).ToArray());
            // The open list has no W, so opening puts the plain valve last with Delay 0. Only the
            // close rows carry a delayed valve, and they place it first.
            Add(OptGroup.DredgeHuman, new[] { OptTankDredge, OptTankRinsing, OptTankWaterPump, OptVltWater },
                new[] { W(OptVltWater), OptTankWaterPump, OptTankDredge, OptTankRinsing });
            Add(OptGroup.FermentOff, new[] { OptFermentOut, OptFermentExpel });
            // Likewise, the open rows put the pump and valve last without delay, while the close
            // rows start with the delayed valve.
            Add(OptGroup.FermentAscent, new[] { OptFermentAscent, OptAscentOut, OptAscentPump, OptAscentVlt },
                new[] { W(OptAscentVlt), OptAscentPump, OptFermentAscent, OptAscentOut });

            // Writes every row built above in one Insertable call, so nothing is written until all
            // groups have been added.
            GetDb().Insertable(list).ExecuteCommand();
        }

        /// <summary>
        /// 延迟 1000 的步骤
        /// </summary>
        private class Wait : CtrlModel { }

        /// <summary>
        /// Copies only Code and Name, the two fields Add reads, into a new Wait object. The marker
        /// leaves the passed CtrlModel unchanged, and Add checks for Wait to set Delay 1000.
        /// </summary>
        private static CtrlModel W(CtrlModel opt) => new Wait { Code = opt.Code, Name = opt.Name };
    }

    /// <summary>
    /// 步骤类别（设备）
    /// </summary>
    public enum OptType
    {
        /// <summary>
        /// The only category, written into OptType for every row Init creates.
        /// </summary>
        Device = 0,
    }

    /// <summary>
    /// 打开关闭操作，与 ACTION_OPEN/ACTION_CLOSE 同值
    /// </summary>
    public enum OptAction
    {
        /// <summary>
        /// Add casts these to int for the OptAction column.
        /// </summary>
        On = OptData.ACTION_OPEN,
        Off = OptData.ACTION_CLOSE,
    }
}
