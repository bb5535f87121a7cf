using System;
using System.Data;
using System.Globalization;

using GalvoZa.BMXNet;
using GalvoZa.Model;

namespace GalvoZa.Xo.Components.ASQ
{
    /// <summary>
    /// The ASQ view of the context patient: the patient's record and ASQ results from the server,
    /// the age (corrected for prematurity) at the visit, the matching questionnaire form, and the
    /// status that says whether new results can be entered for the visit.
    /// </summary>
    public class AsqProfile
    {
        private static readonly int[] FormMonths = { 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 27, 30, 33, 36, 42, 48, 54, 60 };
        private static readonly string[] Domains = { "COMMUNICATION", "GROSS MOTOR", "FINE MOTOR", "PROBLEM SOLVING", "SOCIAL" };
        private const string ServerDateFormat = "yyyy-MM-dd";

        private Context _context;
        private BMXNetSession _bmx;
        private DataRow _patient;
        private DataTable _resultTable;
        private DataTable _scoreTable;
        private int _profileStatus = -1;
        private string _interventionFormFileName = "";

        /// <summary>
        /// Keeps the context and the broker session and loads the context patient's record.
        /// </summary>
        public void CreateOn(Context aContext, BMXNetSession aBmx)
        {
            this._context = aContext;
            this._bmx = aBmx;
            DataTable patients = this._bmx.TableFromCommand("PATIENT^DFN^" + aContext.Patient.Dfn);
            this._patient = patients.Rows.Count > 0 ? patients.Rows[0] : null;
        }

        /// <summary>
        /// Loads the patient's ASQ results and works out the status from them.
        /// </summary>
        public void FetchResults()
        {
            this._resultTable = this._bmx.TableFromCommand("ASQ^DFN^" + this.Context.Patient.Dfn);
            this._profileStatus = 3;
            if (!this.AreResultsAvailable)
            {
                this._profileStatus = 2;
            }
            string form = this.Month.ToString();
            foreach (DataRow row in this.ResultTable.Rows)
            {
                if (row["ASQ FORM (MOS)"].ToString().Trim() == form && TestDate(row) < this.ReferenceDate)
                {
                    this._profileStatus = 0;
                }
            }
        }

        public Context Context
        {
            get { return this._context; }
        }

        public bool HasPatient
        {
            get { return this._patient != null; }
        }

        public DataTable ResultTable
        {
            get { return this._resultTable; }
        }

        public bool AreResultsAvailable
        {
            get { return this.ResultTable != null && this.ResultTable.Rows.Count > 0; }
        }

        /// <summary>
        /// -1 before results are fetched, 2 with no results, 0 when a result of the current form
        /// is dated before the visit, else 3.
        /// </summary>
        public int ProfileStatus
        {
            get { return this._profileStatus; }
        }

