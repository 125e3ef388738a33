/*
 * Each test builds a driver over a new tag file of the task Plant and attaches one runtime
 * component to it through an object initializer. The test keeps no reference to the component and
 * observes only its effects. The test then polls tag values, or MySQL rows through Query, with
 * WaitUntil until the expected outcome appears or a time limit passes. Logger tests drop their
 * database before and after the run. In finally, StopLogging points the loggers' settings at a
 * database name that cannot be created, so the loggers, which outlive the test, stop writing.
 */
using System;
using System.Globalization;
using System.Linq;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Database;
using QUADANIX.iEnergyTools.Core.Extensions;
using QUADANIX.iEnergyTools.Energy.Calculator;
using QUADANIX.iEnergyTools.Energy.Logger;
using QUADANIX.iEnergyTools.Parameter;
using QUADANIX.iEnergyTools.Parameter.Logger;
using QUADANIX.iEnergyTools.Power;
using QUADANIX.iEnergyTools.Power.Price.ThreeRate;
using QUADANIX.iEnergyTools.Power.Price.ThreeRate.Logger;
using QUADANIX.iEnergyTools.Price.ThreeRate.Calculator;
using Xunit;
using static QUADANIX.Tests.EnergySupport;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    // The run-time components, joined to a driver as the runtime joins them. A test that needs a period's end uses
    // periods of a minute and so takes up to a minute; each such test has a class of its own, so they run side by side.

    public class EnergyCalculatorByPowerTests
    {
        [Fact]
        public void IntegratesPowerIntoTheEnergyTagAndShiftsTheHistoryAtEachPeriodEnd()
        {
            // Starts well inside a minute, so that the first samples come before the period ends.
            while (DateTime.Now.Second >= 45) System.Threading.Thread.Sleep(500);
            // Energy is the running total for the current period. Energy1 and Energy2 hold the
            // last two closed periods, and the collection string lists them in that order.
            iDriver driver = PlantDriver("Power=3600", "Energy=100", "Energy1=7", "Energy2=5");
            new iEnergyCalculatorbyPower
            {
                Driver = driver,
                PowerTagName = "Plant.Power",
                CurrentEnergyTagName = "Plant.Energy",
                LastEnergyTagNameCollection = "|Plant.Energy1|Plant.Energy2",
                // 3600 W gives 1 Wh a second.
                PowerSettings = new PowerSettings { SamplingTime = 1000, Capacity = 5000, PowerUnit = PowerUnit.W, EnergyUnit = EnergyUnit.Wh, TimeUnit = TimeUnit.Minute },
            };
            // Tag values are text and Number parses them with the current culture.
            double Value(string name) => Number(driver.GetTagByName("Plant." + name).Value);

            // It resumes from the energy tag's 100.
            Assert.True(WaitUntil(() => Value("Energy") > 100.5, 10000));
            // Energy2 turns 7 only when Energy1's old 7 shifts down, which happens at the minute's
            // end. 65 s covers a whole minute plus a margin.
            Assert.True(WaitUntil(() => Value("Energy2") == 7, 65000));
            double closed = Value("Energy1");
            // The closed minute holds 100 plus 1 Wh per second, for at most about 60 seconds. That
            // comes to 160 at most, and it is above 100.5 because that point was already passed.
            Assert.InRange(closed, 100.5, 161);
            // After the shift the total starts again near 0 and has had only a few seconds to
            // grow.
            Assert.InRange(Value("Energy"), 0, 5);
        }
    }

    public class CalculatorTests
    {
        [Fact]
        public void EnergyCalculatorForPMTakesThePeriodsEnergyFromTheMeterReading()
        {
            // Meter is the meter's raw reading. MeterEnergy, which starts at 5, is where the
            // calculated period energy accumulates.
            iDriver driver = PlantDriver("Meter=1000", "MeterEnergy=5", "MeterEnergy1=0");
            new iEnergyCalculatorforPM
            {
                Driver = driver,
                CurrentEnergyTagName = "Plant.Meter",
                CaculatorEnergyTagName = "Plant.MeterEnergy",
                LastEnergyTagNameCollection = "|Plant.MeterEnergy1",
                SampleTime = 200,
                TimeUnit = TimeUnit.Day,
            };
            double Value(string name) => Number(driver.GetTagByName("Plant." + name).Value);

            Assert.True(WaitUntil(() => driver.GetTagByName("Plant.Meter") != null, 5000));
            // The pause gives the calculator, which samples every 200 ms, time to read 1000 as its
            // baseline before the reading moves.
            System.Threading.Thread.Sleep(500);
            driver.GetTagByName("Plant.Meter").ASynWrite("1012.5");
            // The reading rises by 1012.5 − 1000 = 12.5, which is added to the existing 5 for
            // 17.5. The exact comparison rules out any other baseline.
            Assert.True(WaitUntil(() => Value("MeterEnergy") == 17.5, 5000));
        }

        [Fact]
        public void ThreeRatePriceCalculatorCostsThePowerAtTheRateOfItsTimeLevel()
        {
            // The rates differ a thousandfold, so the price tells which one was taken; the peak rate comes from a tag.
            iDriver driver = PlantDriver("Power=3600", "Price=0", "PeakRate=1000000");
            var rates = new[] { (TimeLevel.OffPreakHour, 1.0), (TimeLevel.StandardHour, 1000.0), (TimeLevel.PeakHour, 1000000.0) };
            new iThreeRatePriceCalculator
            {
                Driver = driver,
                PowerTagName = "Plant.Power",
                CurrentPriceTagName = "Plant.Price",
                OffPeakHourRate = "\"1\"",
                StandardHourRate = "\"1000\"",
                PeakHourRate = "Plant.PeakRate",
                // 3600 kW gives 1 kWh a second.
                PowerSettings = new PowerSettings { SamplingTime = 1000, Capacity = 5000, PowerUnit = PowerUnit.kW, EnergyUnit = EnergyUnit.kWh, TimeUnit = TimeUnit.Day },
            };
            // The expected rate is taken from the time level of the current clock time, the same
            // lookup the calculator is expected to use.
            double rate = rates.Single(r => r.Item1 == DateTime.Now.GetTimeLevel()).Item2;

            Assert.True(WaitUntil(() => Number(driver.GetTagByName("Plant.Price").Value) > 0, 5000));
            System.Threading.Thread.Sleep(2000);
            // At 1 kWh a second, the price divided by the right rate is about the number of
            // seconds priced, here a few. A neighbouring level would be off by a factor of 1000
            // and fall outside 0.5–10.
            Assert.InRange(Number(driver.GetTagByName("Plant.Price").Value) / rate, 0.5, 10);
        }
    }

    public class PowerLoggerTests
    {
        const string Db = "t011_power_loggers";

        [Fact]
        public void LoggersUpsertPowerLogRowsOnEverySampleOrPerPeriod()
        {
            // Starts well inside a minute, so that no minute closes before the first rows are checked.
            while (DateTime.Now.Second >= 45) System.Threading.Thread.Sleep(500);
            DropDatabase(Db);
            // Both loggers write to power_log, but each needs its own settings object so that
            // StopLogging can rename each one.
            DatabaseSettings energyLog = Database(Db, "power_log"), priceLog = Database(Db, "power_log");
            try
            {
                // The energy logger resumes from the row of the current hour and rewrites it at every sample.
                var connector = new PowerLogConnector(Database(Db, "power_log"));
                Assert.True(connector.CreateDatabaseIfNotExists() && connector.CreateTableIfNotExists());
                DateTime now = DateTime.Now;
                // A row of 100 Wh for the current hour is written first, so that the energy logger
                // has a value to resume from.
                Assert.True(connector.UpdateDataFiled(new PowerField
                {
                    StartTime = now.GetStartWithTimeUnit(TimeUnit.Hour), EndTime = now.GetEndWithTimeUnit(TimeUnit.Hour), GroupName = "Pumps", DeviceName = "Pump 1",
                    DeviceTagName = "Plant.Power", Value = 100, Direction = Direction.Positive, DataType = PowerDataType.Energy, TimeUnit = TimeUnit.Hour
                }));
                iDriver driver = PlantDriver("Power=3600");
                new iEnergyLogger
                {
                    Driver = driver, PowerTagName = "Plant.Power", DeviceName = "Pump 1", GroupName = "Pumps", Direction = Direction.Positive, LogOnlyReset = false,
                    PowerSettings = new PowerSettings { SamplingTime = 1000, Capacity = 5000, PowerUnit = PowerUnit.W, EnergyUnit = EnergyUnit.Wh, TimeUnit = TimeUnit.Hour },
                    DatabaseLog = energyLog,
                };
                // The price logger writes the cost of each closed minute at 2 a Wh, so 2 a second.
                new iThreeRatePriceLogger
                {
                    Driver = driver, PowerTagName = "Plant.Power", DeviceName = "Pump 1", GroupName = "Pumps", Direction = Direction.Positive,
                    OffPeakHourRate = "\"2\"", StandardHourRate = "\"2\"", PeakHourRate = "\"2\"",
                    PowerSettings = new PowerSettings { SamplingTime = 1000, Capacity = 5000, PowerUnit = PowerUnit.W, EnergyUnit = EnergyUnit.Wh, TimeUnit = TimeUnit.Minute },
                    DatabaseLog = priceLog,
                };
                // data_type 0 selects the energy logger's rows and 1 the price logger's.
                const string select = "select `start_time`, `end_time`, `value`, `direction`, `time_unit` from `power_log` " +
                    "where `data_type` = @type and `device_name` = 'Pump 1' and `group_name` = 'Pumps' and `device_tag_name` = 'Plant.Power'";

                // A value above 101 shows that the logger resumed from 100 and has added at least
                // one sample. Single shows that it updates the row in place rather than adding
                // rows.
                Assert.True(WaitUntil(() => (double)Query(Db, select, ("@type", 0)).Single()[2] > 101, 10000));
                // The price logger writes only when a minute closes, so it has no row yet.
                Assert.Empty(Query(Db, select, ("@type", 1)));
                Assert.True(WaitUntil(() => Query(Db, select, ("@type", 1)).Count == 1, 65000));
                object[] price = Query(Db, select, ("@type", 1)).Single();
                var start = (DateTime)price[0];
                // A minute row runs from its start to 59 seconds later.
                Assert.Equal((start, start.AddSeconds(59)), ((DateTime)price[0], (DateTime)price[1]));
                Assert.Equal(0, start.Second);
                // At 2 a second over up to about 60 seconds, the cost is at most about 120.
                Assert.InRange((double)price[2], 1, 122);
                // The test expects Direction.Positive to be stored as 1 and the minute time unit
                // as its enum number.
                Assert.Equal(((sbyte)1, (sbyte)TimeUnit.Minute), (Convert.ToSByte(price[3]), Convert.ToSByte(price[4])));
            }
            finally
            {
                // The sampling time passed in is the loggers' 1000 ms, so a write already under
                // way can end before the database is dropped.
                StopLogging(1000, energyLog, priceLog);
                DropDatabase(Db);
            }
        }
    }

    public class ParameterLoggerTests
    {
        const string Db = "t011_parameter_logger";

        [Fact]
        public void ParameterLoggerUpsertsMaximumAverageAndMinimumRows()
        {
            DropDatabase(Db);
            DatabaseSettings log = Database(Db, "parameter_log");
            try
            {
                iDriver driver = PlantDriver("Temperature=10");
                new iParameterLogger
                {
                    Driver = driver, ParameterTagName = "Plant.Temperature", ParameterName = "Temperature", LogOnlyReset = false, DecimalPlaces = 2,
                    ParameterSettings = new Settings { SamplingTime = 200, TimeUnit = TimeUnit.Hour, LowThreshold = 0, HighThreshold = 1000 },
                    DatabaseLog = log,
                };
                Assert.True(WaitUntil(() => driver.GetTagByName("Plant.Temperature") != null, 5000));
                // The second of pause lets several 200 ms samples of 10 be taken before the value
                // changes to 20.
                System.Threading.Thread.Sleep(1000);
                driver.GetTagByName("Plant.Temperature").ASynWrite("20");

                // time_unit 3 is the number this test expects for the hour rows, and ordering by
                // data_type gives maximum, average, minimum.
                const string select = "select `data_type`, `value` from `parameter_log` where `parameter_name` = 'Temperature' " +
                    "and `parameter_tag_name` = 'Plant.Temperature' and `time_unit` = 3 order by `data_type`";
                // The first row reaching 20 means the maximum has taken in the new value.
                Assert.True(WaitUntil(() => (double)Query(Db, select)[0][1] == 20, 5000));
                double[] values = Query(Db, select).Select(row => (double)row[1]).ToArray();
                Assert.Equal(3, values.Length);
                Assert.Equal((20.0, 10.0), (values[0], values[2]));
                // With samples of both 10 and 20, the average lies strictly between them and, with
                // DecimalPlaces = 2, has at most two decimals.
                Assert.InRange(values[1], 10.01, 19.99);
                Assert.Equal(Math.Round(values[1], 2), values[1]);
            }
            finally
            {
                StopLogging(200, log);
                DropDatabase(Db);
            }
        }

        [Fact]
        public void ParameterRowsKeepTheirDecimalsUnderACommaCulture()
        {
            // The test uses a database of its own, so it does not share rows with the logger test
            // in this class.
            DropDatabase(Db + "_culture");
            CultureInfo culture = CultureInfo.CurrentCulture;
            // vi-VN writes 12.5 as "12,5".
            CultureInfo.CurrentCulture = new CultureInfo("vi-VN");
            try
            {
                var connector = new ParameterLogConnector(Database(Db + "_culture", "parameter_log"));
                Assert.True(connector.CreateDatabaseIfNotExists() && connector.CreateTableIfNotExists());
                Assert.True(connector.UpdateParameterFiled(new ParameterField
                {
                    StartTime = new DateTime(2024, 5, 13, 10, 0, 0), EndTime = new DateTime(2024, 5, 13, 10, 59, 59), ParameterName = "Temperature",
                    ParameterTagName = "Plant.Temperature", Maximum = 30.25, Average = 12.5, Minimum = 0.75, TimeUnit = TimeUnit.Hour
                }));
                // All three values must come back exact, so the decimal comma that vi-VN
                // formatting produces must not reach the stored values.
                Assert.Equal(new[] { 30.25, 12.5, 0.75 },
                    Query(Db + "_culture", "select `value` from `parameter_log` order by `data_type`").Select(row => (double)row[0]));
            }
            finally
            {
                // CurrentCulture belongs to the thread, so it is restored even when an assertion
                // fails, before anything else runs there.
                CultureInfo.CurrentCulture = culture;
                DropDatabase(Db + "_culture");
            }
        }
    }
}
