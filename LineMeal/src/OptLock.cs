/*
 * A numbered lock entry with a flag, a tank id and its own Lock instance.
 */
namespace LineMeal
{
    public class OptLock
    {
        public OptLock()
        {
            DoLock = new Lock();
        }

        public int No { get; set; }

        public bool IsLocked{get;set;}

        public Lock DoLock { get; set; }

        public int TankId { get; set; }
    }
}
