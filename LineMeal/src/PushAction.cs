/*
 * Has the same fields as OutAction, but its style is a PushStyle, and it holds one push step.
 */
namespace LineMeal
{
    public class PushAction
    {
        public PushStyle Style { get; set; }

        public double PotLocation { get; set; }

        public double PushWeight { get; set; }

        public double FlyWeight { get; set; }
        public double Target { get; set; }

        public double Reach { get; set; }
    }
}
