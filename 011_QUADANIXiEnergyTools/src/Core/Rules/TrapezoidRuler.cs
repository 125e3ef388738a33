namespace QUADANIX.iEnergyTools.Core.Rules
{
    /// <summary>
    /// Integrates readings by the trapezoid rule, with time in hours, so kW readings give kWh.
    /// </summary>
    public class TrapezoidRuler : IRuler
    {
        /// <summary>
        /// Sums the hours of every valid interval since the last Reset, across all Calculate calls.
        /// </summary>
        public double TotalTime { get; private set; } = 0;

        /// <summary>
        /// Integrate over time
        /// </summary>
        /// <param name="points">sorted tag points</param>
        /// <returns>integrate area</returns>
        public double Calculate(params TagPoint[] points)
        {
            int count = points.Length;
            // Fewer than two points have no interval, so the area is zero.
            if (count < 2) return 0;

            double area = 0;
            for (int i = 0; i < count - 1; i++)
            {
                TagPoint currentPoint = points[i];
                TagPoint nextPoint = points[i + 1];

                area += Calculate(currentPoint, nextPoint);
            }

            return area;
        }

        /// <summary>
        /// Reset the total integrated time
        /// </summary>
        public void Reset()
        {
            TotalTime = 0;
        }

        /// <summary>
        /// Calculate two point area
        /// </summary>
        /// <param name="theFirstPoint">the fist point</param>
        /// <param name="theLastPoint">the last point</param>
        /// <returns>integrate area of time</returns>
        private double Calculate(TagPoint theFirstPoint, TagPoint theLastPoint)
        {
            if (theFirstPoint == null || theLastPoint == null) return 0;
            // An interval with a bad-status point at either end adds neither area nor time.
            if (!theFirstPoint.Status || !theLastPoint.Status) return 0;

            // Example: 10 kW then 20 kW over 30 minutes gives 0.5 h × (10 + 20) / 2 = 7.5 kWh.
            double deltaTime = (theLastPoint.TimeStamp - theFirstPoint.TimeStamp).TotalHours;
            TotalTime += deltaTime;

            return deltaTime * (theFirstPoint.Value + theLastPoint.Value) / 2;
        }
    }
}
