/*
 * Writes a tab-separated snapshot of tag values to a text file each time a computed time boundary
 * passes. A one-shot timer polls every TimeRate milliseconds; each tick compares the clock with
 * timeWrite, writes the file named after that boundary, computes the next boundary and restarts
 * the timer. Load must be called to start polling.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;

namespace QUADANIX.iFTPTools.Writer
{
    public class TextFileController
    {
        #region Constructors

        public TextFileController(string folderPath, TextFileModel textFileModel)
        {
            this.folderPath = folderPath;
            this.textFileModel = textFileModel;
            timeWrite = DateTime.Now.GetTimeWriteWithTimeUnit(textFileModel.TimeUnit);
            tmrWrite = new Timer();
            tmrWrite.AutoReset = false;
            // TimeRate is in milliseconds and must be above zero, since Timer rejects an interval
            // of zero.
            tmrWrite.Interval = textFileModel.TimeRate;
            tmrWrite.Elapsed += (sender, e) => OnTimerElapsed();
        }

        #endregion

        #region Members

        DateTime timeWrite;
        private const string Good = "00";
        private const string Calib = "01";
        private const string Bad = "02";
        private readonly string folderPath;
        private readonly TextFileModel textFileModel;
        private readonly Timer tmrWrite;

        #endregion

        #region Methods

        public void Load()
        {
            tmrWrite.Start();
        }

        private void OnTimerElapsed()
        {
            try
            {
                // The timer is restarted only after this handler finishes, so ticks never overlap
                // even while the retry sleeps below run.
                tmrWrite.Stop();
                DateTime dateTime = DateTime.Now;
                if (dateTime > timeWrite)
                {
                    // The stamp is the boundary itself with literal seconds 00, e.g. a 10:40
                    // boundary ends in 104000.
                    string startTime = string.Format("{0:yyyyMMddHHmm00}", timeWrite);
                    string path = Path.Combine(folderPath, textFileModel.FileName + "_" + startTime + ".txt");
                    // One attempt plus up to 4 retries 10 seconds apart. Only one file is written
                    // per tick, and the next boundary is taken from now, so boundaries passed
                    // during a long stall get no file.
                    int count = 0;
                    bool isWritten = WriteFile(path, startTime);
                    while (!isWritten && count < 4)
                    {
                        System.Threading.Thread.Sleep(10000);
                        isWritten = WriteFile(path, startTime);
                        count += 1;
                    }
                    timeWrite = dateTime.GetTimeWriteWithTimeUnit(textFileModel.TimeUnit);
                }
                tmrWrite.Start();
            }
            catch
            {
                tmrWrite.Start();
            }
        }

        private bool WriteFile(string filePath, string dateTime)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                    Directory.CreateDirectory(folderPath);

                StringBuilder builder = new StringBuilder();
                // Each row holds every '@'-separated part of the name, then value, unit and time
                // stamp, each followed by a tab, and ends with 00 for Good status or 02 for any
                // other status.
                foreach (var item in textFileModel.Params)
                {
                    string[] names = item.Name.Split('@');
                    foreach (var name in names)
                        builder.Append(name + "\t");
                    builder.Append(item.Tag.Value + "\t");
                    builder.Append(item.Unit + "\t");
                    builder.Append(dateTime + "\t");
                    builder.AppendLine(item.Tag.Status == "Good" ? Good : Bad);
                }
                string text = builder.ToString();

                // Overwrites any existing file with the same name.
                using (StreamWriter file = new StreamWriter(filePath, false))
                {
                    file.Write(text);
                    file.Close();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
