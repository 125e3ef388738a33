namespace QUADANIX.iEnergyTools.Core
{
    /// <summary>
    /// Periods ordered from the shortest to LifeTime, which has no bounds.
    /// </summary>
    public enum TimeUnit
    {
        Minute,            //min
        QuarterHour,       //quarter hour
        HalfHour,          //hhour
        Hour,              //hour
        QuarterDay,        //quarter day
        HalfDay,           //half day
        Day,               //day
        Week,              //week
        Month,             //month
        QuarterYear,       //quarter year
        HalfYear,          //half year
        Year,              //year
        LifeTime,          //lifetime
    }
}
