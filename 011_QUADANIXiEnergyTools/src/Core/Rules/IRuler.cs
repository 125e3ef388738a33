/*
 * Integrates tag points into one value, keeping a running time until Reset.
 */
namespace QUADANIX.iEnergyTools.Core.Rules
{
    public interface IRuler
    {
        double TotalTime { get; }

        double Calculate(params TagPoint[] points);

        void Reset();
    }
}
