/*
 * Form showing a real-time trend chart built entirely by InitializeComponent.
 */
using System.Windows.Forms;

using QUADANIX.iWinTools.Trend;

namespace LocalApp
{
    public partial class RealTimeTrend : Form
    {
        public RealTimeTrend()
        {
            InitializeComponent();
        }
    }
}
