/*
 * Opens the example host over a temporary copy of the sample data, then changes its patient, visit
 * and visit checkbox the way a user would and checks the status label, buttons and grid. Dialogs
 * opened by buttons are driven through Helpers.Driving, which closes message boxes and returns
 * their texts. Saves are then checked by reading the same file through a new BMXNetSession.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using AsqExample;
using GalvoZa.BMXNet;
using GalvoZa.Xo.Components.ASQ.Forms;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Asq.Tests
{
    /// <summary>Drives the component inside the example host, as a user of the start would.</summary>
    public class StartTests : IDisposable
    {
        private readonly string data = Helpers.CopyOfSampleData();
        private readonly BMXNetSession bmx;
        private readonly HostForm host;
        private readonly ComboBox patients;
        private readonly DateTimePicker visit;
        private readonly CheckBox hasVisit;

        public StartTests()
        {
            this.bmx = new BMXNetSession(this.data);
            this.host = new HostForm(this.bmx);
            // Single throws unless exactly one control of that type sits directly on the host,
            // because nested controls are not searched.
            this.patients = this.host.Controls.OfType<ComboBox>().Single();
            this.visit = this.host.Controls.OfType<DateTimePicker>().Single();
            this.hasVisit = this.host.Controls.OfType<CheckBox>().Single();
            // Set before Show, so the host starts on this date.
            this.visit.Value = new DateTime(2026, 12, 14);
            this.host.Show();
            // Lets queued window messages run before any test reads the controls.
            Helpers.Pump();
        }

        public void Dispose()
        {
            this.host.Close();
        }

        private T Find<T>(string aName) where T : Control
        {
            // Searches nested controls and requires exactly one match for the name.
            return (T)this.host.Controls.Find(aName, true).Single();
        }

        private string Status
        {
            get
            {
                // Two rounds of DoEvents let the host handle a change made just before, so the
                // label is not read stale.
                Helpers.Pump(2);
                return this.Find<Label>("messageLabel").Text;
            }
        }

        [Fact]
        public void StatusFollowsThePickedPatientAndVisit()
        {
            Assert.Equal("Message:  New results can be entered (Gestational age is 39 weeks)", this.Status);
            Assert.True(this.Find<Button>("enterScoresButton").Enabled);

            this.patients.SelectedIndex = 1;
            Assert.Equal("Message:  No new results can be entered. (Gestational age is 40 weeks)", this.Status);
            Assert.False(this.Find<Button>("enterScoresButton").Enabled);
            UltraGrid grid = this.Find<UltraGrid>("grid");
            // After switching patient the grid holds two result rows, and the cutoff cells in the
            // second row get different colours.
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("36", grid.Rows[0].Cells["ASQ FORM (MOS)"].Text);
            Assert.Equal(Color.Purple, grid.Rows[1].Cells["GROSS MOTOR CUTOFF"].Appearance.BackColor);
            Assert.Equal(Color.LightGray, grid.Rows[1].Cells["FINE MOTOR CUTOFF"].Appearance.BackColor);

            // The visit is moved to a date earlier than the existing results.
            this.visit.Value = new DateTime(2026, 11, 1);
            Assert.Equal("Message:  There are results more current than the visit date.  No new results can be entered for this visit. (Gestational age is 40 weeks)", this.Status);

            this.hasVisit.Checked = false;
            Assert.Equal("Message:  New visit not selected.  No new results can be entered.", this.Status);

            this.patients.SelectedIndex = 3;
            // This patient is outside the age range, so printing the questionnaire is disabled
            // too.
            Assert.Equal("Message:  Patient must be 3 to 60 months old.  No new results can be entered.", this.Status);
            Assert.False(this.Find<Button>("printQuestionaireButton").Enabled);
        }

        [Fact]
        public void DoubleClickedIconShowsTheComponentsAssemblies()
        {
            PictureBox icon = this.Find<PictureBox>("iconBox");
            // OnDoubleClick is protected, so reflection raises the event without mouse input; the
            // dialog must already be open when Invoke returns for Single to find it.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(icon, new object[] { EventArgs.Empty });
            Form about = Application.OpenForms.OfType<AboutDialog>().Single();
            ListView assemblies = (ListView)about.Controls.Find("assemblyList", true).Single();
            Assert.Equal("GalvoZa.Xo.Components.ASQ", assemblies.Items[0].Text);
            Assert.Equal("1.0.0.0", assemblies.Items[0].SubItems[1].Text);
            Assert.Contains(assemblies.Items.Cast<ListViewItem>(), item => item.Text == "iTextSharp.LGPLv2.Core");
            about.Close();
        }

        [Fact]
        public void RefreshRequestReloadsFromTheServer()
        {
            DataTable results = this.bmx.TableFromCommand("ASQ^DFN^1");
            // The row is saved straight to the data file, behind the host's back.
            results.Rows.Add("1", "2026-12-01", "12", "40", "15.64", "40", "21.49", "40", "34.50", "40", "27.32", "40", "21.73");
            this.bmx.SaveChanges(results);
            // The status stays unchanged until a refresh is requested, because the host still
            // shows what it loaded before.
            Assert.StartsWith("Message:  New results can be entered", this.Status);

            this.host.Session.RequestRefresh();
            Assert.Equal("Message:  No new results can be entered. (Gestational age is 39 weeks)", this.Status);
        }

        [Fact]
        public void EnteredScoresAreSavedAndListed()
        {
            UltraGrid scores = null;
            var seen = Helpers.Driving(() => this.Find<Button>("enterScoresButton").PerformClick(), dialog =>
            {
                // The driver runs only once the score dialog is visible.
                scores = (UltraGrid)dialog.Controls.Find("grid", true).Single();
                // The grid's first child is cast to a DataGridView and edited through its editing
                // control.
                DataGridView view = (DataGridView)scores.Controls[0];
                Assert.Equal("COMMUNICATION", scores.ActiveCell.Column.Key);
                // The text is set in two steps as typing would set it; after "15" the active cell
                // has moved on to GROSS MOTOR.
                view.EditingControl.Text = "1";
                view.EditingControl.Text = "15";
                // The score 15 is below the cutoff 15.64 that is saved with it, and its cutoff
                // cell turns purple.
                Assert.Equal(Color.Purple, scores.Rows[0].Cells["COMMUNICATION CUTOFF"].Appearance.BackColor);
                Assert.Equal("GROSS MOTOR", scores.ActiveCell.Column.Key);
                ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
            });

            // Exactly one message box must appear.
            Assert.Equal(new[] { "Update Status: Success, scores successfully saved" }, seen);
            Assert.False(this.host.Session.Context.Visit.IsStub);
            UltraGrid grid = this.Find<UltraGrid>("grid");
            Assert.Equal("15", grid.Rows.Single().Cells["COMMUNICATION"].Text);
            // A new session reads the file again, so this checks what reached disk rather than
            // what is held in memory; the unscored FINE MOTOR is saved as an empty string.
            DataRow saved = new BMXNetSession(this.data).TableFromCommand("ASQ^DFN^1").Rows.Cast<DataRow>().Single();
            Assert.Equal("2026-12-14", saved["ASQ TEST DATE"]);
            Assert.Equal("15", saved["COMMUNICATION"]);
            Assert.Equal("15.64", saved["COMMUNICATION CUTOFF"]);
            Assert.Equal("", saved["FINE MOTOR"]);
        }

        [Fact]
        public void UpdatedGestationalAgeIsSavedAndShown()
        {
            var seen = Helpers.Driving(() => this.Find<Button>("updateGestationalAgeButton").PerformClick(), dialog =>
            {
                // Shows 39, matching the starting status.
                Assert.Equal("39", dialog.Controls.Find("currentGestationalAgeLabel", true).Single().Text);
                dialog.Controls.Find("updatedGestationalAgeEntry", true).Single().Text = "30";
                ((Button)dialog.Controls.Find("updateWeeks", true).Single()).PerformClick();
            });

            Assert.Equal(new[] { "Update Status: Success, gestational Age (Wks) has been updated." }, seen);
            // The new age reaches the host's status without a refresh request.
            Assert.Equal("Message:  New results can be entered (Gestational age is 30 weeks)", this.Status);
            Assert.Equal("30", new BMXNetSession(this.data).TableFromCommand("PATIENT^DFN^1").Rows[0]["GESTATIONAL AGE"]);
        }
    }
}
