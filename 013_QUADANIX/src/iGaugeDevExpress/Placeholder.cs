/*
 * Declares an empty public class, with no members, in namespace iGaugeDevExpress.
 */
namespace iGaugeDevExpress
{
    public class Placeholder
    {
    }
}
