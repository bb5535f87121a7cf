/*
 * A fixed-size dialog that shows a profile's stored gestational age at delivery, in weeks, and
 * lets the user replace it with a whole number from 20 to 50. Profile must be set before the
 * dialog is shown. On load the dialog asks the profile to fetch its results and copies
 * PatientsGenstationalAge into the label. A valid entry goes to Profile.UpdateGestationalWeeks,
 * after which the label is refreshed and the dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace GalvoZa.Xo.Components.ASQ.Forms
{
    public partial class AsqUpdateGestationalAgeDialog : Form
    {
        public AsqUpdateGestationalAgeDialog()
        {
            InitializeComponent();
        }

        private AsqProfile _profile;
        public AsqProfile Profile
        {
            get { return _profile; }
            set { _profile = value; }
        }

        private void updateWeeks_Click(object sender, EventArgs e)
        {
            try
            {
                int gestationalWeeks = 0;
                // The checks short-circuit left to right, so Profile is only asked to update once
                // the text parses and lies in the inclusive 20–50 range. For example, "19" or
                // "abc" never reaches the profile, and a false return from UpdateGestationalWeeks
                // falls to the same retry message.
                if(int.TryParse(updatedGestationalAgeEntry.Text,out gestationalWeeks) && (gestationalWeeks>=20 && gestationalWeeks<=50) && Profile.UpdateGestationalWeeks(gestationalWeeks))
                {
                    MessageBox.Show(this, "Success, gestational Age (Wks) has been updated.", "Update Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    UpdateWeeks();
                    updatedGestationalAgeEntry.Text = "";
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show(this, "Unable to update. Gestational Age (Wks) must be a whole number equal or between 20 and 50.  Please try again.", "Update Status", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    updatedGestationalAgeEntry.Text = "";
                }
            }
            catch
            {
                // Any exception, including one thrown by the profile, leaves the dialog open with
                // the entry unchanged.
                MessageBox.Show(this, "Unable to update gestational age.", "System Exception");
            }
        }

        private void updatedGestationalAgeEntry_TextChanged(object sender, EventArgs e)
        {

        }

        private void printButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void AsqUpdateGestationalAgeDialog_Load(object sender, EventArgs e)
        {
            // Profile is dereferenced here without a check, so showing the dialog with no profile
            // set throws from the Load event.
            Profile.FetchResults();
            UpdateWeeks();
        }

        private void UpdateWeeks() 
        {
            currentGestationalAgeLabel.Text = Profile.PatientsGenstationalAge.ToString(); 
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }
    }
}
