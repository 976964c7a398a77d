/*
 * Holds the planning state for one branch: identifiers, the push actions and per-field advances
 * that make it up, pipe mileages, weight totals, and several error flags with their weights. It
 * has no behaviour of its own, and every value is written and read by other code. Nothing here
 * keeps the totals consistent with the two lists. The constructor fills both lists so callers can
 * add items straight away.
 */
using System;
using System.Collections.Generic;

namespace LineMeal
{
    public class BranchAdvance
    {
        /// <summary>
        /// Both lists start empty rather than null, so Add and Count work on a fresh instance.
        /// Their setters are public, so a caller can still replace either list with another list or
        /// with null.
        /// </summary>
        public BranchAdvance()
        {
            Push = new List<PushAction>();
            FieldList = new List<FieldAdvance>();
        }

        public int Id { get; set; }

        public int Index { get; set; }

        public List<PushAction> Push { get; set; }

        public List<FieldAdvance> FieldList{get;set;}

        public double PipeLen { get; set; }

        public double TotalPushWeight { get; set; }

        public double EmptyMainLen { get; set; }

        public double TotalMainLen { get; set; }

        /// <summary>
        /// 推料汤桶升桶位置里程
        /// </summary>
        public double AscentLocation { get; set; }
        /// <summary>
        /// 完成推料后的主管道里程
        /// </summary>
        public double DrainLocation { get; set; }

        /// <summary>
        /// 保证流量的终点位置
        /// </summary>
        public double FlowLocation { get; set; }

        /// <summary>
        /// 是否末罐
        /// </summary>
        public bool IsLast { get; set; }
        /// <summary>
        /// 是否启动栏跳过规则
        /// </summary>
        public bool IsFieldError { get; set; }
        /// <summary>
        /// Starts at 0, the int default. Nothing in this class ties it to IsFieldError, so a 0 here
        /// does not by itself show that an index was set.
        /// </summary>
        public int FieldErrorIndex { get; set; }
        
        public double ErrorWeight { get; set; }
        //最后一个标记,如果之前都满足并且最后一个罐子满足则还是返回错误
        public bool IsTankError { get; set; }

        public bool OverMaxWeight { get; set; }
        //设定的超过升桶容量保留的水，如果没有达到这个值则不能转向管道
        public double OverWeight { get; set; }


        public bool AscentPushError { get; set; }

        public double AscentErrorWeight { get; set; }


        /// <summary>
        /// 总料重
        /// </summary>
        public double TotalWeight { get; set; }
        /// <summary>
        /// 配比料重
        /// </summary>
        public double FeedWeight { get; set; }
        
        /// <summary>
        /// 配比水重，当缺料的时候需要减去缺料重量，汤桶可以容纳更多水
        /// </summary>
        public double WaterWeight { get; set; }
        /// <summary>
        /// 清洗桶重量
        /// </summary>
        public double DrainWeight { get; set; }
        /// <summary>
        /// 未配比水重
        /// </summary>
        public double OutWaterWeight { get; set; }
        /// <summary>
        /// 温水重量
        /// </summary>
        public double HotWeight { get; set; }
        /// <summary>
        /// 发酵重量
        /// </summary>
        public double FermentWeight { get; set; }
        /// <summary>
        /// 调制重量
        /// </summary>
        public double DosingWeight { get; set; }

        /// <summary>
        /// 本批次一共下料的栏数
        /// </summary>
        public int Num { get; set; }

        /// <summary>
        /// 本批次下料总重量
        /// </summary>
        public double OutWeight { get; set; }

        /// <summary>
        /// 推料重量
        /// </summary>
        public double PushWeight { get; set; }
    }
}
