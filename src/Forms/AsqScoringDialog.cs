/*
 * A dialog for entering one set of ASQ scores, in five score columns, each shown beside its
 * cutoff. On Load it opens a transaction on the profile and copies matching rows of the profile's
 * score table into a grid table. A row matches when its FINE MOTOR value is "*" or its test date
 * falls on the visit day. While the user types, values are checked by the profile's parser, focus
 * moves on after two characters, and each cutoff cell turns purple when its score is at or below
 * the cutoff. On OK the edited values are written back into the source row and the transaction is
 * committed; InputScoresRow and NewScoresRow are the shared state linking the grid row to that
 * source row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GalvoZa.Xo.Components.ASQ.Forms
{
  /// <summary>
  /// Summary description for AsqScoringDialog.
  /// </summary>
  /// 
  public class AsqScoringDialog : System.Windows.Forms.Form
  {
    /// <summary>
    /// Supplies value parsing, the score table, the visit context and the transaction used by this
    /// dialog.
    /// </summary>
    private AsqProfile _profile;
    private System.Windows.Forms.Button cancelButton;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The grid table row the user edits, copied from NewScoresRow.
    /// </summary>
    private DataRow _inputScoresRow;
    /// <summary>
    /// The profile score table row that InputScoresRow was copied from; OK writes the edited values
    /// back into it.
    /// </summary>
    private DataRow _newScoresRow;
    private DataTable _gridTable;
    private Infragistics.Win.UltraWinGrid.UltraGrid grid;
    private System.Windows.Forms.Button okButton;

    public AsqScoringDialog()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

    }
	
    /// <summary>
    /// Must be set before the form loads, because the Load handler calls StartTx and reads the
    /// score table through it.
    /// </summary>
    public AsqProfile Profile
    {
      get { return _profile;}
      set{_profile = value;}
    }
    /// <summary>
    /// Validates the proposed value; an exception from ToString or parsing counts as invalid. An
    /// invalid value cancels the update, warns the user and re-activates the cell. Cutoff colors
    /// are refreshed in either case.
    /// </summary>
    private void grid_BeforeCellUpdate(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
    {
      bool valid;
      try
      {
        valid = (this.ParseValidValue(e.NewValue.ToString()) != -2);
      }
      catch 
      {
        valid = false; 
      }
      if (!valid)
      {
        e.Cancel = true;
        MessageBox.Show(this, "Score values must be blank or a multiple of 5",
        "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.grid.ActiveCell = e.Cell;
      }
      this.UpdateCutoffColors();

    }
    /// <summary>
    /// Callers here treat -2 as invalid and any value of 0 or more as a score. The parsing rules
    /// themselves belong to the profile.
    /// </summary>
    public int ParseValidValue(string aString)
    {
      return Profile.ParseValidValue(aString);
    }
    public DataRow InputScoresRow
    {
      get { return _inputScoresRow; }
      set { _inputScoresRow = value; }
    }

    private void UpdateCues()
    {
    }

    /// <summary>
    /// This is the BeforeCellUpdate handler wired in InitializeComponent. It cancels when the cell
    /// text parses to -2 or the row's MODE is "RESULTS". Only the -2 case shows a message, since
    /// PromptBadValue checks just the value.
    /// </summary>
    private void grid_BeforeCellUpdate_1(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
    {
      int value = ParseValidValue(e.Cell.Text);
      e.Cancel = (value == -2) || e.Cell.Row.Cells["MODE"].Text.Equals("RESULTS");
      PromptBadValue(value);
    }

    /// <summary>
    /// Returns true only when it has shown the warning, so callers can stop at the first bad value.
    /// </summary>
    public bool PromptBadValue(int anInteger)
    {
      if  (anInteger == -2) 
      {
        MessageBox.Show(this, "Score values must be blank or a multiple of 5",
            "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return true;
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// Checks the five score columns of InputScoresRow in this order and stops at the first invalid
    /// one. That way the user sees at most one message and gets false.
    /// </summary>
    public bool ValidDataOrPrompt()
    {
      foreach (String column in new String[] 
        { "FINE MOTOR","GROSS MOTOR",
          "PROBLEM SOLVING","SOCIAL","COMMUNICATION" } )
      {
        if (PromptBadValue(this.ParseValidValue(this.InputScoresRow[column].ToString())))
          return false;
      }
      return true;

    }

    /// <summary>
    /// Runs as the user edits a cell and auto-advances once a score has two characters.
    /// </summary>
    private void grid_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
    {
      if (e.Cell.Column.Key.Equals("ASQ FORM(MOS)")) return;
      String text = e.Cell.Text;
      int value = ParseValidValue(text);
      // The else belongs to the inner if, so both moves happen only for two-character text the
      // profile accepts. For example, "35" in GROSS MOTOR moves to the next cell, while "35" in
      // SOCIAL clears the active row and focuses OK. A single character such as "5" never
      // advances.
      if (text.Length==2 && value >= -1)
        if (e.Cell.Column.Key.Equals("SOCIAL"))
        {
          this.grid.ActiveRow = null;
          this.okButton.Select();
        }
        else
        {
          this.grid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.NextCellInBand);
        }
      // Runs after every change, whether or not the focus moved.
      this.UpdateCutoffColors();
    }
    public DataRow NewScoresRow
    {
      get { return _newScoresRow; }
      set { _newScoresRow = value; }
    }
    public DataTable GridTable
    {
      get { return _gridTable; }
      set { _gridTable = value; }
    }

    /// <summary>
    /// Rebuilds GridTable from scratch, binds it to the grid and lays out the band. It then fills
    /// the table from the profile and puts the first row's COMMUNICATION cell into edit mode.
    /// </summary>
    private void UpdateDisplayGrid()
    {
      this.GridTable = new DataTable();
      // The first column is named with today's date and made read-only. The index-based cell
      // lookup near the end of this method depends on this column order.
      this.GridTable.Columns.Add(DateTime.Now.ToShortDateString());
      this.GridTable.Columns[0].ReadOnly = true;
      this.GridTable.Columns.Add("MODE");
      this.GridTable.Columns.Add("ASQ TEST DATE");
      this.GridTable.Columns.Add("ASQ FORM (MOS)");
      this.GridTable.Columns.Add("COMMUNICATION");
      this.GridTable.Columns.Add("COMMUNICATION CUTOFF");
      this.GridTable.Columns.Add("GROSS MOTOR");
      this.GridTable.Columns.Add("GROSS MOTOR CUTOFF");
      this.GridTable.Columns.Add("PROBLEM SOLVING");
      this.GridTable.Columns.Add("PROBLEM SOLVING CUTOFF");
      this.GridTable.Columns.Add("FINE MOTOR");
      this.GridTable.Columns.Add("FINE MOTOR CUTOFF");
      this.GridTable.Columns.Add("SOCIAL");
      this.GridTable.Columns.Add("SOCIAL CUTOFF");
      this.grid.DataSource = this.GridTable;

      Infragistics.Win.UltraWinGrid.UltraGridBand band = this.grid.DisplayLayout.Bands[0];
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
      band.ColHeadersVisible = false; // need stringent header height control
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

      foreach (Infragistics.Win.UltraWinGrid.UltraGridGroup group in band.Groups) 
        group.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
      foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn column in band.Columns)
      {
        column.MinWidth = 50;
        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
        // This test reads the caption, so it must run before the caption is replaced on the next
        // lines.
        if (column.Header.Caption.EndsWith("CUTOFF"))
        {
          column.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
          column.CellAppearance.BackColor = Color.LightGray;
          column.CellAppearance.ForeColor = Color.Black;
        }
        // Column headers are hidden, so the group headers added above supply all visible header
        // text.
        column.Header.Caption = "X";
      }
      // The test date and form columns are display-only, styled like the cutoff columns.
      band.Columns["ASQ TEST DATE"].CellActivation 
          = Infragistics.Win.UltraWinGrid.Activation.Disabled;
      band.Columns["ASQ TEST DATE"].CellAppearance.BackColor=Color.LightGray;
      band.Columns["ASQ TEST DATE"].CellAppearance.ForeColor=Color.Black;
      band.Columns["ASQ TEST DATE"].CellAppearance.FontData.Bold 
        = Infragistics.Win.DefaultableBoolean.False;
      band.Columns["ASQ TEST DATE"].MinWidth = 60;
      band.Columns["ASQ FORM (MOS)"].CellActivation 
          = Infragistics.Win.UltraWinGrid.Activation.Disabled;
      band.Columns["ASQ FORM (MOS)"].CellAppearance.BackColor=Color.LightGray;
      band.Columns["ASQ FORM (MOS)"].CellAppearance.ForeColor=Color.Black;
      band.Columns["ASQ FORM (MOS)"].CellAppearance.FontData.Bold 
        = Infragistics.Win.DefaultableBoolean.False;
      band.Columns["ASQ FORM (MOS)"].MinWidth = 70;
      band.SortedColumns.Add("ASQ TEST DATE",true);

      // Disabled cells draw with ForeColorDisabled, so this keeps their text black.
      this.grid.DisplayLayout.Override.CellAppearance.ForeColorDisabled = Color.Black;
      this.grid.DisplayLayout.Override.ActiveRowAppearance.BackColor = Color.White;
      this.grid.DisplayLayout.Override.ActiveCellAppearance.BackColor = Color.Empty;
      this.grid.DisplayLayout.Override.ActiveRowAppearance.ForeColor = Color.Black;
      this.grid.DisplayLayout.Override.ActiveCellAppearance.ForeColor = Color.Black;

      this.grid.Text = "ASQ Scores";
      this.grid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.True;
      this.grid.DisplayLayout.CaptionAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
      this.grid.DisplayLayout.CaptionAppearance.ForeColor = Color.White;
      this.grid.DisplayLayout.CaptionAppearance.BackColor = Color.Black;
      this.grid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
      this.grid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;

      this.grid.DisplayLayout.GroupByBox.Hidden = true;

      this.grid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
      this.grid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Default;
      this.grid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Default;
      this.grid.DisplayLayout.Override.RowAppearance.BorderColor = Color.Black;


      // Rebuilding from year, month and day drops the time of day. A visit at 14:30 becomes
      // midnight of that day, so it can equal a test date parsed from a date-only string.
      DateTime visitTime = Profile.Context.Visit.DateTime; 
      DateTime visitDay = new DateTime(visitTime.Year, Profile.Context.Visit.DateTime.Month, 
          Profile.Context.Visit.DateTime.Day);


      // Every match overwrites NewScoresRow and InputScoresRow. After the loop both refer to the
      // last matching row, and only that pair is written back on OK.
      foreach (DataRow data in this.Profile.ScoreTable.Rows)
      {
        // A FINE MOTOR value of "*" marks the row as taken whatever its test date. The else branch
        // below therefore never parses the date of such a row.
        if (data["FINE MOTOR"].ToString().Trim().Equals("*"))
        {
          this.NewScoresRow = data;
          this.InputScoresRow = this.GridTable.NewRow();
          foreach (string cell in new String[] {"ASQ TEST DATE", "FINE MOTOR", "FINE MOTOR CUTOFF",
             "GROSS MOTOR", "GROSS MOTOR CUTOFF","PROBLEM SOLVING","PROBLEM SOLVING CUTOFF",
             "SOCIAL", "SOCIAL CUTOFF","COMMUNICATION", "COMMUNICATION CUTOFF","ASQ FORM (MOS)",
             "ASQ TEST DATE" })
          {
            string text = this.NewScoresRow[cell].ToString();
            // Any "*" value is shown as a blank cell.
            this.InputScoresRow[cell] = text.Equals("*") ? "" : text;
          }
          this.InputScoresRow["MODE"] = "NEWSCORES";
          this.GridTable.Rows.Add(this.InputScoresRow);
        }
        else
        {
          // DateTime.Parse uses the current culture and throws if the stored text is not a date.
          DateTime testDate = DateTime.Parse(data["ASQ TEST DATE"].ToString());
          if (testDate.Equals(visitDay))
          {
            this.NewScoresRow = data;
            this.InputScoresRow = this.GridTable.NewRow();
            foreach (string cell in new String[] {"ASQ TEST DATE", "FINE MOTOR", "FINE MOTOR CUTOFF",
              "GROSS MOTOR", "GROSS MOTOR CUTOFF","PROBLEM SOLVING","PROBLEM SOLVING CUTOFF",
              "SOCIAL", "SOCIAL CUTOFF","COMMUNICATION", "COMMUNICATION CUTOFF","ASQ FORM (MOS)",
              "ASQ TEST DATE" })
            {
              string text = this.NewScoresRow[cell].ToString();
              this.InputScoresRow[cell] = text.Equals("*") ? "" : text;
            }
            this.InputScoresRow["MODE"] = "NEWSCORES";
            this.GridTable.Rows.Add(this.InputScoresRow);
          }
        }
      }
      foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in grid.Rows)
      {
        row.Activation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
      }
      this.UpdateCutoffColors();
      // With no matching rows there is nothing to edit, so the dialog reports an error and closes
      // itself.
      if (grid.Rows.Count == 0)
      {
        MessageBox.Show("Unable to enter new scores due to system error."
           ,"System Error");
        this.Close();
        return;
      }
      this.grid.ActiveRow = grid.Rows[0];
      // By the order the columns were added, index 4 is COMMUNICATION, the first score shown.
      this.grid.ActiveCell = this.grid.ActiveRow.Cells[4];
      grid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
      // Queued with BeginInvoke, so the edit runs again only after the current Load handling
      // returns.
      this.BeginInvoke(new MethodInvoker(this.EnterEditModeOnFirstScore));
    }

    public void EnterEditModeOnFirstScore()
    {
      grid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.EnterEditMode);
    }

    /// <summary>
    /// Recolors every row's cutoff cells by comparing each score with its cutoff. It also makes the
    /// score cells bold.
    /// </summary>
    public void UpdateCutoffColors()
    {
      foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.grid.Rows)
      {
        foreach (string column in new String[] 
          { "FINE MOTOR","GROSS MOTOR",
            "PROBLEM SOLVING","SOCIAL","COMMUNICATION" } )
        {
          string column_cutoff = column + " CUTOFF";
          int value = ParseValidValue(row.Cells[column].Text);
          // Throws if a cutoff cell holds anything other than a number, with or without
          // parentheses.
          float cutoff = ParseCutoffValue(row.Cells[column_cutoff].Text);
          // Blank or invalid scores parse below 0 and stay gray. For example, a score of 25 with
          // cutoff "(30.5)" gives 25 <= 30.5, so the cell turns purple.
          if (value >= 0 && value <= cutoff)
          {
            row.Cells[column_cutoff].Appearance.ForeColor = Color.White;
            row.Cells[column_cutoff].Appearance.BackColor2 = Color.Purple;
            row.Cells[column_cutoff].Appearance.BackGradientStyle 
              = Infragistics.Win.GradientStyle.Horizontal;
            row.Cells[column_cutoff].Appearance.FontData.Bold = 
              Infragistics.Win.DefaultableBoolean.False;
            row.Cells[column_cutoff].Appearance.BackColor = Color.Purple;
            row.Cells[column_cutoff].Appearance.ForeColor = Color.White;
            // Cutoff columns are disabled, so the disabled text color must also be set for white
            // text to show.
            row.Cells[column_cutoff].Appearance.ForeColorDisabled = Color.White;
          }
          else
          {
            row.Cells[column_cutoff].Appearance.ForeColor = Color.Black;
            row.Cells[column_cutoff].Appearance.ForeColorDisabled = Color.Black;
            row.Cells[column_cutoff].Appearance.FontData.Bold 
              = Infragistics.Win.DefaultableBoolean.False;
            row.Cells[column_cutoff].Appearance.BackColor = Color.LightGray;
            row.Cells[column_cutoff].Appearance.BackGradientStyle 
              = Infragistics.Win.GradientStyle.None;

          }

        }         
        foreach (string column in new String[] 
          { "FINE MOTOR","GROSS MOTOR",
            "PROBLEM SOLVING","SOCIAL","COMMUNICATION" } )
        {
          row.Cells[column].Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
        }        
      }
    }

    /// <summary>
    /// Strips parentheses and parses with the invariant culture, so "(30.5)" becomes 30.5
    /// regardless of the user's decimal separator.
    /// </summary>
    private float ParseCutoffValue(string aCutoff)
    {
      return float.Parse(aCutoff.Replace("(","").Replace(")",""), System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// StartTx must come before the grid is built, since OK later commits through CommitTx.
    /// </summary>
    private void AsqScoringDialog_Load(object sender, System.EventArgs e)
    {
      this.Profile.StartTx();
      this.UpdateDisplayGrid();
      this.UpdateCues();
    }

    private void okButton_Click(object sender, System.EventArgs e)
    {
      // Takes focus off the grid before FlushData reads InputScoresRow.
      okButton.Focus();
      // On failure the dialog stays open, so the user can retry or cancel.
      if (FlushData())
      {
        MessageBox.Show(this, "Success, scores successfully saved", 
          "Update Status", MessageBoxButtons.OK,MessageBoxIcon.Information);
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
      else
      {
        MessageBox.Show(this, "Unable to save scores", 
          "ASQ Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }      
    }

    /// <summary>
    /// Copies the trimmed scores, form and test date into NewScoresRow, storing "@" for any blank
    /// value. It then clears the form when every score is blank and strips the parentheses from the
    /// cutoffs.
    /// </summary>
    protected void UpdateNewScoresRow()
    {
      foreach (string column in new String[] {"FINE MOTOR","GROSS MOTOR",
        "PROBLEM SOLVING","SOCIAL","COMMUNICATION","ASQ FORM (MOS)","ASQ TEST DATE"} )
      {
        String text = InputScoresRow[column].ToString().Trim();
        if (text.Length == 0) text =  "@";
        NewScoresRow[column] = text;
      }
      // The loop stops at the first non-blank score. It reaches the COMMUNICATION branch only when
      // all five are blank, so scores all blank with form "24" store "@" as the form.
      foreach (string column in new String[] 
        { "FINE MOTOR","GROSS MOTOR",
          "PROBLEM SOLVING","SOCIAL","COMMUNICATION" } )
      {
        if (InputScoresRow[column].ToString().Trim().Length > 0)
        {
          break;
        }
        else if (column.Equals("COMMUNICATION")) 
        {
          NewScoresRow["ASQ FORM (MOS)"] = "@";
        }
      }

      // Writes cutoffs back without parentheses, for example "(30.5)" becomes "30.5".
      foreach (string column in new String[] 
        { "FINE MOTOR CUTOFF","GROSS MOTOR CUTOFF","PROBLEM SOLVING CUTOFF",
          "SOCIAL CUTOFF","COMMUNICATION CUTOFF" } )
      {
        NewScoresRow[column] =  
          NewScoresRow[column].ToString().Replace("(","").Replace(")","");
      }

    }

    /// <summary>
    /// Returns the profile's commit result; the values written into NewScoresRow stay there even if
    /// the commit fails.
    /// </summary>
    public bool FlushData()
    {
        this.UpdateNewScoresRow();
        return this.Profile.CommitTx();
    }

    /// <summary>
    /// The button is also the form's CancelButton, so pressing Escape ends here too, without
    /// committing.
    /// </summary>
    private void cancelButton_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only a Dispose(true) call releases the designer's component container.
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }


    #region Windows Form Designer generated code
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
      this.cancelButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
      this.SuspendLayout();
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
      appearance6.BackColor = System.Drawing.SystemColors.Window;
      appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
      this.grid.DisplayLayout.Override.ActiveCellAppearance = appearance6;
      appearance7.BackColor = System.Drawing.SystemColors.Highlight;
      appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
      this.grid.DisplayLayout.Override.ActiveRowAppearance = appearance7;
      this.grid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.grid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance8.BackColor = System.Drawing.SystemColors.Window;
      this.grid.DisplayLayout.Override.CardAreaAppearance = appearance8;
      appearance9.BorderColor = System.Drawing.Color.Silver;
      appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.grid.DisplayLayout.Override.CellAppearance = appearance9;
      this.grid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
      this.grid.DisplayLayout.Override.CellPadding = 0;
      appearance10.BackColor = System.Drawing.SystemColors.Control;
      appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance10.BorderColor = System.Drawing.SystemColors.Window;
      this.grid.DisplayLayout.Override.GroupByRowAppearance = appearance10;
      appearance11.TextHAlignAsString = "Left";
      this.grid.DisplayLayout.Override.HeaderAppearance = appearance11;
      this.grid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.grid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
      appearance12.BackColor = System.Drawing.SystemColors.Window;
      appearance12.BorderColor = System.Drawing.Color.Silver;
      this.grid.DisplayLayout.Override.RowAppearance = appearance12;
      this.grid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
      this.grid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
      this.grid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.grid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.grid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
      this.grid.Location = new System.Drawing.Point(12, 12);
      this.grid.Name = "grid";
      this.grid.Size = new System.Drawing.Size(671, 133);
      this.grid.TabIndex = 8;
      this.grid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grid_BeforeCellUpdate_1);
      this.grid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grid_CellChange);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))) ;
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(601, 154);
      this.cancelButton.Margin = new System.Windows.Forms.Padding(0);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 10;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // okButton
      // 
      this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))) ;
      this.okButton.Location = new System.Drawing.Point(514, 154);
      this.okButton.Margin = new System.Windows.Forms.Padding(0);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(81, 23);
      this.okButton.TabIndex = 9;
      this.okButton.Text = "Ok";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // AsqScoringDialog
      // 
      this.AcceptButton = this.okButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(696, 186);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.grid);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "AsqScoringDialog";
      this.ShowIcon = false;
      this.Text = "Enter ASQ Scores";
      this.Load += new System.EventHandler(this.AsqScoringDialog_Load);
      ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
