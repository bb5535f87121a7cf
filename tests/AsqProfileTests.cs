/*
 * Checks how AsqProfile derives a child's questionnaire month, corrected birth date, next due date
 * and result status from the sample patients on a given visit date, and how its score table
 * transaction adds and saves rows. Each test builds a profile for one patient and visit through
 * Helpers.ProfileOf, then reads the derived properties or runs StartTx and CommitTx. Saved scores
 * are checked by building a fresh profile over the same data.
 */
using System;
using System.Data;
using System.Linq;

using GalvoZa.Xo.Components.ASQ;
using Xunit;

namespace Asq.Tests
{
    // Sample patients: 1 Ann, born 2025-12-01 at 39 weeks, no results; 2 Ben, born 2023-12-10,
    // results of the 12 month form (2024-12-12) and the 36 month form (2026-11-20); 3 Cara, born
    // 2025-10-11 at 30 weeks, no results.
    public class AsqProfileTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own copy and rows saved by
        /// CommitTx do not reach other tests.
        /// </summary>
        private readonly string data = Helpers.CopyOfSampleData();

        /// <summary>
        /// Ann, born 2025-12-01: one day short of 3 months she is out of range with month 0, at
        /// exactly 3 months she gets the 4 month form, at 13 months the 14 month form, at 60 months
        /// the last form, and one month later she is out again.
        /// </summary>
        [Theory]
        [InlineData("2026-02-28", false, 0)]
        [InlineData("2026-03-01", true, 4)]
        [InlineData("2026-12-01", true, 12)]
        [InlineData("2027-01-01", true, 14)]
        [InlineData("2030-12-01", true, 60)]
        [InlineData("2031-01-01", false, 0)]
        public void RangeAndFormMonthAtTheirEdges(string visit, bool inRange, int month)
        {
            AsqProfile profile = Helpers.ProfileOf(this.data, "1", DateTime.Parse(visit));
            Assert.Equal(inRange, profile.IsWithinAsqRange);
            Assert.Equal(month, profile.Month);
            Assert.Equal(month + " Month Questionnaire.pdf", profile.Asq);
        }

