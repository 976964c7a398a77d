/*
 * Static helpers for a feed-water scale formula, XML file persistence of any serializable type,
 * and Chinese display labels for tank statuses. The XML helpers absorb every exception, so callers
 * learn of a failure only through a default result on read.
 */
using LineData;
using System;
using System.IO;
using System.Xml.Serialization;

namespace LineMeal
{
    public class Utils
    {
        /// <summary>
        /// Linear in scale and rounded to four decimals. Scale 2 gives 1.118, and scale 4 gives
        /// 1.118 - 0.05 = 1.068.
        /// </summary>
        public static double CalcFeedWaterScale(double scale)
        {
            return Math.Round(1.118 - (scale - 2) / 40, 4);
        }

        /// <summary>
        /// Any failure while opening or writing is caught and discarded, so the method returns
        /// normally even when nothing was written.
        /// </summary>
        public static void SerializeToXml<T>(string filePath, T obj)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(filePath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(writer, obj);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A missing file throws inside the try and is caught. That case, and any read or parse
        /// failure, returns default(T), which is null for reference types.
        /// </summary>
        public static T DeserializeFromXml<T>(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    throw new ArgumentNullException(filePath + " not Exists");
                }
                using (StreamReader reader = new StreamReader(filePath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Statuses without a case return the empty string. Water and WaterAdd map to the same
        /// label.
        /// </summary>
        public static string GetTankStatus(TankStatus status)
        {
            string statusStr = "";
            switch (status)
            {
                case TankStatus.Start:
                    statusStr = "等待";
                    break;

                case TankStatus.Water:
                    statusStr = "加水";
                    break;

                case TankStatus.Charge:
                    statusStr = "加料";
                    break;

                case TankStatus.ChargeClean:
                    statusStr = "加料清洗";
                    break;

                case TankStatus.Mix:
                    statusStr = "混合";
                    break;

                case TankStatus.Push:
                    statusStr = "推料";
                    break;

                case TankStatus.Out:
                    statusStr = "下料";
                    break;

                case TankStatus.Drain:
                    statusStr = "排水";
                    break;

                case TankStatus.Stop:
                    statusStr = "停止";
                    break;

                case TankStatus.Clean:
                    statusStr = "洗罐";
                    break;

                case TankStatus.WaterAdd:
                    statusStr = "加水";
                    break;

                case TankStatus.WaterOut:
                    statusStr = "下水";
                    break;

                case TankStatus.FillAscent:
                    statusStr = "注水";
                    break;

                case TankStatus.Ferment:
                    statusStr = "加发酵水";
                    break;

                case TankStatus.Dosing:
                    statusStr = "加药";
                    break;

                case TankStatus.PreStir:
                    statusStr = "预搅";
                    break;

                case TankStatus.SupplyAscent:
                    statusStr = "补回水";
                    break;

                case TankStatus.WashPipe:
                    statusStr = "清洗管道";
                    break;
            }
            return statusStr;
        }
    }
}
