using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADANIX.ToolExtensions.ExtensionMethods;
using QUADANIX.iLEANTools.License;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// Ties a gauge to tags of its driver: once the driver has finished construction, each bound tag's value is
    /// shown at once and again on every change, on the gauge's UI thread. The licence check starts there too.
    /// </summary>
    internal class TagBinding
    {
        #region Fields...

        private readonly Control owner;
        private readonly List<KeyValuePair<Func<string>, Action<float>>> bindings = new List<KeyValuePair<Func<string>, Action<float>>>();
        private iDriver driver;

        #endregion

        public TagBinding(Control owner)
        {
            this.owner = owner;
        }

        public iDriver Driver
        {
            get { return driver; }
            set
            {
                if (driver != null) driver.ConstructionCompleted -= new ConstructionCompletedHandler(Driver_ConstructionCompleted);
                driver = value;
                if (driver != null) driver.ConstructionCompleted += new ConstructionCompletedHandler(Driver_ConstructionCompleted);
            }
        }

        /// <summary>Shows the value of the tag that tagName names (read when the driver is built).</summary>
        public void Add(Func<string> tagName, Action<float> show)
        {
            bindings.Add(new KeyValuePair<Func<string>, Action<float>>(tagName, show));
        }

        #region Methods...

        void Driver_ConstructionCompleted()
        {
            LicenseManagement.Instance.Start();
            foreach (var binding in bindings)
            {
                ITag tag = driver.GetTagByName(binding.Key());
                if (tag == null) continue;
                Action<float> show = binding.Value;
                tag.TagValueChanged += (sender, e) => UpdateDisplay(tag, show);
                UpdateDisplay(tag, show);
            }
        }

        private void UpdateDisplay(ITag tag, Action<float> show)
        {
            try
            {
                owner.SynchronizedInvokeAction(() =>
                {
                    show(Convert.ToSingle(tag.Value));
                });
            }
            catch { }
        }

        #endregion
    }
}
