/*
 * Maps the SqlSugar table "tank", one row per tank, holding its group id, integer ids of other
 * device records, a block of unsigned numbers, weights, integer flags and two lock columns. It
 * also carries in-memory slots for related records and a group number. These are flagged IsIgnore,
 * so SqlSugar leaves them out of the table and out of inserts and updates. In storage a tank
 * refers to those records only through integer id columns such as AscentId.
 */
using Newtonsoft.Json;
using SqlSugar;
using System.Collections.Generic;

namespace LineData.Models
{
    /// <summary>
    /// 发酵罐
    /// </summary>
    [SugarTable("tank")]
    public class TankModel
    {
        /// <summary>
        /// Database-generated identity; leave it at 0 on a new instance.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        [SugarColumn(IsNullable = true)]
        public int No { get; set; }

        /// <summary>
        /// 发酵罐组ID，组内有管路共用情况
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int GroupId { get; set; }

        /// <summary>
        /// These id columns are plain ints with no foreign key declared here, so nothing in this
        /// class checks that the referenced row exists.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int MainId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int InverterId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int ScaleId { get; set; }
        
        [SugarColumn(IsNullable = true)]
        public int WaterInverterId { get; set; }
        
        [SugarColumn(IsNullable = true)]
        public int FlowId { get; set; }

        /// <summary>
        /// From here to ExpelNum the unsigned columns range from 0 to 4294967295 and can never hold
        /// a negative number.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint OutNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint CleanNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint WaterNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint BackNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint TransportNum { get; set; }
        
        [SugarColumn(IsNullable = true)]
        public uint RinsingNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint HotNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint CageNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint InNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint StirNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public int StirInverterId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int StirSpeed { get; set; }

        [SugarColumn(IsNullable = true)]
        public int StirTransport { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint PumpNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint WaterPumpNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint LoopNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint DrawNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint DrawPumpNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint DredgeNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint Dredge2Num { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint ExpelNum { get; set; }

        // 本罐是否打浆
        [SugarColumn(IsNullable = true)]
        public int IsCreaming { get; set; }

        /// <summary>
        /// CreamingPumpNum and CreamingNum are ordinary columns beside the IsCreaming flag; nothing
        /// in the class ties their values to that flag.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint CreamingPumpNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint CreamingNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public int ShowStatus { get; set; }

        /// <summary>
        /// The weight and charge fields are doubles, so they keep fractional values.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public double MaxWeight { get; set; }

        [SugarColumn(IsNullable = true)]
        public double LastWeight { get; set; }

        [SugarColumn(IsNullable = true)]
        public double WaterFly { get; set; }

        [SugarColumn(IsNullable = true)]
        public double ChargeClean { get; set; }

        [SugarColumn(IsNullable = true)]
        public double ChargeCleanMax{ get; set; }
        
        [SugarColumn(IsNullable = true)]
        public int IsHot { get; set; }
        
        /// <summary>
        /// AscentId is the stored link to an ascent row; the Ascent property further down is
        /// ignored by SqlSugar and is not filled from this id by anything in this class.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int AscentId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int FermentId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int DosingId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int HotId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int RinsingId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int PicklingId { get; set; }

        /// <summary>
        /// Ignored by SqlSugar, so a tank read from the table has this left null, and saving a tank
        /// does not save the attached object.
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "回水罐")]
        public AscentModel Ascent { get; set; }

        [SugarColumn(IsIgnore = true, ColumnDescription = "发酵罐")]
        public FermentModel Ferment { get; set; }

        [SugarColumn(IsIgnore = true, ColumnDescription = "加药罐")]
        public DosingModel Dosing { get; set; }

        [SugarColumn(IsIgnore = true, ColumnDescription = "酸洗桶")]
        public PicklingModel Pickling { get; set; }

        [SugarColumn(IsIgnore = true, ColumnDescription = "热水罐")]
        public HotModel Hot { get; set; }

        /// <summary>
        /// Also ignored, so a list assigned here exists only in memory and is never written to the
        /// tank table.
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "发酵罐组")]
        public List<FermentModel> FermentList { get; set; }
        /// <summary>
        /// Unlike GroupId above, this group number is not a column; it lasts only on the instance
        /// where it was set.
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "分组")]
        public int GroupNo { get; set; }


        /// <summary>
        /// 加水锁
        /// </summary>
        [SugarColumn(ColumnDescription = "加水锁", IsNullable = true)]
        public int WaterLock { get; set; }
        /// <summary>
        /// 加料锁
        /// </summary>
        [SugarColumn(ColumnDescription = "加料锁", IsNullable = true)]
        public int ChargeLock { get; set; }
    }
}
