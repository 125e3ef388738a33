/*
 * Shows eight gauge controls, all bound to one shared driver.
 */
using System.Windows.Forms;

namespace TesstGaugeaaaa
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            // Builds and places every gauge; the fields stay null until this runs.
            InitializeComponent();
        }
    }
}
