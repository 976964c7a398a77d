/*
 * Builds a shared table of OptLock entries keyed by lock number. The keys come from the water,
 * charge, dosing and ferment locks of the tanks that TankData.GetList(0) returns.
 */
using System.Collections.Generic;

namespace LineMeal
{
    public class LockManager
    {
        public static Dictionary<int, OptLock> OptLocks { get; set; }

        public static void UpdateLocks()
        {
            // The table is replaced, not cleared, on each call, so earlier IsLocked states are
            // dropped. OptLocks is null before the first call.
            OptLocks = new Dictionary<int, OptLock>();
            var tankList = LineData.TankData.GetList(0);
            for (var i = 0; i < tankList.Count; i++)
            {
                // There is one entry per number across all four kinds: tanks with water/charge
                // locks 1/2 and 1/3 give keys 1, 2 and 3.
                if (!OptLocks.ContainsKey(tankList[i].WaterLock))
                {
                    OptLock optLock = new OptLock();
                    optLock.No = tankList[i].WaterLock;
                    OptLocks[tankList[i].WaterLock] = optLock;
                }

                if (!OptLocks.ContainsKey(tankList[i].ChargeLock))
                {
                    OptLock optLock = new OptLock();
                    optLock.No = tankList[i].ChargeLock;
                    OptLocks[tankList[i].ChargeLock] = optLock;
                }

                // Dosing and Ferment may be null and are then skipped.
                if (tankList[i].Dosing != null && !OptLocks.ContainsKey(tankList[i].Dosing.DosingLock))
                {
                    OptLock optLock = new OptLock();
                    optLock.No = tankList[i].Dosing.DosingLock;
                    OptLocks[tankList[i].Dosing.DosingLock] = optLock;
                }

                if (tankList[i].Ferment != null && !OptLocks.ContainsKey(tankList[i].Ferment.FermentLock))
                {
                    OptLock optLock = new OptLock();
                    optLock.No = tankList[i].Ferment.FermentLock;
                    OptLocks[tankList[i].Ferment.FermentLock] = optLock;
                }
            }
        }
    }
}
