/*
 * Form whose trend chart and its driver come from InitializeComponent.
 */
using System.Windows.Forms;

namespace LocalApp
{
    public partial class TrendPhases2 : Form
    {
        public TrendPhases2()
        {
            InitializeComponent();
        }
    }
}
