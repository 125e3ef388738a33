/*
 * Builds a three-tab window, one tab each for ramp, sine and square waves, and passes what the
 * user types to the matching wave model. AddPage makes every tab alike: it returns the tab's list
 * view and hands back its text boxes. The Add handlers copy those boxes into the model's
 * properties before the model takes the list. Run hands the list and the single shared iDriver1 to
 * the model, and Stop halts that model's timer. The Convert button walks convertFile through its
 * steps in a fixed order and stops early when a step leaves nothing to go on.
 */
namespace SimulatorDriverInternalMeMory
{
    using QUADANIX;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The simulator window: one tab per wave with the rows of its model (Add updates or appends
    /// a row, Remove drops the selected ones), Run and Stop, and the conversion of a driver server
    /// project into an internal-memory simulation project.
    /// </summary>
    public class Simulator : Form
    {
        /// <summary>
        /// Built in InitializeComponent and passed to all three Run handlers, so every wave writes
        /// through the same driver instance.
        /// </summary>
        private iDriver iDriver1;
        /// <summary>
        /// Field initializers run before the constructor body, so each model and its timer already
        /// exist when the constructor sets the timers' SynchronizingObject.
        /// </summary>
        private ModelRampSimulator modelRampSimulator = new ModelRampSimulator();
        private ModelSineSimulator modelSineSimulator = new ModelSineSimulator();
        private ModelSquareSimulator modelSquareSimulator = new ModelSquareSimulator();
        /// <summary>
        /// Holds state between the conversion steps: the Convert handler reads its outputFile after
        /// ModifyXmlFile has run.
        /// </summary>
        private ConvertFile convertFile = new ConvertFile();
        private TabControl tabControl1;
        private Button btnConvert;
        private ListView lvRamp, lvSine, lvSquare;
        /// <summary>
        /// Filled by AddPage in header order, so an index here is a header position; for Ramp,
        /// index 4 is the sample time box, which has no list column.
        /// </summary>
        private TextBox[] txtRamp, txtSine, txtSquare;

        public Simulator()
        {
            // Creates the tabs, list views and text box arrays that the click handlers index.
            InitializeComponent();
            // The ticks run on the window's thread, so a Stop can't fall inside a tick, whose end
            // would start the timer again.
            modelRampSimulator.timerIntervalScanRamp.SynchronizingObject = this;
            modelSineSimulator.timerIntervalScanSin.SynchronizingObject = this;
            modelSquareSimulator.timerIntervalScanSquare.SynchronizingObject = this;
        }

        #region Ramp
        private void btnRampAdd_Click(object sender, EventArgs e)
        {
            // Add copies the boxes' raw text into the model before AddTag; the fifth box, sample
            // time, is left for Run.
            modelRampSimulator.TagName = txtRamp[0].Text;
            modelRampSimulator.HighLevel = txtRamp[1].Text;
            modelRampSimulator.LowLevel = txtRamp[2].Text;
            modelRampSimulator.CycleTime = txtRamp[3].Text;
            modelRampSimulator.AddTag(lvRamp);
        }

        private void btnRampRun_Click(object sender, EventArgs e)
        {
            // Sample time is taken from its box when Run is clicked, not stored with the rows.
            modelRampSimulator.SampleTime = txtRamp[4].Text;
            modelRampSimulator.RunRamp(lvRamp, iDriver1);
        }

        private void btnRampStop_Click(object sender, EventArgs e)
        {
            // Stopping only halts the timer; the rows stay in the list for the next Run.
            modelRampSimulator.timerIntervalScanRamp.Stop();
        }
        #endregion

        #region Sine
        private void btnSineAdd_Click(object sender, EventArgs e)
        {
            modelSineSimulator.TagName = txtSine[0].Text;
            modelSineSimulator.Amplitude = txtSine[1].Text;
            modelSineSimulator.Time = txtSine[2].Text;
            modelSineSimulator.PhaseDeviation = txtSine[3].Text;
            modelSineSimulator.AddTag(lvSine);
        }

        private void btnSineRun_Click(object sender, EventArgs e)
        {
            modelSineSimulator.SampleTime = txtSine[4].Text;
            modelSineSimulator.RunSinSimulator(lvSine, iDriver1);
        }

        private void btnSineStop_Click(object sender, EventArgs e)
        {
            modelSineSimulator.timerIntervalScanSin.Stop();
        }
        #endregion

        #region Square
        private void btnSquareAdd_Click(object sender, EventArgs e)
        {
            modelSquareSimulator.TagName = txtSquare[0].Text;
            modelSquareSimulator.HighLevel = txtSquare[1].Text;
            modelSquareSimulator.LowLevel = txtSquare[2].Text;
            modelSquareSimulator.TON = txtSquare[3].Text;
            modelSquareSimulator.TOFF = txtSquare[4].Text;
            modelSquareSimulator.AddTag(lvSquare);
        }

        private void btnSquareRun_Click(object sender, EventArgs e)
        {
            // Square uses all five boxes as row fields, so unlike Ramp and Sine it has no sample
            // time to set before running.
            modelSquareSimulator.RunSquare(lvSquare, iDriver1);
        }

        private void btnSquareStop_Click(object sender, EventArgs e)
        {
            modelSquareSimulator.timerIntervalScanSquare.Stop();
        }
        #endregion

        /// <summary>
        /// Opens a driver server project, saves its simulation copy, points Init.DFI at the copy
        /// and, when the user agrees, restarts the driver server.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            // A null from openfile ends the conversion before anything is modified.
            if (convertFile.openfile() == null)
                return;
            convertFile.ModifyXmlFile();
            // With no output path after ModifyXmlFile, no Init file is written and no restart is
            // offered.
            if (convertFile.outputFile == null || convertFile.outputFile == "")
                return;
            // The Init file is rewritten before the question, so it points at the copy whether or
            // not the user agrees to the restart.
            convertFile.CreateNewInitATDriverFile();
            if (MessageBox.Show("Restart ATDriver Server with " + convertFile.outputFile + "?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                convertFile.SimulatorYesorNo();
        }

        private static void btnRemove_Click(ListView listView)
        {
            // Always takes index 0 because each removal shrinks SelectedItems and brings the next
            // selected item to the front; with nothing selected the loop does nothing.
            while (listView.SelectedItems.Count > 0)
                listView.Items.Remove(listView.SelectedItems[0]);
        }

        #region Generated Code
        /// <summary>
        /// Builds the tabs in the order Ramp, Sine, Square. The Ramp and Sine pages show four of
        /// their five headers as list columns and leave out sample time, while Square shows all
        /// five.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.btnConvert = new Button();
            this.iDriver1 = new iDriver();
            this.SuspendLayout();
            this.lvRamp = AddPage("Ramp", new string[] { "Tag name", "High level", "Low level", "Cycle time (ms)", "Sample time (ms)" }, 4, out this.txtRamp, btnRampAdd_Click, btnRampRun_Click, btnRampStop_Click);
            this.lvSine = AddPage("Sine", new string[] { "Tag name", "Amplitude", "Time", "Phase deviation", "Sample time (ms)" }, 4, out this.txtSine, btnSineAdd_Click, btnSineRun_Click, btnSineStop_Click);
            this.lvSquare = AddPage("Square", new string[] { "Tag name", "High level", "Low level", "TON (ms)", "TOFF (ms)" }, 5, out this.txtSquare, btnSquareAdd_Click, btnSquareRun_Click, btnSquareStop_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            // 
            // btnConvert
            // 
            this.btnConvert.Dock = DockStyle.Bottom;
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new Size(600, 30);
            this.btnConvert.Text = "Convert driver project to simulation...";
            this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
            // 
            // Simulator
            // 
            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnConvert);
            this.Name = "Simulator";
            this.Text = "Simulator Driver Internal Memory";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One tab: the list with the first <paramref name="columns"/> headers as its columns, a
        /// text box per header (txt + wave + index) and the Add, Remove, Run and Stop buttons.
        /// </summary>
        private ListView AddPage(string wave, string[] headers, int columns, out TextBox[] fields, EventHandler add, EventHandler run, EventHandler stop)
        {
            TabPage page = new TabPage(wave);
            ListView listView = new ListView();
            listView.Name = "lv" + wave;
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.GridLines = true;
            Panel panel = new Panel();
            panel.Dock = DockStyle.Bottom;
            panel.Height = 90;
            // Sized by headers rather than columns, so every header gets a box even when it has no
            // column.
            fields = new TextBox[headers.Length];
            for (int i = 0; i < headers.Length; i++)
            {
                if (i < columns)
                    listView.Columns.Add(headers[i], 110);
                Label label = new Label();
                label.Text = headers[i];
                // Each label, box and button sits in a 110-pixel column with a 6-pixel gap: index
                // 4 starts at 8 + 4 × 116 = 472 and ends at 582, inside the 600-pixel window.
                label.SetBounds(8 + i * 116, 6, 110, 16);
                fields[i] = new TextBox();
                fields[i].Name = "txt" + wave + i;
                fields[i].SetBounds(8 + i * 116, 24, 110, 20);
                panel.Controls.Add(label);
                panel.Controls.Add(fields[i]);
            }
            string[] names = new string[] { "Add", "Remove", "Run", "Stop" };
            // The Remove delegate captures this call's listView, so each tab's Remove acts only on
            // its own list.
            EventHandler[] clicks = new EventHandler[] { add, delegate { btnRemove_Click(listView); }, run, stop };
            for (int i = 0; i < names.Length; i++)
            {
                Button button = new Button();
                button.Name = "btn" + wave + names[i];
                button.Text = names[i];
                button.SetBounds(8 + i * 116, 54, 110, 26);
                button.Click += clicks[i];
                panel.Controls.Add(button);
            }
            // The list is added before the panel, so the bottom panel keeps its 90 pixels and the
            // filling list takes the rest of the page.
            page.Controls.Add(listView);
            page.Controls.Add(panel);
            this.tabControl1.TabPages.Add(page);
            return listView;
        }
        #endregion
    }
}