        [Fact]
        public void NextIsWhenTheChildPassesItsFormAndBlankAfterTheLast()
        {
            // At 12 months, Next is the day she turns 13 months, when the theory above moves her
            // to the 14 month form.
            Assert.Equal(new DateTime(2027, 1, 1).ToShortDateString(), Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 1)).Next);
            Assert.Equal("", Helpers.ProfileOf(this.data, "1", new DateTime(2030, 12, 1)).Next);
        }

        [Fact]
        public void PrematureChildIsAgedFromCorrectedBirthUntil24Months()
        {
            // Cara's corrected birth date is 70 days after her birth, so on 2026-12-14 she is just
            // under 12 months corrected and gets the 12 month form.
            AsqProfile young = Helpers.ProfileOf(this.data, "3", new DateTime(2026, 12, 14));
            Assert.Equal(new DateTime(2025, 12, 20).ToShortDateString(), young.Cdob);
            Assert.Equal(12, young.Month);

            // At 24 months of real age the correction stops: Cdob is blank and the month comes
            // from her birth date.
            AsqProfile older = Helpers.ProfileOf(this.data, "3", new DateTime(2027, 10, 11));
            Assert.Equal("", older.Cdob);
            Assert.Equal(24, older.Month);
            // Ann, born at 39 weeks, gets no corrected birth date.
            Assert.Equal("", Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 14)).Cdob);
        }

        /// <summary>
        /// Blank or whitespace gives -1, a whole multiple of five from zero up gives itself, and
        /// anything else (37, negatives, decimals, text) gives -2.
        /// </summary>
        [Theory]
        [InlineData("", -1)]
        [InlineData("  ", -1)]
        [InlineData("0", 0)]
        [InlineData("35", 35)]
        [InlineData("37", -2)]
        [InlineData("-5", -2)]
        [InlineData("2.5", -2)]
        [InlineData("abc", -2)]
        public void ParseValidValueTakesBlankOrMultiplesOfFive(string text, int expected)
        {
            Assert.Equal(expected, new AsqProfile().ParseValidValue(text));
        }

        /// <summary>
        /// Ann has no results, giving 2 and a gestational age prompt; Ben on 2026-12-14 gives 0;
        /// Ben on 2026-11-01 gives 3 with his 2026-11-20 result flagged as newer; on 2027-01-15 it
        /// is 3 with nothing newer.
        /// </summary>
        [Theory]
        [InlineData("1", "2026-12-14", 2, false)]
        [InlineData("2", "2026-12-14", 0, false)]
        [InlineData("2", "2026-11-01", 3, true)]
        [InlineData("2", "2027-01-15", 3, false)]
        public void StatusFollowsTheResultsAroundTheVisit(string dfn, string visit, int status, bool newer)
        {
            AsqProfile profile = Helpers.ProfileOf(this.data, dfn, DateTime.Parse(visit));
            Assert.Equal(status, profile.ProfileStatus);
            Assert.Equal(newer, profile.HasResultsNewThanVisit);
            Assert.Equal(status == 2, profile.ShouldPromptForGestationalAge);
        }

        [Fact]
        public void StatusIsUnknownBeforeResultsAreFetched()
        {
            // The profile is only created, never given a visit, so status stays -1.
            AsqProfile profile = new AsqProfile();
            profile.CreateOn(Helpers.SessionOn("1", null).Context, new GalvoZa.BMXNet.BMXNetSession(this.data));
            Assert.Equal(-1, profile.ProfileStatus);
        }

        [Fact]
        public void StartTxAddsACutoffRowOnlyForANewDayWithCutoffs()
        {
            // On a new day with cutoffs, StartTx adds one row: the visit date, form month, "*" in
            // each score and the cutoff in parentheses.
            AsqProfile profile = Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 14));
            profile.StartTx();
            DataRow row = profile.ScoreTable.Rows.Cast<DataRow>().Single();
            Assert.Equal("2026-12-14", row["ASQ TEST DATE"]);
            Assert.Equal("12", row["ASQ FORM (MOS)"]);
            Assert.Equal("*", row["GROSS MOTOR"]);
            Assert.Equal("(21.49)", row["GROSS MOTOR CUTOFF"]);

            // The 14 month visit adds no row.
            AsqProfile noCutoffs = Helpers.ProfileOf(this.data, "1", new DateTime(2027, 1, 1));
            noCutoffs.StartTx();
            Assert.Empty(noCutoffs.ScoreTable.Rows);

            // Ben already has a result dated this visit, so the two rows are his stored results
            // and none is added.
            AsqProfile sameDay = Helpers.ProfileOf(this.data, "2", new DateTime(2026, 11, 20));
            sameDay.StartTx();
            Assert.Equal(2, sameDay.ScoreTable.Rows.Count);
        }

        [Fact]
        public void CommitTxStoresTheDialogsBlankAsEmpty()
        {
            AsqProfile profile = Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 14));
            profile.StartTx();
            DataRow row = profile.ScoreTable.Rows[0];
            // "@" is how the dialog marks a blank score; CommitTx saves it as empty text.
            row["COMMUNICATION"] = "40";
            row["GROSS MOTOR"] = "@";
            Assert.True(profile.CommitTx());

            DataRow saved = Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 14)).ResultTable.Rows[0];
            Assert.Equal("40", saved["COMMUNICATION"]);
            Assert.Equal("", saved["GROSS MOTOR"]);
        }

        [Fact]
        public void ActivitiesTemplateIsNamedOnlyWhenTheComponentHoldsIt()
        {
            Assert.Equal("12 Month Activities.pdf", Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 1)).LoadInterventionFormFileName());
            // Patient 4 is not among the sample patients; both the method and the property stay
            // blank.
            AsqProfile outOfRange = Helpers.ProfileOf(this.data, "4", new DateTime(2026, 12, 14));
            Assert.Equal("", outOfRange.LoadInterventionFormFileName());
            Assert.Equal("", outOfRange.InterventionFormFileName);
        }
    }
}
