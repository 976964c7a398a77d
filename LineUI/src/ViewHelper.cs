/*
 * Turns state values from the LineMeal and LineAuto enums into the short Chinese labels shown in
 * the UI, and converts between packed ushort addresses and their four-digit decimal form. Every
 * method is static and keeps no state. Each label method starts from an empty string and fills it
 * from a switch, so an enum value with no case returns empty rather than throwing. Some labels
 * repeat across methods, so a label alone does not show which enum it came from.
 */
using System;
using System.Windows.Forms;
using LineMeal;
using LineAuto;

namespace LineUI
{
    public class ViewHelper
    {
        /// <summary>
        /// Combines two level flags into one label. Both set gives the high label, high alone gives
        /// the high label with a bracketed suffix, low alone gives the middle label, and neither
        /// gives the low label. All four combinations are covered, so the result is never empty.
        /// </summary>
        public static string GetHighLow(bool high, bool low)
        {
            String strRet = string.Empty;
            if (high)
            {
                if (low)
                {
                    strRet = "高";
                }
                else
                {
                    strRet = "高[异常]";
                }
            }
            else if (!high && low)
            {
                strRet = "中";
            }
            else if (!low)
            {
                strRet = "低";
            }
            return strRet;
        }

        /// <summary>
        /// Any status not listed returns an empty string. Water and WaterAdd both show the
        /// same label, so the text alone cannot tell them apart.
        /// </summary>
        public static string GetTankStatus(TankStatus status)
        {
            String strRet = "";
            switch (status)
            {
                // Start maps to the label that GetMealStatus uses for Wait, not the one it uses
                // for its own Start.
                case TankStatus.Start:
                    strRet = "等待";
                    break;

                case TankStatus.Water:
                    strRet = "加水";
                    break;

                case TankStatus.Charge:
                    strRet = "加料";
                    break;

                case TankStatus.Mix:
                    strRet = "混合";
                    break;

                case TankStatus.Push:
                    strRet = "推料";
                    break;

                case TankStatus.Out:
                    strRet = "下料";
                    break;

                case TankStatus.Drain:
                    strRet = "排水";
                    break;

                case TankStatus.Stop:
                    strRet = "停止";
                    break;

                case TankStatus.Clean:
                    strRet = "洗罐";
                    break;

                case TankStatus.WaterAdd://加饮水
                    strRet = "加水";
                    break;

                // WaterOut shares its label with CleanOutStep.Out, and its label differs from the
                // one Water uses.
                case TankStatus.WaterOut://下料下水
                    strRet = "下水";
                    break;

                case TankStatus.FillAscent://进清水
                    strRet = "注水";
                    break;
                case TankStatus.Ferment://加发酵水
                    strRet = "加发酵水";
                    break;
                case TankStatus.Dosing:
                    strRet = "加药";
                    break;
                case TankStatus.PreStir://包装拌料中
                    strRet = "预搅";
                    break;
                case TankStatus.SupplyAscent://补回水
                    strRet = "补回水";
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// Any status not listed returns an empty string. Wait and WaitWater get different labels,
        /// so the two waiting states stay distinct on screen.
        /// </summary>
        public static string GetMealStatus(MealStatus status)
        {
            String strRet = "";
            switch (status)
            {
                case MealStatus.Start:
                    strRet = "开始";
                    break;

                case MealStatus.Wait:
                    strRet = "等待";
                    break;

                case MealStatus.Feed:
                    strRet = "喂料";
                    break;

                case MealStatus.End:
                    strRet = "结束";
                    break;
                case MealStatus.WaitWater:
                    strRet = "等待喂水";
                    break;
                case MealStatus.Water:
                    strRet = "喂水";
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// Only these three kinds have labels; any other kind returns an empty string.
        /// </summary>
        public static string GetAutoName(AutoKind kind)
        {
            String strRet = string.Empty;
            switch (kind)
            {
                case AutoKind.MakeFerment:
                    strRet = "制作发酵水";
                    break;
                case AutoKind.CleanOut:
                    strRet = "清洗料口";
                    break;
                case AutoKind.Test:
                    strRet = "饲喂清洗";
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Any step not listed returns an empty string. Transport is shown as conveying here, unlike the
        /// tank status label for Push.
        /// </summary>
        public static string GetAutoMakeFerment(MakeFermentStep step)
        {
            String strRet = string.Empty;
            switch (step)
            {
                case MakeFermentStep.Start:
                    strRet = "开始";
                    break;
                case MakeFermentStep.Water:
                    strRet = "加水";
                    break;
                case MakeFermentStep.Charge:
                    strRet = "加料";
                    break;
                case MakeFermentStep.Mix:
                    strRet = "混合";
                    break;
                case MakeFermentStep.Transport:
                    strRet = "输送";
                    break;
                case MakeFermentStep.WashTank:
                    strRet = "洗罐";
                    break;
                case MakeFermentStep.WashPipe:
                    strRet = "洗管";
                    break;
                case MakeFermentStep.End:
                    strRet = "结束";
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Steps not listed return an empty string. Out uses the same label as TankStatus.WaterOut.
        /// </summary>
        public static string GetAutoCleanOut(CleanOutStep step)
        {
            String strRet = string.Empty;
            switch (step)
            {
                case CleanOutStep.Start:
                    strRet = "开始";
                    break;
                case CleanOutStep.Water:
                    strRet = "加水";
                    break;
                case CleanOutStep.Out:
                    strRet = "下水";
                    break;
                case CleanOutStep.End:
                    strRet = "结束";
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Steps not listed return an empty string. Sleep is the only step here whose label appears
        /// in no other step method.
        /// </summary>
        public static string GetAutoTest(TestStep step)
        {
            String strRet = string.Empty;

            switch (step)
            {
                case TestStep.Start:
                    strRet = "开始";
                    break;
                case TestStep.Water:
                    strRet = "加水";
                    break;
                case TestStep.Mix:
                    strRet = "混合";
                    break;
                case TestStep.Transport:
                    strRet = "输送";
                    break;
                case TestStep.Sleep:
                    strRet = "休整";
                    break;
                case TestStep.End:
                    strRet = "结束";
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Any style not listed returns an empty string.
        /// </summary>
        public static string GetOutStyle(OutStyle style)
        {
            String strRet = "";
            switch (style)
            {
                // Clean shares its label with TankStatus.Clean and MakeFermentStep.WashTank.
                case OutStyle.Clean:
                    strRet = "洗罐";
                    break;
                case OutStyle.Water:
                    strRet = "水推";
                    break;
                case OutStyle.Feed:
                    strRet = "料推";
                    break;
                case OutStyle.Ascent:
                    strRet = "回水推";
                    break;

            }
            return strRet;
        }

        /// <summary>
        /// Splits the address into its high byte (addr/256) and low byte (addr%256) and prints each
        /// with at least two decimal digits. For example, 773 gives 3 and 5, so the result is
        /// "0305". A byte above 99, such as 255, prints three digits, so the result is not always
        /// four characters long.
        /// </summary>
        public static String AddrToText(ushort addr)
        {
            return String.Format("{0:D2}{1:D2}",addr/256, addr%256);
        }

        /// <summary>
        /// Reverses AddrToText for four-digit input: everything above the last two digits becomes
        /// the high byte and the last two digits become the low byte, so 305 gives 3*256+5 = 773.
        /// From 25600 upward the product no longer fits in a ushort; for example, 25600 gives
        /// 65536, which the cast cannot hold.
        /// </summary>
        public static ushort NumToAddr(int num)
        {
            return (ushort)(num / 100 * 256 + num % 100);
        }
    }
}
