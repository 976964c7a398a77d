/*
 * Discrete PID controller that keeps the integral and the last error between calls, so one
 * instance must serve one control loop.
 */
namespace LineMeal
{
    public class PidController
    {
        private double Kp;
        private double Ki;
        private double Kd;

        private double integral;
        private double lastError;
        private bool isFirstCompute = true;

        public PidController(double kp, double ki, double kd)
        {
            Kp = kp;
            Ki = ki;
            Kd = kd;
        }

        /// <summary>
        /// Example with Kp=2, Ki=0.5, Kd=1 and setpoint 10: actual 8, dt 1 gives error 2, integral
        /// 2, output 5. Then actual 9 gives error 1, integral 3, derivative -1, output 2.5.
        /// </summary>
        public double Compute(double setpoint, double actual, double dt)
        {
            double error = setpoint - actual;
            integral += error * dt;
            // The first call uses a zero derivative because lastError does not exist yet. Later
            // calls divide by dt, and a zero dt gives infinity or NaN instead of throwing.
            double derivative = isFirstCompute ? 0 : (error - lastError) / dt;

            double output = Kp * error + Ki * integral + Kd * derivative;

            lastError = error;
            isFirstCompute = false;

            return output;
        }
    }
}