        public bool HasResultsNewThanVisit
        {
            get
            {
                if (this.AreResultsAvailable)
                {
                    foreach (DataRow row in this.ResultTable.Rows)
                    {
                        if (TestDate(row) > this.ReferenceDate)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool ShouldPromptForGestationalAge
        {
            get { return !this.AreResultsAvailable; }
        }

        /// <summary>
        /// The weeks on the patient's record, 0 when none is recorded.
        /// </summary>
        public int PatientsGenstationalAge
        {
            get
            {
                int weeks;
                return int.TryParse(this.Field("GESTATIONAL AGE"), out weeks) ? weeks : 0;
            }
        }

        public bool IsWithinAsqRange
        {
            get { return this.HasPatient && this.AgeInMonths >= 3 && this.AgeInMonths <= 60; }
        }

        /// <summary>
        /// The smallest form month not below the age, or 0 outside the ASQ range.
        /// </summary>
        public int Month
        {
            get
            {
                if (this.IsWithinAsqRange)
                {
                    int age = this.AgeInMonths;
                    foreach (int month in FormMonths)
                    {
                        if (month >= age)
                        {
                            return month;
                        }
                    }
                }
                return 0;
            }
        }

        public string Asq
        {
            get { return this.Month + " Month Questionnaire.pdf"; }
        }

        public string InterventionFormFileName
        {
            get { return this._interventionFormFileName; }
        }

        /// <summary>
        /// Sets the activities template name for the form month, or "" when this component holds no
        /// such template.
        /// </summary>
        public string LoadInterventionFormFileName()
        {
            string name = this.Month + " Month Activities.pdf";
            bool held = typeof(AsqProfile).Assembly.GetManifestResourceInfo("GalvoZa.Xo.Components.ASQ.Pdf.Templates." + name) != null;
            this._interventionFormFileName = held ? name : "";
            return this._interventionFormFileName;
        }

        /// <summary>
        /// The date the child reaches the month after its form, blank past the last form.
        /// </summary>
        public string Next
        {
            get { return this.IsWithinAsqRange && this.Month < 60 ? this.AgeDate.AddMonths(this.Month + 1).ToShortDateString() : ""; }
        }

        public string PatientName
        {
            get { return this.Field("NAME"); }
        }

        public string Chart
        {
            get { return this.Field("CHART"); }
        }

        public string Dob
        {
            get { return this.HasPatient ? this.BirthDate.ToShortDateString() : ""; }
        }

        /// <summary>
        /// The date of birth corrected for prematurity, blank when no correction applies.
        /// </summary>
        public string Cdob
        {
            get { return this.HasPatient && this.IsCorrected ? this.AgeDate.ToShortDateString() : ""; }
        }

        public string Mom
        {
            get { return this.Field("MOM"); }
        }

        public string Rel
        {
            get { return this.Field("RELATIONSHIP"); }
        }

        public string Phone
        {
            get { return this.Field("PHONE"); }
        }

        public string MailingAddress()
        {
            return this.Field("STREET") + ", " + this.Field("CITY") + ", " + this.Field("STATE") + " " + this.Field("ZIP");
        }

        /// <summary>
        /// Returns -1 for a blank value, the value for a whole number 0 or more that is a multiple
        /// of 5, and -2 for anything else.
        /// </summary>
        public int ParseValidValue(string aString)
        {
            string text = aString == null ? "" : aString.Trim();
            if (text.Length == 0)
            {
                return -1;
            }
            int value;
            if (int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value) && value % 5 == 0)
            {
                return value;
            }
            return -2;
        }

        public DataTable ScoreTable
        {
            get { return this._scoreTable; }
        }

        /// <summary>
        /// Builds ScoreTable: the results plus, when none is dated on the visit's day, a new row for
        /// that day with every score "*" and the server's cutoffs for the form in parentheses.
        /// </summary>
        public void StartTx()
        {
            this._scoreTable = this.ResultTable.Copy();
            foreach (DataRow row in this.ScoreTable.Rows)
            {
                if (TestDate(row) == this.ReferenceDate)
                {
                    return;
                }
            }
            DataTable cutoffs = this._bmx.TableFromCommand("ASQ CUTOFF^MONTH^" + this.Month);
            if (cutoffs.Rows.Count == 0)
            {
                return;
            }
            DataRow newRow = this.ScoreTable.NewRow();
            newRow["DFN"] = this.Context.Patient.Dfn;
            newRow["ASQ TEST DATE"] = this.ReferenceDate.ToString(ServerDateFormat, CultureInfo.InvariantCulture);
            newRow["ASQ FORM (MOS)"] = this.Month.ToString();
            foreach (string domain in Domains)
            {
                newRow[domain] = "*";
                newRow[domain + " CUTOFF"] = "(" + cutoffs.Rows[0][domain] + ")";
            }
            this.ScoreTable.Rows.Add(newRow);
        }

        /// <summary>
        /// Saves ScoreTable's added and changed rows, storing "@" as empty, and returns whether the
        /// save worked.
        /// </summary>
        public bool CommitTx()
        {
            try
            {
                DataTable changes = this.ScoreTable.GetChanges();
                if (changes != null)
                {
                    foreach (DataRow row in changes.Rows)
                    {
                        foreach (DataColumn column in changes.Columns)
                        {
                            if (row[column].ToString() == "@")
                            {
                                row[column] = "";
                            }
                        }
                    }
                    this._bmx.SaveChanges(changes);
                }
                this.ScoreTable.AcceptChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the gestational age on the patient's record and returns whether the save worked.
        /// </summary>
        public bool UpdateGestationalWeeks(int weeks)
        {
            try
            {
                DataTable patients = this._bmx.TableFromCommand("PATIENT^DFN^" + this.Context.Patient.Dfn);
                patients.Rows[0]["GESTATIONAL AGE"] = weeks.ToString();
                this._bmx.SaveChanges(patients);
                this._patient = patients.Rows[0];
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The visit's day, or today without a visit.
        /// </summary>
        private DateTime ReferenceDate
        {
            get { return this.Context.HasVisit ? this.Context.Visit.DateTime.Date : DateTime.Today; }
        }

        private DateTime BirthDate
        {
            get { return DateTime.Parse(this.Field("DOB"), CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// True for a child born before 37 weeks while it is under 24 months old.
        /// </summary>
        private bool IsCorrected
        {
            get
            {
                int weeks = this.PatientsGenstationalAge;
                return weeks > 0 && weeks < 37 && MonthsBetween(this.BirthDate, this.ReferenceDate) < 24;
            }
        }

        /// <summary>
        /// The date the age is counted from: the corrected date of birth, when it applies.
        /// </summary>
        private DateTime AgeDate
        {
            get { return this.IsCorrected ? this.BirthDate.AddDays(7 * (40 - this.PatientsGenstationalAge)) : this.BirthDate; }
        }

        private int AgeInMonths
        {
            get { return MonthsBetween(this.AgeDate, this.ReferenceDate); }
        }

        private string Field(string aName)
        {
            return this._patient == null ? "" : this._patient[aName].ToString();
        }

        private static DateTime TestDate(DataRow aRow)
        {
            return DateTime.Parse(aRow["ASQ TEST DATE"].ToString(), CultureInfo.InvariantCulture).Date;
        }

        /// <summary>
        /// Whole months from aStart to anEnd; negative when anEnd comes first.
        /// </summary>
        private static int MonthsBetween(DateTime aStart, DateTime anEnd)
        {
            int months = (anEnd.Year - aStart.Year) * 12 + anEnd.Month - aStart.Month;
            return anEnd.Day < aStart.Day ? months - 1 : months;
        }
    }
}
