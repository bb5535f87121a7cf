// The start: a small host program that plays the clinical host. It opens the broker stand-in on the
// data file named on the command line, makes a Session, and shows the ASQ component for the patient
// and visit picked here.
using System;
using System.Data;
using System.Windows.Forms;

using GalvoZa.BMXNet;
using GalvoZa.Model;
using GalvoZa.Xo.Components.ASQ.Forms;

namespace AsqExample
{
    public class HostForm : Form
    {
        private Session _session = new Session();
        private ComboBox patientPicker = new ComboBox();
        private CheckBox visitCheck = new CheckBox();
        private DateTimePicker visitPicker = new DateTimePicker();
        private Button refreshButton = new Button();
        private AsqComponent asqComponent = new AsqComponent();

        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: AsqExample.exe DATA-FILE");
                Environment.Exit(2);
            }
            Application.Run(new HostForm(new BMXNetSession(args[0])));
        }

        public HostForm(BMXNetSession aBmx)
        {
            this.Text = "ASQ host";
            this.ClientSize = new System.Drawing.Size(740, 450);
            this.patientPicker.DropDownStyle = ComboBoxStyle.DropDownList;
            this.patientPicker.SetBounds(8, 8, 220, 24);
            // The picker's own check box raises no event under Mono, so a CheckBox stands beside it.
            this.visitCheck.Text = "Visit:";
            this.visitCheck.Checked = true;
            this.visitCheck.SetBounds(236, 8, 56, 24);
            this.visitPicker.Format = DateTimePickerFormat.Short;
            this.visitPicker.SetBounds(292, 8, 110, 24);
            this.refreshButton.Text = "Refresh";
            this.refreshButton.SetBounds(410, 7, 80, 26);
            this.asqComponent.SetBounds(8, 40, 726, 400);
            this.asqComponent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.AddRange(new Control[] { this.patientPicker, this.visitCheck, this.visitPicker, this.refreshButton, this.asqComponent });
            this.patientPicker.DisplayMember = "NAME";
            this.patientPicker.DataSource = aBmx.TableFromCommand("PATIENT");
            this.asqComponent.Bmx = aBmx;
            this.asqComponent.Session = this._session;
            this.PickPatient();
            this.PickVisit();
            this.patientPicker.SelectedIndexChanged += delegate { this.PickPatient(); };
            this.visitPicker.ValueChanged += delegate { this.PickVisit(); };
            this.visitCheck.CheckedChanged += delegate { this.PickVisit(); };
            this.refreshButton.Click += delegate { this._session.RequestRefresh(); };
        }

        public Session Session
        {
            get { return this._session; }
        }

        private void PickPatient()
        {
            DataRowView patient = this.patientPicker.SelectedItem as DataRowView;
            this._session.Context.Patient = patient == null ? null : new Patient(patient["DFN"].ToString());
        }

        /// <summary>Unchecked: no visit. A picked date is a new, unlocked stub visit.</summary>
        private void PickVisit()
        {
            this._session.Context.Visit = this.visitCheck.Checked ? new Visit(this.visitPicker.Value.Date, true, false) : null;
        }
    }
}
