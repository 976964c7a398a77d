/*
 * Holds one out step: its style, a pot location, push and fly weights, a target and a reach.
 */
namespace LineMeal
{
    public class OutAction
    {
        public OutStyle Style { get; set; }
        public double PotLocation { get; set; }

        public double PushWeight { get; set; }

        public double FlyWeight { get; set; }

        public double Target { get; set; }
        public double Reach { get; set; }
    }
}
