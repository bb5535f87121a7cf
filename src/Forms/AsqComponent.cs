/*
 * Shows a patient's ASQ results in a grouped grid and offers buttons to print the questionnaire or
 * activity PDFs, enter scores and update gestational age. The host sets Session and Bmx. On Load,
 * Startup clears temporary PDF files, subscribes to context and refresh events, and runs
 * RefreshAll. RefreshAll rebuilds an AsqProfile and sets the status text and the CanEnterNewData
 * flag through UpdateMessageAndMode. It then rebuilds the grid and enables the buttons from that
 * same state. Patient or visit changes, refresh requests, visibility changes and successful
 * dialogs all lead back into RefreshAll.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using GalvoZa.BMXNet;
using GalvoZa.Model;
using GalvoZa.Xo.Components.ASQ.Pdf;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;


namespace GalvoZa.Xo.Components.ASQ.Forms
{
    /// <summary>
    /// With no Session, Context is null. The first RefreshAll then falls into its catch and shows
    /// the bracketed unable-to-determine message with every button disabled.
    /// </summary>
    public class AsqComponent : UserControl, BMXNetConsumer, ModelConsumer
    {
        #region Designer generated code
        private IContainer components;
        private Label headerLabel;
        private PictureBox iconBox;
        private Button enterScoresButton;
        private Button printQuestionaireButton;
        private UltraGrid grid;
        private GroupBox messageBox;
        private Label messageLabel;
        private Button printActivitiesButton;
        private System.Windows.Forms.Button updateGestationalAgeButton;

        /// <summary>
        /// Removes the same two handlers HookEvents adds. Context is read from Session, so a
        /// non-null Context means Session is also non-null and the second removal has an object to
        /// act on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && this.Context != null)
            {
                this.Context.Changed -= new EventHandler<ContextChangedArgs>(Context_Changed);
                this.Session.RefreshRequested -= new EventHandler(Session_RefreshRequested);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and wires the Click, DoubleClick, Load and VisibleChanged
        /// handlers. Several grid appearance settings made here, such as the active-row colours and
        /// border styles, are set again by UpdateDisplayGrid on every refresh.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsqComponent));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.headerLabel = new System.Windows.Forms.Label();
            this.iconBox = new System.Windows.Forms.PictureBox();
            this.enterScoresButton = new System.Windows.Forms.Button();
            this.printQuestionaireButton = new System.Windows.Forms.Button();
            this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.messageBox = new System.Windows.Forms.GroupBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.printActivitiesButton = new System.Windows.Forms.Button();
            this.updateGestationalAgeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.messageBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerLabel.Location = new System.Drawing.Point(41, 3);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(292, 39);
            this.headerLabel.TabIndex = 7;
            // 
            // iconBox
            // 
            this.iconBox.ErrorImage = null;
            this.iconBox.Image = ((System.Drawing.Image)(resources.GetObject("iconBox.Image")));
            this.iconBox.InitialImage = null;
            this.iconBox.Location = new System.Drawing.Point(3, 3);
            this.iconBox.Name = "iconBox";
            this.iconBox.Size = new System.Drawing.Size(36, 35);
            this.iconBox.TabIndex = 6;
            this.iconBox.TabStop = false;
            this.iconBox.DoubleClick += new System.EventHandler(this.iconBox_DoubleClick);
            // 
            // enterScoresButton
            // 
            this.enterScoresButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.enterScoresButton.Location = new System.Drawing.Point(535, 6);
            this.enterScoresButton.Name = "enterScoresButton";
            this.enterScoresButton.Size = new System.Drawing.Size(91, 36);
            this.enterScoresButton.TabIndex = 11;
            this.enterScoresButton.Text = "Enter\r\nScores...";
            this.enterScoresButton.UseVisualStyleBackColor = true;
            this.enterScoresButton.Click += new System.EventHandler(this.enterScoresButton_Click);
            // 
            // printQuestionaireButton
            // 
            this.printQuestionaireButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.printQuestionaireButton.Location = new System.Drawing.Point(438, 6);
            this.printQuestionaireButton.Name = "printQuestionaireButton";
            this.printQuestionaireButton.Size = new System.Drawing.Size(91, 36);
            this.printQuestionaireButton.TabIndex = 12;
            this.printQuestionaireButton.Text = "Print Questionnaire";
            this.printQuestionaireButton.UseVisualStyleBackColor = true;
            this.printQuestionaireButton.Click += new System.EventHandler(this.printQuestionaireButton_Click);
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grid.DisplayLayout.Appearance = appearance1;
            this.grid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grid.DisplayLayout.MaxColScrollRegions = 1;
            this.grid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.Character;
            this.grid.DisplayLayout.Override.CellAppearance = appearance8;
            this.grid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grid.DisplayLayout.Override.RowAppearance = appearance11;
            this.grid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.grid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grid.Location = new System.Drawing.Point(3, 109);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(720, 286);
            this.grid.TabIndex = 13;
            // 
            // messageBox
            // 
            this.messageBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageBox.Controls.Add(this.messageLabel);
            this.messageBox.Location = new System.Drawing.Point(3, 43);
            this.messageBox.Name = "messageBox";
            this.messageBox.Size = new System.Drawing.Size(720, 60);
            this.messageBox.TabIndex = 16;
            this.messageBox.TabStop = false;
            this.messageBox.Text = "Status";
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.Location = new System.Drawing.Point(9, 16);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(703, 41);
            this.messageLabel.TabIndex = 18;
            // 
            // printActivitiesButton
            // 
            this.printActivitiesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.printActivitiesButton.Location = new System.Drawing.Point(632, 6);
            this.printActivitiesButton.Name = "printActivitiesButton";
            this.printActivitiesButton.Size = new System.Drawing.Size(91, 36);
            this.printActivitiesButton.TabIndex = 9;
            this.printActivitiesButton.Text = "Print Activities";
            this.printActivitiesButton.UseVisualStyleBackColor = true;
            this.printActivitiesButton.Click += new System.EventHandler(this.printActivitiesButton_Click);
            // 
            // updateGestationalAgeButton
            // 
            this.updateGestationalAgeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.updateGestationalAgeButton.Location = new System.Drawing.Point(339, 6);
            this.updateGestationalAgeButton.Name = "updateGestationalAgeButton";
            this.updateGestationalAgeButton.Size = new System.Drawing.Size(93, 36);
            this.updateGestationalAgeButton.TabIndex = 17;
            this.updateGestationalAgeButton.Text = "Gestational \r\nAge ...";
            this.updateGestationalAgeButton.UseVisualStyleBackColor = true;
            this.updateGestationalAgeButton.Click += new System.EventHandler(this.updateGestationalAgeButton_Click);
            // 
            // AsqComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(211)))), ((int)(((byte)(206)))));
            this.Controls.Add(this.updateGestationalAgeButton);
            this.Controls.Add(this.messageBox);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.printQuestionaireButton);
            this.Controls.Add(this.enterScoresButton);
            this.Controls.Add(this.printActivitiesButton);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.iconBox);
            this.Name = "AsqComponent";
            this.Size = new System.Drawing.Size(726, 400);
            this.Load += new System.EventHandler(this.AsqComponent_Load);
            this.VisibleChanged += new System.EventHandler(this.AsqComponent_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.messageBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Constructor

        public AsqComponent()
        {
            this.InitializeComponent();
            // The doubled ampersand displays as a single '&', because a Label that uses mnemonics
            // treats a lone '&' as an access-key marker.
            this.headerLabel.Text = "Ages && Stages Questionnaire (ASQ)";
        }

        /// <summary>
        /// Startup runs when the control is first loaded.
        /// </summary>
        private void AsqComponent_Load(object sender, EventArgs e)
        {
            Startup();
        }

        /// <summary>
        /// Public so a host can run it again, and HookEvents keeps repeated calls to one
        /// subscription per event. Temporary PDF files are cleared before any new PDF can be
        /// generated by the print buttons.
        /// </summary>
        public void Startup()
        {
            PdfGenerator.ClearTempFiles();
            HookEvents();
            RefreshAll();
        }

        #endregion
        #region ModelConsumer events

        private void HookEvents()
        {
            // With no Context there is nothing to listen to, and the control then refreshes only
            // on Load, visibility changes and its own dialogs.
            if (this.Context != null)
            {
                // Handlers are removed before they are added, so calling Startup again does not
                // subscribe twice; Dispose removes them.
                this.Context.Changed -= new EventHandler<ContextChangedArgs>(Context_Changed);
                this.Session.RefreshRequested -= new EventHandler(Session_RefreshRequested);
                this.Context.Changed += new EventHandler<ContextChangedArgs>(Context_Changed);
                this.Session.RefreshRequested += new EventHandler(Session_RefreshRequested);
            }
        }

        void Session_RefreshRequested(object sender, EventArgs e)
        {
            // Any refresh request from the session rebuilds the profile, message, grid and
            // buttons.
            RefreshAll();
        }

        void Context_Changed(object sender, ContextChangedArgs e)
        {
            // Context changes that are neither a patient change nor a visit change leave the
            // display as it is.
            if (e.IsPatientChange || e.IsVisitChange)
            {
                this.RefreshAll();
            }
        }

        /// <summary>
        /// Null when no Session is set. enterScoresButton_Click uses it without a check, but
        /// UpdateCues enables that button only when Context is non-null.
        /// </summary>
        public Context Context
        {
            get
            {
                if (this.Session != null)
                {
                    return this.Session.Context;
                }
                return null;
            }
        }
        #endregion
        #region Public properties

        /// <summary>
        /// Replaced by a new table on every UpdateDisplayGrid and bound as the grid's data source.
        /// </summary>
        private DataTable _gridTable;
        public DataTable GridTable
        {
            get { return _gridTable; }
            set { _gridTable = value; }
        }

        /// <summary>
        /// Null when no patient is selected, when a refresh throws, or when ProfileStatus is
        /// outside 0 to 3. UpdateDisplayGrid and UpdateCues treat null as no rows to show and no
        /// buttons to enable.
        /// </summary>
        private AsqProfile _asq;
        public AsqProfile Asq
        {
            get { return _asq; }
            set { _asq = value; }
        }

        /// <summary>
        /// Asq is cleared first so a failure part-way does not leave the previous profile in place.
        /// A non-empty failure text keeps CanEnterNewData false. An empty one lets
        /// UpdateMessageAndMode set the flag from ProfileStatus. The finally block rebuilds the
        /// grid and buttons whatever happened.
        /// </summary>
        public void RefreshAll()
        {
            string failure = "";
            Asq = null;
            try
            {
                // If Context is null this line throws, and the catch path below takes over.
                if (!this.Context.HasPatient)
                {
                    failure = "No patient selected.";
                    CanEnterNewData = false;
                }
                else
                {
                    this.Asq = new AsqProfile();
                    // The profile is bound to the current context and Bmx session before
                    // FetchResults is called on it.
                    this.Asq.CreateOn(this.Context, this.Bmx);
                    this.Asq.FetchResults();
                    failure = "";
                    // If there is no unlocked visit, the message depends on the age range. The
                    // range check below then overwrites it again, so an out-of-range patient
                    // always gets the age message.
                    if (!this.Context.HasUnlockedVisit)
                    {
                        CanEnterNewData = false;
                        failure = this.Asq.IsWithinAsqRange ? "New visit not selected.  No new results can be entered." : "Patient must be 3 to 60 months old.  No new results can be entered.";
                    }
                    if (!Asq.IsWithinAsqRange)
                    {
                        CanEnterNewData = false;
                        failure = "Patient must be 3 to 60 months old.  No new results can be entered.";
                    }
                }
                UpdateMessageAndMode(failure);
            }
            catch (Exception)
            {
                // UpdateMessageAndMode writes its generic null-profile text, and the next lines
                // replace that with the bracketed message. CanEnterNewData is forced false because
                // that path does not change the flag.
                Asq = null;
                UpdateMessageAndMode();
                CanEnterNewData = false;
                messageLabel.Text = "[Unable to determine status of visit and/or results]";
            }
            finally
            {
                this.UpdateDisplayGrid();
                this.UpdateCues();
            }
        }

        private void AsqComponent_VisibleChanged(object sender, System.EventArgs e)
        {
            // Runs on both show and hide, so hiding the control also rebuilds its profile and
            // grid.
            this.RefreshAll();
        }

        /// <summary>
        /// A fresh DataTable is bound each time, and groups, captions and styles are set up again
        /// on it. Only group headers are shown. Any exception, including one from
        /// UpdateCutoffColors, unbinds the grid rather than leaving it partly built.
        /// </summary>
        private void UpdateDisplayGrid()
        {
            try
            {
                // Initialize
                grid.Enabled = (this.Context != null && Context.HasPatient);
                GridTable = new DataTable();

                // Add columns
                GridTable.Columns.Add(DateTime.Now.ToShortDateString());
                GridTable.Columns[0].ReadOnly = true;
                GridTable.Columns.Add("MODE");
                // Typed as DateTime so the sort below orders by date rather than by text. The
                // string copied in from a result row is converted when it is assigned.
                DataColumn asqDateColumn = GridTable.Columns.Add("ASQ TEST DATE");
                asqDateColumn.DataType = typeof(DateTime);
                GridTable.Columns.Add("ASQ FORM (MOS)");
                GridTable.Columns.Add("COMMUNICATION");
                GridTable.Columns.Add("COMMUNICATION CUTOFF");
                GridTable.Columns.Add("GROSS MOTOR");
                GridTable.Columns.Add("GROSS MOTOR CUTOFF");
                GridTable.Columns.Add("PROBLEM SOLVING");
                GridTable.Columns.Add("PROBLEM SOLVING CUTOFF");
                GridTable.Columns.Add("FINE MOTOR");
                GridTable.Columns.Add("FINE MOTOR CUTOFF");
                GridTable.Columns.Add("SOCIAL");
                GridTable.Columns.Add("SOCIAL CUTOFF");
                // Binding has to happen before the band is read, because Bands[0] and its Columns
                // come from this table.
                grid.DataSource = GridTable;

                // Setup groups and columns
                UltraGridBand band = grid.DisplayLayout.Bands[0];
                // Removes any groups already in the band before the seven are added.
                band.Groups.Clear();
                band.Groups.Add("DATE", "Date");
                band.Groups.Add("G0", "ASQ\n(months)");
                band.Groups.Add("G1", "Communi-\ncation");
                band.Groups.Add("G2", "Gross\nMotor");
                band.Groups.Add("G3", "Fine\nMotor");
                band.Groups.Add("G4", "Problem\nSolving");
                band.Groups.Add("G5", "Personal\nSocial");
                band.ColHeaderLines = 2;
                band.GroupHeaderLines = 2;
                // Column captions are hidden. Each group shows one two-line caption above its
                // score and cutoff columns.
                band.ColHeadersVisible = false;
                band.GroupHeadersVisible = true;
                band.Groups["DATE"].Columns.Add(band.Columns["ASQ TEST DATE"]);
                band.Groups["G0"].Columns.Add(band.Columns["ASQ FORM (MOS)"]);
                band.Groups["G1"].Columns.Add(band.Columns["COMMUNICATION"]);
                band.Groups["G1"].Columns.Add(band.Columns["COMMUNICATION CUTOFF"]);
                band.Groups["G2"].Columns.Add(band.Columns["GROSS MOTOR"]);
                band.Groups["G2"].Columns.Add(band.Columns["GROSS MOTOR CUTOFF"]);
                band.Groups["G3"].Columns.Add(band.Columns["FINE MOTOR"]);
                band.Groups["G3"].Columns.Add(band.Columns["FINE MOTOR CUTOFF"]);
                band.Groups["G4"].Columns.Add(band.Columns["PROBLEM SOLVING"]);
                band.Groups["G4"].Columns.Add(band.Columns["PROBLEM SOLVING CUTOFF"]);
                band.Groups["G5"].Columns.Add(band.Columns["SOCIAL"]);
                band.Groups["G5"].Columns.Add(band.Columns["SOCIAL CUTOFF"]);

                // Loop through setting styles
                foreach (UltraGridGroup group in band.Groups)
                {
                    group.Header.Appearance.TextHAlign = HAlign.Center;
                }
                foreach (UltraGridColumn column in band.Columns)
                {
                    column.MinWidth = 50;
                    column.CellAppearance.TextHAlign = HAlign.Center;
                    // This test reads the caption while it still holds the column name, so it must
                    // run before the caption is set to "X" below.
                    if (column.Header.Caption.EndsWith("CUTOFF"))
                    {
                        column.CellActivation = Activation.NoEdit;
                        column.CellAppearance.BackColor = Color.LightGray;
                        column.CellAppearance.ForeColor = Color.Black;
                    }
                    column.Header.Caption = "X";
                }
                // The date and form columns are read-only and grey like the cutoff columns, with
                // wider minimum widths than the default 50.
                band.Columns["ASQ TEST DATE"].CellActivation = Activation.NoEdit;
                band.Columns["ASQ TEST DATE"].CellAppearance.BackColor = Color.LightGray;
                band.Columns["ASQ TEST DATE"].CellAppearance.ForeColor = Color.Black;
                band.Columns["ASQ TEST DATE"].CellAppearance.FontData.Bold = DefaultableBoolean.False;
                band.Columns["ASQ TEST DATE"].MinWidth = 90;
                band.Columns["ASQ FORM (MOS)"].CellActivation = Activation.NoEdit;
                band.Columns["ASQ FORM (MOS)"].CellAppearance.BackColor = Color.LightGray;
                band.Columns["ASQ FORM (MOS)"].CellAppearance.ForeColor = Color.Black;
                band.Columns["ASQ FORM (MOS)"].CellAppearance.FontData.Bold = DefaultableBoolean.False;
                band.Columns["ASQ FORM (MOS)"].MinWidth = 70;

                // Set default style
                band.SortedColumns.Add("ASQ TEST DATE", true);
                grid.DisplayLayout.Override.ActiveRowAppearance.BackColor = Color.White;
                grid.DisplayLayout.Override.ActiveCellAppearance.BackColor = Color.Empty;
                grid.DisplayLayout.Override.ActiveRowAppearance.ForeColor = Color.Black;
                grid.DisplayLayout.Override.ActiveCellAppearance.ForeColor = Color.Black;
                grid.Text = "ASQ Scores";
                grid.DisplayLayout.CaptionVisible = DefaultableBoolean.True;
                grid.DisplayLayout.CaptionAppearance.FontData.Bold = DefaultableBoolean.True;
                grid.DisplayLayout.CaptionAppearance.ForeColor = Color.White;
                grid.DisplayLayout.CaptionAppearance.BackColor = Color.Black;
                grid.DisplayLayout.Override.CellAppearance.ForeColorDisabled = Color.Black;
                grid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
                grid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
                grid.DisplayLayout.Override.RowAppearance.BorderColor = Color.Black;
                grid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
                grid.DisplayLayout.Override.HeaderStyle = HeaderStyle.Default;
                grid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                grid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
                grid.DisplayLayout.Override.AllowColSizing = AllowColSizing.Default;
                grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                grid.DisplayLayout.GroupByBox.Hidden = true;


                // Add the results
                if (Asq != null && Asq.AreResultsAvailable)
                {
                    // Result rows whose FINE MOTOR value trims to "*" are left out. Each other row
                    // has the twelve listed columns copied as strings and is tagged MODE
                    // "RESULTS".
                    foreach (DataRow fileRow in Asq.ResultTable.Rows)
                    {
                        if (!fileRow["FINE MOTOR"].ToString().Trim().Equals("*"))
                        {
                            DataRow dataRow = GridTable.NewRow();
                            foreach (string column in new string[] { "FINE MOTOR", "FINE MOTOR CUTOFF",
                                            "GROSS MOTOR", "GROSS MOTOR CUTOFF", "PROBLEM SOLVING", "PROBLEM SOLVING CUTOFF",
                                            "SOCIAL", "SOCIAL CUTOFF", "COMMUNICATION", "COMMUNICATION CUTOFF",
                                            "ASQ FORM (MOS)", "ASQ TEST DATE"})
                            {
                                dataRow[column] = fileRow[column].ToString();
                            }
                            dataRow["MODE"] = "RESULTS";
                            GridTable.Rows.Add(dataRow);
                        }
                    }
                    // Every row is made read-only after loading, so the grid only displays results
                    // and scores are entered through the scoring dialog.
                    foreach (UltraGridRow row in grid.Rows)
                    {
                        row.Activation = Activation.NoEdit;
                    }
                    // Colouring runs only after the rows exist and only with a non-null Asq, which
                    // ParseValidValue depends on.
                    UpdateCutoffColors();
                }
                else
                {
                    // With no profile or no results available, the new table stays empty.
                    GridTable.Rows.Clear();
                }
                // No row is left active after a rebuild.
                grid.ActiveRow = null;
            }
            catch (Exception)
            {
                grid.DataSource = null;
            }
        }

        /// <summary>
        /// For each of the five areas in every row, compares the score with its cutoff and colours
        /// the cutoff cell, not the score cell. Values are read from the grid cells' displayed
        /// text.
        /// </summary>
        public void UpdateCutoffColors()
        {
            foreach (UltraGridRow row in grid.Rows)
            {
                foreach (string columnName in new string[] { "FINE MOTOR", "GROSS MOTOR", "PROBLEM SOLVING", 
                        "SOCIAL", "COMMUNICATION" })
                {
                    string cutoffColumn = columnName + " CUTOFF";
                    // Score text goes through the profile's parser. Cutoff text goes through
                    // ParseCutoffValue, which throws if the text is not a number once its
                    // parentheses are removed.
                    int score = ParseValidValue(row.Cells[columnName].Text);
                    float cutoff = this.ParseCutoffValue(row.Cells[cutoffColumn].Text);
                    // A score is flagged when it is at or below its cutoff, e.g. score 25 against
                    // "(25.5)" gives 25 <= 25.5 and the cell turns purple. A negative parse result
                    // is never flagged.
                    if (score >= 0 && score <= cutoff)
                    {
                        row.Cells[cutoffColumn].Appearance.ForeColor = Color.White;
                        row.Cells[cutoffColumn].Appearance.BackColor2 = Color.Purple;
                        row.Cells[cutoffColumn].Appearance.BackGradientStyle = GradientStyle.Horizontal;
                        row.Cells[cutoffColumn].Appearance.FontData.Bold = DefaultableBoolean.False;
                        row.Cells[cutoffColumn].Appearance.BackColor = Color.Purple;
                        row.Cells[cutoffColumn].Appearance.ForeColor = Color.White;
                        row.Cells[cutoffColumn].Appearance.ForeColorDisabled = Color.White;
                    }
                    else
                    {
                        row.Cells[cutoffColumn].Appearance.ForeColor = Color.Black;
                        row.Cells[cutoffColumn].Appearance.ForeColorDisabled = Color.Black;
                        row.Cells[cutoffColumn].Appearance.FontData.Bold = DefaultableBoolean.False;
                        row.Cells[cutoffColumn].Appearance.BackColor = Color.LightGray;
                        row.Cells[cutoffColumn].Appearance.BackGradientStyle = GradientStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// Removes every parenthesis and parses with the invariant culture, so "(25.5)" gives 25.5
        /// whatever the user's decimal separator is. Empty or non-numeric text makes float.Parse
        /// throw a FormatException.
        /// </summary>
        private float ParseCutoffValue(string aCutoff)
        {
            // Remove grouping parenthesis
            return float.Parse(aCutoff.Replace("(", "").Replace(")", ""), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Needs a non-null Asq. Within this class it is reached only from UpdateCutoffColors,
        /// which runs only when Asq is set.
        /// </summary>
        public int ParseValidValue(string aString)
        {
            return this.Asq.ParseValidValue(aString);
        }

        /// <summary>
        /// Every button needs a profile whose patient is within ASQ range. Printing needs a
        /// patient, and gestational age needs an unlocked visit. Entering scores also needs
        /// CanEnterNewData, so this must run after RefreshAll and UpdateMessageAndMode have set
        /// that flag.
        /// </summary>
        private void UpdateCues()
        {
            bool affirmative = Asq != null && this.Asq.IsWithinAsqRange;
            printQuestionaireButton.Enabled = this.Context != null && this.Context.HasPatient && affirmative;
            enterScoresButton.Enabled = this.Context != null && this.Context.HasUnlockedVisit && CanEnterNewData && affirmative;
            printActivitiesButton.Enabled = this.Context != null && this.Context.HasPatient && affirmative;
            updateGestationalAgeButton.Enabled = this.Context != null && this.Context.HasUnlockedVisit && affirmative;
        }

        public void UpdateMessageAndMode()
        {
            UpdateMessageAndMode("");
        }

        /// <summary>
        /// The label always starts with "Message:  ". A non-empty message is shown as given and
        /// leaves CanEnterNewData unchanged. An empty one takes both the text and the flag from
        /// ProfileStatus.
        /// </summary>
        public void UpdateMessageAndMode(string aMessage)
        {
            bool useMessage = aMessage.Length > 0;
            string source = "Message:  ";
            if (this.Asq == null)
            {
                source += "Unable to determine valid patient/visit for ASQ testing";
            }
            else if (useMessage)
            {
                source += aMessage;
            }
            else
            {
                // Status 2 allows entry. Status 3 allows it only when no results are newer than
                // the visit. Statuses 0, 1 and any other value block it. An unknown status also
                // drops Asq, so the rest of RefreshAll shows an empty grid and disables every
                // button.
                switch (Asq.ProfileStatus)
                {
                    case 0:
                        CanEnterNewData = false;
                        source += "No new results can be entered.";
                        break;
                    case 1:
                        CanEnterNewData = false;
                        source += "No new results can be entered";
                        break;
                    case 2:
                        CanEnterNewData = true;
                        source += "New results can be entered";
                        break;
                    case 3:
                        CanEnterNewData = !Asq.HasResultsNewThanVisit;
                        source += Asq.HasResultsNewThanVisit ? "There are results more current than the visit date.  No new results can be entered for this visit." : "New results can be entered.";
                        break;
                    default:
                        CanEnterNewData = false;
                        this.Asq = null;
                        source += "<Unable to determine status of visit and/or results>";
                        break;
                }
                // Skipped when the default case has just set Asq to null. Otherwise the patient's
                // gestational age in weeks is appended to the message.
                if (this.Asq != null && this.Asq.HasPatient)
                {
                    source += " (Gestational age is " + this.Asq.PatientsGenstationalAge.ToString() + " weeks)";
                }
            }
            messageLabel.Text = source;
        }

        /// <summary>
        /// Written by RefreshAll and UpdateMessageAndMode, and read by UpdateCues to decide whether
        /// score entry is enabled.
        /// </summary>
        private bool _canEnterNewData;
        public bool CanEnterNewData
        {
            get { return _canEnterNewData; }
            set { _canEnterNewData = value; }
        }

        /// <summary>
        /// When the profile asks for it, the user may first update gestational age. Cancel on
        /// either prompt stops printing, and No prints with the current value. BeginInvoke posts
        /// the print so it runs after this handler and any dialog have returned.
        /// </summary>
        private void printQuestionaireButton_Click(object sender, EventArgs e)
        {
            if (this.Asq.ShouldPromptForGestationalAge)
            {
                DialogResult decision = MessageBox.Show(
                    "Do you need to update the gestational age which is currently set to " + this.Asq.PatientsGenstationalAge.ToString() + " weeks?",
                    "First-time ASQ Question",
                    MessageBoxButtons.YesNoCancel);
                if (decision == DialogResult.Cancel)
                {
                    return;
                }
                if (decision == DialogResult.Yes)
                {
                    if (this.UpdateGestationalAge() == DialogResult.Cancel)
                    {
                        return;
                    }
                    // Rewrites the status label so it shows the updated gestational age, without a
                    // full refresh.
                    this.UpdateMessageAndMode();
                }
            }
            this.BeginInvoke(new MethodInvoker(this.DoAsyncPrintQuestionaire));
        }

        /// <summary>
        /// Does nothing without a visit. A stub visit is created first, and if that fails a message
        /// is shown and the dialog never opens. Only an OK result from the scoring dialog triggers
        /// RefreshAll.
        /// </summary>
        private void enterScoresButton_Click(object sender, EventArgs e)
        {
            if (this.Context.HasVisit)
            {
                if (this.Context.Visit.IsStub)
                {
                    if (!this.Context.Visit.Create())
                    {
                        MessageBox.Show("Unable to establish visit.", "Editing Disabled");
                        return;
                    }
                }
                AsqScoringDialog dialog = new AsqScoringDialog();
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.Profile = this.Asq;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.RefreshAll();
                }
                dialog.Dispose();
            }
        }

        /// <summary>
        /// The wait cursor covers PDF generation. OpenPdfGenerator and this finally block both
        /// restore the default cursor.
        /// </summary>
        private void DoAsyncPrintQuestionaire()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                AsqQuestionairePdfGenerator generator = new AsqQuestionairePdfGenerator();
                generator.AsqProfile = this.Asq;
                this.OpenPdfGenerator(generator);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Print reports success as a bool, and only on success is Outfile opened with the "Open"
        /// verb. Any exception while generating the file or starting the viewer is caught and shown
        /// as a message box.
        /// </summary>
        public void OpenPdfGenerator(PdfGenerator aPdf)
        {
            try
            {
                if (aPdf.Print())
                {
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(aPdf.Outfile);
                    info.Verb = "Open";
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        // Mono's shell execute does not hand a document to the desktop's opener, so
                        // the opener is started with the file.
                        info = new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + aPdf.Outfile + "\"");
                    }
                    proc.StartInfo = info;
                    proc.Start();
                    // Disposing the Process object only releases this side's handle. The viewer
                    // that was started keeps running.
                    proc.Dispose();
                }
                else
                {
                    MessageBox.Show("Unable to generate or open PDF.", "PDF Acrobat Alert");
                }
            }
            catch
            {
                MessageBox.Show("Unable to generate or open PDF.", "PDF Acrobat Error");
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A form file name of five characters or fewer counts as unavailable. Any exception,
        /// including one from the generator setup, ends in the exception message box.
        /// </summary>
        private void printActivitiesButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (Asq.LoadInterventionFormFileName().Length > 5)
                {
                    AsqActivitiesPdfGenerator generator = new AsqActivitiesPdfGenerator();
                    generator.AsqProfile = this.Asq;
                    this.OpenPdfGenerator(generator);
                }
                else
                {
                    MessageBox.Show("Unable to generate intervention form", "WCM Alert");
                }
            }
            catch
            {
                MessageBox.Show("Unable to generate intervention form", "WCM Exception");
            }

        }

        #endregion
        #region BMXNetConsumer Interface

        /// <summary>
        /// Passed to AsqProfile.CreateOn on every refresh, so it must be set by the host before
        /// results can be fetched.
        /// </summary>
        private BMXNetSession _bmx;
        public GalvoZa.BMXNet.BMXNetSession Bmx
        {
            get { return _bmx; }
            set { _bmx = value; }
        }

        #endregion
        #region ModelConsumer Interface

        /// <summary>
        /// Setting Session does not hook its events; Startup does that. A Session assigned after
        /// Load is therefore not listened to until Startup runs again.
        /// </summary>
        private Session _session;
        public Session Session
        {
            get { return _session; }
            set { _session = value; }
        }

        #endregion

        /// <summary>
        /// Only an OK result from the dialog refreshes the display.
        /// </summary>
        private void updateGestationalAgeButton_Click(object sender, EventArgs e)
        {
            DialogResult result = this.UpdateGestationalAge();
            if (result == DialogResult.OK)
            {
                RefreshAll();
            }
        }

        /// <summary>
        /// The owner is the top-level form rather than this control. The dialog is disposed before
        /// its result is returned, so callers only see the DialogResult.
        /// </summary>
        private DialogResult UpdateGestationalAge()
        {
            AsqUpdateGestationalAgeDialog dialog = new AsqUpdateGestationalAgeDialog();
            dialog.Profile = this.Asq;
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = dialog.ShowDialog(this.TopLevelControl);
            dialog.Dispose();
            return result;
        }

        /// <summary>
        /// Opens a modeless about dialog owned by the parent control that describes the executing
        /// assembly.
        /// </summary>
        private void iconBox_DoubleClick(object sender, EventArgs e)
        {
            AboutDialog dlg = new AboutDialog();
            dlg.RootAssembly = Assembly.GetExecutingAssembly();
            dlg.IncludeRoot = true;
            dlg.Show(this.Parent);
        }
    }
}
