/*
 * Shows a details-view dialog that, when loaded, fills a two-column list with the name and version
 * of RootAssembly, if IncludeRoot is set, and then of each assembly that RootAssembly references.
 * The Close button is also the dialog's CancelButton, so Escape dismisses the dialog too.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace GalvoZa.Xo.Components.ASQ.Forms
{
    /// <summary>
    /// Lists an assembly (when IncludeRoot is set) and the assemblies it references, each with its
    /// version.
    /// </summary>
    public class AboutDialog : Form
    {
        private Assembly _rootAssembly;
        private bool _includeRoot;
        private ListView assemblyList;
        private Button closeButton;

        public AboutDialog()
        {
            this.InitializeComponent();
        }

        public Assembly RootAssembly
        {
            get { return _rootAssembly; }
            set { _rootAssembly = value; }
        }

        public bool IncludeRoot
        {
            get { return _includeRoot; }
            set { _includeRoot = value; }
        }

        private void InitializeComponent()
        {
            this.assemblyList = new ListView();
            this.closeButton = new Button();
            this.SuspendLayout();
            this.assemblyList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.assemblyList.Location = new System.Drawing.Point(12, 12);
            this.assemblyList.Name = "assemblyList";
            this.assemblyList.Size = new System.Drawing.Size(400, 200);
            this.assemblyList.View = View.Details;
            this.assemblyList.FullRowSelect = true;
            this.assemblyList.Columns.Add("Assembly", 260);
            this.assemblyList.Columns.Add("Version", 120);
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(337, 220);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Text = "Close";
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(424, 255);
            this.Controls.Add(this.assemblyList);
            this.Controls.Add(this.closeButton);
            this.Name = "AboutDialog";
            this.ShowIcon = false;
            this.Text = "About";
            this.Load += new EventHandler(this.AboutDialog_Load);
            this.ResumeLayout(false);
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {
            this.assemblyList.Items.Clear();
            // RootAssembly has to be set before the dialog is shown, because this handler reads it
            // on Load whether or not IncludeRoot is set.
            if (this.IncludeRoot)
            {
                this.AddAssembly(this.RootAssembly.GetName());
            }
            foreach (AssemblyName reference in this.RootAssembly.GetReferencedAssemblies())
            {
                this.AddAssembly(reference);
            }
        }

        private void AddAssembly(AssemblyName aName)
        {
            this.assemblyList.Items.Add(new ListViewItem(new string[] { aName.Name, aName.Version.ToString() }));
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
