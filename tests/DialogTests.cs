/*
 * Drives the scoring and gestational age dialogs on a profile for Ann, capturing the messages that
 * bad input raises through Helpers.Driving. Each test checks the exact message and that no bad
 * value is kept, in the grid row or in the stored patient record.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using GalvoZa.BMXNet;
using GalvoZa.Xo.Components.ASQ.Forms;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Asq.Tests
{
    public class DialogTests
    {
        private readonly string data = Helpers.CopyOfSampleData();

        [Fact]
        public void ScoreThatIsNotAMultipleOfFiveIsRefused()
        {
            AsqScoringDialog dialog = new AsqScoringDialog();
            dialog.Profile = Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 14));
            dialog.Show();
            Helpers.Pump();
            UltraGrid grid = (UltraGrid)dialog.Controls.Find("grid", true).Single();
            ((DataGridView)grid.Controls[0]).EditingControl.Text = "37";
            Assert.Equal("COMMUNICATION", grid.ActiveCell.Column.Key);

            // Tabbing out of the cell makes the grid validate the value; Driving returns the
            // messages shown while the action runs.
            var seen = Helpers.Driving(() => grid.PerformAction(UltraGridAction.NextCellByTab));

            Assert.Equal(new[] { "Invalid Data: Score values must be blank or a multiple of 5" }, seen);
            // The refused value is cleared to blank.
            Assert.Equal("", dialog.InputScoresRow["COMMUNICATION"]);
            dialog.Close();
        }

        [Fact]
        public void GestationalAgeOutside20To50IsRefused()
        {
            AsqUpdateGestationalAgeDialog dialog = new AsqUpdateGestationalAgeDialog();
            dialog.Profile = Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 14));
            dialog.Show();
            // 19 and 51 fall outside 20 to 50 and "abc" is not a whole number; each gets the same
            // message.
            foreach (string weeks in new[] { "19", "51", "abc" })
            {
                dialog.Controls.Find("updatedGestationalAgeEntry", true).Single().Text = weeks;
                var seen = Helpers.Driving(() => ((Button)dialog.Controls.Find("updateWeeks", true).Single()).PerformClick());
                Assert.Equal(new[] { "Update Status: Unable to update. Gestational Age (Wks) must be a whole number equal or between 20 and 50.  Please try again." }, seen);
            }
            // After a refusal the dialog stays open and Ann's stored gestational age remains 39.
            Assert.True(dialog.Visible);
            Assert.Equal("39", new BMXNetSession(this.data).TableFromCommand("PATIENT^DFN^1").Rows[0]["GESTATIONAL AGE"]);
            dialog.Close();
        }
    }
}
