// Stand-in for the Infragistics grid (Infragistics.Win, Infragistics.Win.UltraWinGrid), which cannot
// be had. UltraGrid is a Control hosting a DataGridView: it binds DataSource, shows the grouped
// columns under their group captions, sorts by SortedColumns, paints cell and column appearances,
// honours row and column activation, and raises BeforeCellUpdate and CellChange. Only what the ASQ
// component calls is here; settings that only decorate the real grid are plain properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum UIElementBorderStyle { Default, None, Dotted, Solid }
    public enum GradientStyle { Default, None, Vertical, Horizontal }
    public enum GradientAlignment { Default, Element }
    public enum TextTrimming { Default, Character, EllipsisCharacter }
    public enum HeaderStyle { Default, WindowsXPCommand, XPThemed }
    public enum HAlign { Default, Left, Center, Right }

    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }
    }

    /// <summary>Colours and font of a grid part; Color.Empty and Default leave the part's own.</summary>
    public class Appearance
    {
        private FontData _fontData = new FontData();

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public Color ForeColorDisabled { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public HAlign TextHAlign { get; set; }
        public string TextHAlignAsString { get; set; }

        public FontData FontData
        {
            get { return this._fontData; }
        }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>Ordered from the most to the least permissive.</summary>
    public enum Activation { AllowEdit, NoEdit, Disabled }
    public enum CellClickAction { Default, Edit, EditAndSelectText }
    public enum HeaderClickAction { Default, SortSingle, SortMulti }
    public enum ScrollBounds { Default, ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Default, Immediate, Deferred }
    public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum RowSizing { Default, Fixed, Free }
    public enum AllowColSwapping { Default, NotAllowed, WithinBand }
    public enum AllowColMoving { Default, NotAllowed, WithinBand }
    public enum AllowColSizing { Default, None, Free }
    public enum UltraGridAction { NextCellByTab, NextCellInBand, EnterEditMode }

    public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class CellEventArgs : EventArgs
    {
        private UltraGridCell _cell;

        public CellEventArgs(UltraGridCell cell)
        {
            this._cell = cell;
        }

        public UltraGridCell Cell
        {
            get { return this._cell; }
        }
    }

    /// <summary>Raised before an edited value is written; Cancel keeps the old value.</summary>
    public class BeforeCellUpdateEventArgs : CancelEventArgs
    {
        private UltraGridCell _cell;
        private object _newValue;

        public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue)
        {
            this._cell = cell;
            this._newValue = newValue;
        }

        public UltraGridCell Cell
        {
            get { return this._cell; }
        }

        public object NewValue
        {
            get { return this._newValue; }
        }
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
    }

    public class UltraGridOverride
    {
        public UltraGridOverride()
        {
            this.ActiveCellAppearance = new Appearance();
            this.ActiveRowAppearance = new Appearance();
            this.CellAppearance = new Appearance();
            this.RowAppearance = new Appearance();
        }

        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public RowSizing RowSizing { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
    }

    public class UltraGridLayout
    {
        private UltraGrid _grid;
        private GroupByBox _groupByBox = new GroupByBox();
        private UltraGridOverride _override = new UltraGridOverride();
        private AutoFitStyle _autoFitStyle;

        internal UltraGridLayout(UltraGrid grid)
        {
            this._grid = grid;
            this.Appearance = new Appearance();
            this.CaptionAppearance = new Appearance();
        }

        /// <summary>The bound table's band, or none before a DataSource is set.</summary>
        public UltraGridBand[] Bands
        {
            // This stub has at most one band and never any child bands, while the real grid builds
            // a band for each level of related tables in its data source.
            get { return this._grid.Band == null ? new UltraGridBand[0] : new UltraGridBand[] { this._grid.Band }; }
        }

        public GroupByBox GroupByBox
        {
            get { return this._groupByBox; }
        }

        public UltraGridOverride Override
        {
            get { return this._override; }
        }

        public Appearance Appearance { get; set; }
        public Appearance CaptionAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }

        public AutoFitStyle AutoFitStyle
        {
            get { return this._autoFitStyle; }
            set
            {
                this._autoFitStyle = value;
                this._grid.FitColumns();
            }
        }
    }

    public class HeaderBase
    {
        private Appearance _appearance = new Appearance();

        public HeaderBase(string caption)
        {
            this.Caption = caption;
        }

        public string Caption { get; set; }

        public Appearance Appearance
        {
            get { return this._appearance; }
        }
    }

    public class UltraGridColumn
    {
        private string _key;
        private HeaderBase _header;
        private Appearance _cellAppearance = new Appearance();

        internal UltraGridColumn(string key)
        {
            this._key = key;
            this._header = new HeaderBase(key);
        }

        public string Key
        {
            get { return this._key; }
        }

        public HeaderBase Header
        {
            get { return this._header; }
        }

        public Appearance CellAppearance
        {
            get { return this._cellAppearance; }
        }

        public Activation CellActivation { get; set; }
        public int MinWidth { get; set; }
    }

    public class ColumnsCollection : KeyedCollection<string, UltraGridColumn>
    {
        protected override string GetKeyForItem(UltraGridColumn item)
        {
            return item.Key;
        }
    }

    public class UltraGridGroup
    {
        private string _key;
        private HeaderBase _header;
        private GroupColumnsCollection _columns;

        internal UltraGridGroup(UltraGrid grid, string key, string caption)
        {
            this._key = key;
            this._header = new HeaderBase(caption);
            this._columns = new GroupColumnsCollection(grid);
        }

        public string Key
        {
            get { return this._key; }
        }

        public HeaderBase Header
        {
            get { return this._header; }
        }

        public GroupColumnsCollection Columns
        {
            get { return this._columns; }
        }
    }

    /// <summary>The columns shown under a group's caption, in order.</summary>
    public class GroupColumnsCollection : Collection<UltraGridColumn>
    {
        private UltraGrid _grid;

        internal GroupColumnsCollection(UltraGrid grid)
        {
            this._grid = grid;
        }

        protected override void InsertItem(int index, UltraGridColumn item)
        {
            base.InsertItem(index, item);
            this._grid.ApplyLayout();
        }
    }

    public class GroupsCollection : KeyedCollection<string, UltraGridGroup>
    {
        private UltraGrid _grid;

        internal GroupsCollection(UltraGrid grid)
        {
            this._grid = grid;
        }

        public UltraGridGroup Add(string key, string caption)
        {
            UltraGridGroup group = new UltraGridGroup(this._grid, key, caption);
            this.Add(group);
            return group;
        }

        protected override string GetKeyForItem(UltraGridGroup item)
        {
            return item.Key;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this._grid.ApplyLayout();
        }
    }

    /// <summary>Column keys the rows are sorted by, each ascending or descending.</summary>
    public class SortedColumnsCollection
    {
        private UltraGrid _grid;
        private List<string> _sorts = new List<string>();

        internal SortedColumnsCollection(UltraGrid grid)
        {
            this._grid = grid;
        }

        public void Add(string key, bool descending)
        {
            this._sorts.Add("[" + key + "]" + (descending ? " DESC" : ""));
            this._grid.ApplyLayout();
        }

        internal string SortExpression
        {
            get { return string.Join(", ", this._sorts); }
        }
    }

    public class UltraGridBand
    {
        private ColumnsCollection _columns = new ColumnsCollection();
        private GroupsCollection _groups;
        private SortedColumnsCollection _sortedColumns;

        internal UltraGridBand(UltraGrid grid, DataTable table)
        {
            this._groups = new GroupsCollection(grid);
            this._sortedColumns = new SortedColumnsCollection(grid);
            foreach (DataColumn column in table.Columns)
            {
                this._columns.Add(new UltraGridColumn(column.ColumnName));
            }
        }

        public ColumnsCollection Columns
        {
            get { return this._columns; }
        }

        public GroupsCollection Groups
        {
            get { return this._groups; }
        }

        public SortedColumnsCollection SortedColumns
        {
            get { return this._sortedColumns; }
        }

        public int ColHeaderLines { get; set; }
        public int GroupHeaderLines { get; set; }
        public bool ColHeadersVisible { get; set; }
        public bool GroupHeadersVisible { get; set; }
    }

    public class UltraGridRow
    {
        private UltraGrid _grid;
        private DataGridViewRow _row;

        internal UltraGridRow(UltraGrid grid, DataGridViewRow row)
        {
            this._grid = grid;
            this._row = row;
        }

        internal DataGridViewRow ViewRow
        {
            get { return this._row; }
        }

        /// <summary>Kept per bound data row, so it outlives the view's rows being rebuilt.</summary>
        public Activation Activation
        {
            get
            {
                Activation activation;
                return this._grid.RowActivations.TryGetValue(UltraGrid.KeyOf(this._row), out activation) ? activation : Activation.AllowEdit;
            }
            set { this._grid.RowActivations[UltraGrid.KeyOf(this._row)] = value; }
        }

        public CellsCollection Cells
        {
            get
            {
                CellsCollection cells = new CellsCollection();
                foreach (UltraGridColumn column in this._grid.Band.Columns)
                {
                    cells.Add(new UltraGridCell(this._grid, this, column));
                }
                return cells;
            }
        }
    }

    /// <summary>A row's cells, by column key or by the bound table's column order.</summary>
    public class CellsCollection : KeyedCollection<string, UltraGridCell>
    {
        protected override string GetKeyForItem(UltraGridCell item)
        {
            return item.Column.Key;
        }
    }

    public class UltraGridCell
    {
        private UltraGrid _grid;
        private UltraGridRow _row;
        private UltraGridColumn _column;

        internal UltraGridCell(UltraGrid grid, UltraGridRow row, UltraGridColumn column)
        {
            this._grid = grid;
            this._row = row;
            this._column = column;
        }

        public UltraGridRow Row
        {
            get { return this._row; }
        }

        public UltraGridColumn Column
        {
            get { return this._column; }
        }

        internal DataGridViewCell ViewCell
        {
            get { return this._row.ViewRow.Cells[this._column.Key]; }
        }

        /// <summary>Kept per bound data row and column, like the row's Activation.</summary>
        public Appearance Appearance
        {
            get { return this._grid.CellAppearanceOf(UltraGrid.KeyOf(this._row.ViewRow), this._column.Key, true); }
        }

        /// <summary>The text as shown: the editor's text while the cell is being edited.</summary>
        public string Text
        {
            get
            {
                DataGridViewCell cell = this.ViewCell;
                if (cell.IsInEditMode && cell.DataGridView.EditingControl != null)
                {
                    return cell.DataGridView.EditingControl.Text;
                }
                return Convert.ToString(cell.FormattedValue);
            }
        }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private UltraGrid _grid;

        internal RowsCollection(UltraGrid grid)
        {
            this._grid = grid;
        }

        public int Count
        {
            get { return this._grid.View.Rows.Count; }
        }

        public UltraGridRow this[int index]
        {
            get { return new UltraGridRow(this._grid, this._grid.View.Rows[index]); }
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
            {
                yield return this[i];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public class UltraGrid : Control, ISupportInitialize
    {
        private DataGridView _view = new DataGridView();
        private UltraGridLayout _displayLayout;
        private UltraGridBand _band;
        private object _dataSource;
        private Dictionary<object, Activation> _rowActivations = new Dictionary<object, Activation>();
        private Dictionary<object, Dictionary<string, Appearance>> _cellAppearances = new Dictionary<object, Dictionary<string, Appearance>>();
        private Control _editor;
        private bool _revertEdit;
        private object _revertValue;
        private bool _applyingLayout;
        private Font _boldFont;

        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CellEventHandler CellChange;

        public UltraGrid()
        {
            this._displayLayout = new UltraGridLayout(this);
            this._view.Dock = DockStyle.Fill;
            this._view.AutoGenerateColumns = false;
            this._view.AllowUserToAddRows = false;
            this._view.AllowUserToDeleteRows = false;
            this._view.RowHeadersVisible = false;
            this._view.MultiSelect = false;
            this._view.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this._view.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this._view.DataBindingComplete += delegate { this.ApplyLayout(); };
            this._view.CellFormatting += this.View_CellFormatting;
            this._view.CellBeginEdit += this.View_CellBeginEdit;
            this._view.EditingControlShowing += this.View_EditingControlShowing;
            this._view.CellValidating += this.View_CellValidating;
            this._view.CellEndEdit += this.View_CellEndEdit;
            this._view.Leave += delegate { this._view.EndEdit(); };
            this._view.Resize += delegate { this.FitColumns(); };
            this.Controls.Add(this._view);
        }

        internal DataGridView View
        {
            get { return this._view; }
        }

        internal UltraGridBand Band
        {
            get { return this._band; }
        }

        internal Dictionary<object, Activation> RowActivations
        {
            get { return this._rowActivations; }
        }

        public UltraGridLayout DisplayLayout
        {
            get { return this._displayLayout; }
        }

        public RowsCollection Rows
        {
            get { return new RowsCollection(this); }
        }

        /// <summary>A DataTable, or null. Setting it builds a new band and forgets row and cell settings.</summary>
        public object DataSource
        {
            get { return this._dataSource; }
            set
            {
                this._dataSource = value;
                this._rowActivations.Clear();
                this._cellAppearances.Clear();
                DataTable table = value as DataTable;
                // Only a DataTable gives a band here. Any other source, such as a DataSet or a
                // DataView, leaves the grid with no columns, whereas the real grid binds those as
                // well.
                this._band = table == null ? null : new UltraGridBand(this, table);
                if (this._band == null)
                {
                    this._view.Columns.Clear();
                }
                this._view.DataSource = value;
                this.ApplyLayout();
            }
        }

        public UltraGridRow ActiveRow
        {
            get { return this._view.CurrentRow == null ? null : new UltraGridRow(this, this._view.CurrentRow); }
            set
            {
                List<DataGridViewColumn> shown = this.ShownColumns();
                this._view.CurrentCell = value == null || shown.Count == 0 ? null : value.ViewRow.Cells[shown[0].Index];
            }
        }

        public UltraGridCell ActiveCell
        {
            get
            {
                DataGridViewCell cell = this._view.CurrentCell;
                return cell == null ? null : this.ActiveRow.Cells[cell.OwningColumn.Name];
            }
            set { this._view.CurrentCell = value == null ? null : value.ViewCell; }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, while the real grid uses the pair to hold
        /// back its initialization work until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Moves to the next cell that can be activated, or edits the active cell.</summary>
        public bool PerformAction(UltraGridAction action)
        {
            DataGridViewCell current = this._view.CurrentCell;
            if (current == null)
            {
                return false;
            }
            if (action == UltraGridAction.EnterEditMode)
            {
                return this.ActivationOf(current) == Activation.AllowEdit && this._view.BeginEdit(true);
            }
            List<DataGridViewColumn> columns = this.ShownColumns();
            int position = columns.IndexOf(current.OwningColumn) + 1;
            for (int row = current.RowIndex; row < this._view.Rows.Count; row++, position = 0)
            {
                for (; position < columns.Count; position++)
                {
                    DataGridViewCell cell = this._view.Rows[row].Cells[columns[position].Index];
                    if (this.ActivationOf(cell) != Activation.Disabled)
                    {
                        this._view.CurrentCell = cell;
                        return true;
                    }
                }
            }
            return false;
        }

        internal static object KeyOf(DataGridViewRow row)
        {
            DataRowView view = row.DataBoundItem as DataRowView;
            return view == null ? (object)row : view.Row;
        }

        internal Appearance CellAppearanceOf(object rowKey, string columnKey, bool create)
        {
            Dictionary<string, Appearance> row;
            if (!this._cellAppearances.TryGetValue(rowKey, out row))
            {
                if (!create)
                {
                    return null;
                }
                row = this._cellAppearances[rowKey] = new Dictionary<string, Appearance>();
            }
            Appearance appearance;
            if (!row.TryGetValue(columnKey, out appearance) && create)
            {
                appearance = row[columnKey] = new Appearance();
            }
            return appearance;
        }

        /// <summary>The stricter of the row's Activation and the column's CellActivation.</summary>
        private Activation ActivationOf(DataGridViewCell cell)
        {
            Activation row = new UltraGridRow(this, cell.OwningRow).Activation;
            Activation column = this._band.Columns[cell.OwningColumn.Name].CellActivation;
            return row > column ? row : column;
        }

        /// <summary>
        /// Shows only grouped columns, in group order, under the group captions, and sorts. The view's
        /// columns are laid out in display order; those in no group stay, hidden, after them.
        /// </summary>
        internal void ApplyLayout()
        {
            DataTable table = this._dataSource as DataTable;
            if (this._band == null || table == null || this._applyingLayout)
            {
                return;
            }
            this._applyingLayout = true;
            try
            {
                List<string> order = new List<string>();
                Dictionary<string, string> captions = new Dictionary<string, string>();
                foreach (UltraGridGroup group in this._band.Groups)
                {
                    for (int i = 0; i < group.Columns.Count; i++)
                    {
                        order.Add(group.Columns[i].Key);
                        // A group's caption takes the place of its first column's header, and the
                        // group's other columns get a blank header. The real grid shows group
                        // headers in a row of their own, above the column headers.
                        captions[group.Columns[i].Key] = i == 0 ? group.Header.Caption : "";
                    }
                }
                int shown = this._band.Groups.Count == 0 ? this._band.Columns.Count : order.Count;
                foreach (UltraGridColumn column in this._band.Columns)
                {
                    if (!order.Contains(column.Key))
                    {
                        order.Add(column.Key);
                    }
                }
                bool sameOrder = this._view.Columns.Count == order.Count;
                for (int i = 0; sameOrder && i < order.Count; i++)
                {
                    sameOrder = this._view.Columns[i].Name == order[i];
                }
                if (!sameOrder)
                {
                    this._view.Columns.Clear();
                    foreach (string key in order)
                    {
                        DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                        column.Name = column.DataPropertyName = key;
                        // Clicking a header never sorts here, whatever HeaderClickAction says,
                        // while the real grid sorts on a header click when that setting is
                        // SortSingle or SortMulti.
                        column.SortMode = DataGridViewColumnSortMode.NotSortable;
                        column.ValueType = table.Columns[key].DataType;
                        if (column.ValueType == typeof(DateTime))
                        {
                            column.DefaultCellStyle.Format = "d";
                        }
                        this._view.Columns.Add(column);
                    }
                }
                for (int i = 0; i < order.Count; i++)
                {
                    DataGridViewColumn column = this._view.Columns[i];
                    column.Visible = i < shown;
                    column.HeaderText = captions.ContainsKey(column.Name) ? captions[column.Name] : this._band.Columns[column.Name].Header.Caption;
                    column.MinimumWidth = Math.Max(this._band.Columns[column.Name].MinWidth, 2);
                }
                this.FitColumns();
                this._view.ColumnHeadersHeight = Math.Max(this._band.GroupHeaderLines, 1) * this._view.Font.Height + 8;
                table.DefaultView.Sort = this._band.SortedColumns.SortExpression;
            }
            finally
            {
                this._applyingLayout = false;
            }
        }

        /// <summary>With AutoFitStyle.ResizeAllColumns, shares the spare width among the shown columns.</summary>
        internal void FitColumns()
        {
            List<DataGridViewColumn> shown = this.ShownColumns();
            // Only ResizeAllColumns has an effect in this stub. The real grid also honours
            // ExtendLastColumn, which widens the last column to fill the spare width.
            if (this._band == null || shown.Count == 0 || this.DisplayLayout.AutoFitStyle != AutoFitStyle.ResizeAllColumns)
            {
                return;
            }
            int spare = this._view.ClientSize.Width - 4;
            foreach (DataGridViewColumn column in shown)
            {
                spare -= this._band.Columns[column.Name].MinWidth;
            }
            foreach (DataGridViewColumn column in shown)
            {
                column.Width = this._band.Columns[column.Name].MinWidth + Math.Max(spare, 0) / shown.Count;
            }
        }

        /// <summary>The visible columns, in display order.</summary>
        private List<DataGridViewColumn> ShownColumns()
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in this._view.Columns)
            {
                if (column.Visible)
                {
                    columns.Add(column);
                }
            }
            return columns;
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || this._band == null || !this._band.Columns.Contains(this._view.Columns[e.ColumnIndex].Name))
            {
                return;
            }
            string key = this._view.Columns[e.ColumnIndex].Name;
            this.ApplyAppearance(e.CellStyle, this._band.Columns[key].CellAppearance);
            this.ApplyAppearance(e.CellStyle, this.CellAppearanceOf(KeyOf(this._view.Rows[e.RowIndex]), key, false));
        }

        /// <summary>
        /// Only BackColor, ForeColor, bold and centred text are painted, and only from a column's
        /// CellAppearance and a cell's own Appearance. The real grid also draws BackColor2
        /// gradients, border colours and left or right alignment, and it applies the Override, row,
        /// active-cell and header appearances, none of which are used here.
        /// </summary>
        private void ApplyAppearance(DataGridViewCellStyle style, Appearance appearance)
        {
            if (appearance == null)
            {
                return;
            }
            if (!appearance.BackColor.IsEmpty)
            {
                style.BackColor = style.SelectionBackColor = appearance.BackColor;
            }
            if (!appearance.ForeColor.IsEmpty)
            {
                style.ForeColor = style.SelectionForeColor = appearance.ForeColor;
            }
            if (appearance.FontData.Bold != DefaultableBoolean.Default)
            {
                if (this._boldFont == null)
                {
                    this._boldFont = new Font(this._view.Font, FontStyle.Bold);
                }
                style.Font = appearance.FontData.Bold == DefaultableBoolean.True ? this._boldFont : this._view.Font;
            }
            if (appearance.TextHAlign == HAlign.Center)
            {
                style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
        }

        private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = this.ActivationOf(this._view[e.ColumnIndex, e.RowIndex]) != Activation.AllowEdit;
        }

        private void View_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (this._editor != null)
            {
                this._editor.TextChanged -= this.Editor_TextChanged;
            }
            this._editor = e.Control;
            this._editor.TextChanged += this.Editor_TextChanged;
        }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            if (this._view.IsCurrentCellInEditMode && this.CellChange != null)
            {
                this.CellChange(this, new CellEventArgs(this.ActiveCell));
                this._view.Invalidate();
            }
        }

        private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = this._view[e.ColumnIndex, e.RowIndex];
            this._revertEdit = false;
            if (!cell.IsInEditMode || this.BeforeCellUpdate == null || Convert.ToString(e.FormattedValue) == Convert.ToString(cell.FormattedValue))
            {
                return;
            }
            BeforeCellUpdateEventArgs args = new BeforeCellUpdateEventArgs(new UltraGridRow(this, cell.OwningRow).Cells[cell.OwningColumn.Name], e.FormattedValue);
            this.BeforeCellUpdate(this, args);
            this._revertEdit = args.Cancel;
            this._revertValue = cell.Value;
            this._view.Invalidate();
        }

        private void View_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (this._revertEdit)
            {
                this._revertEdit = false;
                this._view[e.ColumnIndex, e.RowIndex].Value = this._revertValue;
            }
        }
    }
}
