/*
 * Carries one field's share of a branch: its number, the out actions for it, its weights and a pot
 * location. The constructor gives it an empty Outs list.
 */
using System.Collections.Generic;

namespace LineMeal
{
    public class FieldAdvance
    {
        public FieldAdvance()
        {
            Outs = new List<OutAction>();
        }

        public int No { get; set; }

        public List<OutAction> Outs { get; set; }

        public double TotalWeight { get; set; }

        public double FeedWeight { get; set; }

        public double Weight { get; set; }


        //下料进度
        public double StatWeight { get; set; }

        public double WaterPotLocation { get; set; }

        /// <summary>
        /// 个栏的水
        /// </summary>
        public double OutWaterWeight { get; set; }
    }
}
