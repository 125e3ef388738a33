/*
 * Turns a chosen XML project file into one that uses an in-memory simulator driver, then points
 * the driver server at it and restarts it. The calls must run in order: openfile stores inputFile,
 * ModifyXmlFile reads it and stores outputFile, CreateNewInitATDriverFile writes outputFile into
 * Init.DFI, and SimulatorYesorNo kills the running server processes and relaunches the server.
 * ModifyXmlFile sets the fixed driver location and address on every Channel, copies each
 * DeviceName into DeviceID, and makes each Tag's address equal its name, with String type and
 * ReadWrite access.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Threading;

namespace SimulatorDriverInternalMeMory
{
    public class ConvertFile
    {
        /// <summary>
        /// Filled only by SimulatorYesorNo with the processes found by name.
        /// </summary>
        private Process[] process_arr;
        public string inputFile { get;  set; }
        public string outputFile { get;  set; }
        /// <summary>
        /// On cancel it returns null and leaves inputFile unchanged, so an earlier selection stays
        /// in effect for ModifyXmlFile.
        /// </summary>
        public string openfile()
        {
            OpenFileDialog openFileDialog_1 = new OpenFileDialog();
            if (openFileDialog_1.ShowDialog() == DialogResult.OK)
            {
                this.inputFile = openFileDialog_1.FileName;
                return this.inputFile;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Each SelectSingleNode and Attributes lookup below is used directly, so a Channel, Device
        /// or Tag missing an expected child element or attribute throws NullReferenceException and
        /// nothing is saved.
        /// </summary>
        public void ModifyXmlFile()
        {
            XmlDocument doc =new XmlDocument();
           if(this.inputFile==null||this.inputFile=="")
           {
               return;
           }
           else
           {
               doc.Load(this.inputFile);

               //select the "Root/Channel" element
               XmlNodeList channelNodes = doc.SelectNodes("//Root/Channel");

               foreach (XmlNode channelNode in channelNodes)
               {
                   //这个通道内存模拟驱动框架自动写好路径为“C:\\Program Files\\ATPro\\ATDriverServer\\Drivers\\InternalMemory.dll”
                   //change it from "C:\\Program Files\\ATPro\\ATDriverServer\\Drivers\\OpcDA.dll" to "C:\\Program Files\\ATPro\\ATDriverServer\\Drivers\\InternalMemory.dll"
                   
                   channelNode.SelectSingleNode("ChannelDriverLocation").Attributes["Value"].Value = "C:\\Program Files\\ATPro\\ATDriverServer\\Drivers\\InternalMemory.dll";
                
                   //change it from "C:\\Program Files\\ATPro\\ATDriverExtensionServer\\OpcDaTestServer.exe" to "InternalMemory|600000"
                   channelNode.SelectSingleNode("ChannelAddress").Attributes["Value"].Value = "InternalMemory|600000";

                   // select all "Device" elements under this "Channel" node
                   XmlNodeList deviceNodes = channelNode.SelectNodes("Device");

                   foreach (XmlNode deviceNode in deviceNodes)
                   {
                       //set the "DeviceID" to the device name

                       string colonyName = deviceNode.SelectSingleNode("DeviceName").Attributes["Value"].Value;


                       // For example, a DeviceName Value of "Pump1" makes the DeviceID Value
                       // "Pump1" too.
                       deviceNode.SelectSingleNode("DeviceID").Attributes["Value"].Value = colonyName;
                       // select all "Tag" elements under this "Device" node
                       XmlNodeList tagNodes = deviceNode.SelectNodes("Tag");

                       foreach (XmlNode tagNode in tagNodes)
                       {
                           // set the "Addrress" to the tag name
                           tagNode.Attributes["Addrress"].Value = tagNode.Attributes["Name"].Value;

                           // set the "Type" to String
                           tagNode.Attributes["Type"].Value = "String";

                           //set the "ClientAccess" to ReadWrite
                           tagNode.Attributes["ClientAccess"].Value = "ReadWrite";
                       }
                   }
                   
               }
               
                   SaveFileDialog SaveFileVar = new SaveFileDialog();
                   // Opens in the same "Project Files" folder where CreateNewInitATDriverFile
                   // writes Init.DFI.
                   SaveFileVar.InitialDirectory = Path.Combine(Properties.Settings.Default.DriverServerFolder, "Project Files");
                   SaveFileVar.Title = "Save Xml File";
                   SaveFileVar.DefaultExt = "xml";
                   SaveFileVar.FilterIndex = 2;
                   SaveFileVar.RestoreDirectory = true;

                   if (SaveFileVar.ShowDialog() == DialogResult.OK)
                   {
                       outputFile = SaveFileVar.FileName;
                   }
                   // If the dialog is cancelled, outputFile keeps any value from an earlier run
                   // and the document is saved there; only a null or empty path skips saving.
                   if (outputFile == null || outputFile == "")
                   {
                       return;
                   }
                   doc.Save(outputFile);
                   
             }
        }
        //the "Init.DFI" only has two lines's infromation
        //the first line should be driver project file,such as "C:\\Program Files\\ATPro\\ATDriverServer\\Project Files\\OpcDa.xml"
        //the second line should be empty information.
        public void CreateNewInitATDriverFile()
        {
            FileStream Init_fs;

            // The file's first line must hold the project file path and its second line is left
            // empty.
            string driverInitPath = Path.Combine(Properties.Settings.Default.DriverServerFolder, "Project Files", "Init.DFI");
            if (System.IO.File.Exists(driverInitPath))
            {
                // Deleting first means OpenOrCreate starts from an empty file, so no bytes from a
                // longer old file remain after the new lines.
                System.IO.File.Delete(driverInitPath);
                //write new file path in it

                Init_fs = new FileStream(driverInitPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

                using (StreamWriter sw = new StreamWriter(Init_fs))
                {
                    // A null outputFile writes an empty first line.
                    sw.WriteLine(outputFile);
                    sw.WriteLine("");
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                //如果不存在Init.DFI 文件则创建再写入
                Init_fs = new FileStream(driverInitPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

                using (StreamWriter sw = new StreamWriter(Init_fs))
                {
                    sw.WriteLine(outputFile);
                    sw.WriteLine("");
                    sw.Close();
                    sw.Dispose();
                }
            }

        }
        //release local occupying resource  ATDriver SerVer, then start it again
        public void SimulatorYesorNo()
        {
            // GetProcessesByName returns an empty array when nothing matches, so the loop then
            // does nothing.
            process_arr=Process.GetProcessesByName("ATDriver SerVer");

            if (process_arr != null)
            {
                for (int i = 0; i < process_arr.Length; i++)
                {
                    process_arr[i].Kill();
                }
            }
            // The two-second pause gives the killed processes time to exit before the server is
            // started again.
            Thread.Sleep(2000);
            // If the configured folder is missing, the processes stay killed and nothing is
            // relaunched.
            if (System.IO.Directory.Exists(Properties.Settings.Default.DriverServerFolder))
            {
                    Process process = new Process();
                    process.StartInfo.FileName = Path.Combine(Properties.Settings.Default.DriverServerFolder, "ATDriver Server");
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                    process.Start();
                
            }
        }
    }
}
