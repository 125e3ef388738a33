using System.Windows.Forms;
using QUADANIX.iWinTools.Trend;

namespace LocalApp
{
    partial class RealTimeTrend
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.iDriver1 = new QUADANIX.iDriver();
            this.iRealtimeTrend1 = new QUADANIX.iWinTools.Trend.iRealtimeTrend();
            this.SuspendLayout();
            // 
            // iDriver1
            // 
            this.iDriver1.Designmode = false;
            this.iDriver1.GetTaskTimeOut = ((uint)(5000u));
            this.iDriver1.MaxTagWriteTimes = 10;
            this.iDriver1.ProjectFile = null;
            this.iDriver1.WaitingTime = 3000;
            // 
            // iRealtimeTrend1
            // 
            this.iRealtimeTrend1.Collection = "";
            this.iRealtimeTrend1.DateTimeAxisTitle = "Value";
            this.iRealtimeTrend1.Driver = this.iDriver1;
            this.iRealtimeTrend1.FormatDateTime = "dd/MM/yyyy \n HH:mm:ss";
            this.iRealtimeTrend1.FormatValue = "0.00";
            this.iRealtimeTrend1.GridLine = false;
            this.iRealtimeTrend1.Location = new System.Drawing.Point(12, 12);
            this.iRealtimeTrend1.Name = "iRealtimeTrend1";
            this.iRealtimeTrend1.PanelColor = System.Drawing.Color.Transparent;
            this.iRealtimeTrend1.PanelColorInitial = System.Drawing.Color.White;
            this.iRealtimeTrend1.SampleNumInTrend = ((uint)(100u));
            this.iRealtimeTrend1.Size = new System.Drawing.Size(790, 426);
            this.iRealtimeTrend1.TabIndex = 0;
            this.iRealtimeTrend1.TimerRate = 100D;
            this.iRealtimeTrend1.Title = "Realtime Trend";
            this.iRealtimeTrend1.UpdateType = QUADANIX.iWinTools.Trend.UpdateType.Wipe;
            this.iRealtimeTrend1.ValueAxisTitle = "Value";
            // 
            // RealTimeTrend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(815, 454);
            this.Controls.Add(this.iRealtimeTrend1);
            this.Name = "RealTimeTrend";
            this.Text = "RealTimeTrend";
            this.ResumeLayout(false);

        }

        #endregion

        private QUADANIX.iDriver iDriver1;
        private QUADANIX.iWinTools.Trend.iRealtimeTrend iRealtimeTrend1;

    }
}
