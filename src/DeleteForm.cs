/*
 * Dialog for choosing which device data to clear. Delete returns DialogResult.Yes and Close
 * returns Cancel, and the caller reads the three checkbox states through the properties after the
 * dialog closes.
 */
using System;
using System.Windows.Forms;

namespace NorvoLix
{
    public partial class DeleteForm : Form
    {
        public DeleteForm()
        {
            InitializeComponent();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btDelete_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            Close();
        }

        public bool DeleteStats { get { return ckDeleteStats.Checked; } }
        public bool DeleteHistory { get { return ckDeleteHistory.Checked; } }
        public bool DeleteTemperatures { get { return ckDeleteTemp.Checked; } }

    }
}
