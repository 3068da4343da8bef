// Stand-in for the Infragistics grid (commercial, not served by any registry here): a control on
// a DataGridView that shows the public properties of its DataSource's items as columns, plus the
// columns added to DisplayLayout.Bands[0].Columns. InitializeLayout fires once the columns exist,
// InitializeRow for every row, ClickCell with the clicked row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// BeginUpdate, EndUpdate and a new DataSource are what make changes show here. Only the
    /// outermost EndUpdate, or setting a DataSource, calls Render to rebuild the whole view. Any
    /// later change to column settings or cell values stays unseen until then, whereas the real
    /// grid shows such changes at once.
    /// </summary>
    public class UltraGrid : UserControl, ISupportInitialize
    {
        private readonly DataGridView _view = new DataGridView();
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();
        private UltraGridLayout _layout = new UltraGridLayout();
        private object _dataSource;
        private int _updates;

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event ClickCellEventHandler ClickCell;
        public event DoubleClickCellEventHandler DoubleClickCell;

        public UltraGrid()
        {
            _view.Dock = DockStyle.Fill;
            // The view is always read-only here, so Override.CellClickAction and AllowAddNew have
            // no effect, while the real grid lets cells be edited.
            _view.ReadOnly = true;
            _view.AllowUserToAddRows = false;
            _view.AllowUserToDeleteRows = false;
            _view.RowHeadersVisible = false;
            _view.MultiSelect = false;
            _view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _view.AutoGenerateColumns = false;
            _view.BackgroundColor = System.Drawing.SystemColors.Window;
            _view.CellClick += (sender, e) => OnCellClick(e, false);
            _view.CellDoubleClick += (sender, e) => OnCellClick(e, true);
            _view.SortCompare += OnSortCompare;
            _view.MouseDown += (sender, e) => OnMouseDown(e);
            _view.MouseUp += (sender, e) => OnMouseUp(e);
            Controls.Add(_view);
        }

        public UltraGridLayout DisplayLayout
        {
            get { return _layout; }
        }

        public RowsCollection Rows
        {
            get { return new RowsCollection(_rows); }
        }

        public UltraGridRow ActiveRow { get; private set; }

        public UltraWinCalcManager.UltraCalcManager CalcManager { get; set; }

        /// <summary>
        /// Only stored; the view never uses it, while the real grid draws its text with the chosen
        /// renderer.
        /// </summary>
        public TextRenderingMode TextRenderingMode { get; set; }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                Bind();
            }
        }

        public void BeginUpdate()
        {
            _updates++;
        }

        public void EndUpdate()
        {
            if (_updates > 0 && --_updates == 0)
            {
                Render();
            }
        }

        /// <summary>
        /// Empty here, as is EndInit; the real grid uses this pair to defer its setup until the
        /// designer has set all properties.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal bool IsSelected(UltraGridRow row)
        {
            DataGridViewRow shown = Shown(row);
            return shown != null && shown.Selected;
        }

        /// <summary>
        /// Selecting a row first clears any other selection, and SelectTypeRow is never read,
        /// whereas the real grid can keep several rows selected.
        /// </summary>
        internal void Select(UltraGridRow row, bool selected)
        {
            DataGridViewRow shown = Shown(row);
            if (shown != null)
            {
                if (selected)
                {
                    _view.ClearSelection();
                }
                shown.Selected = selected;
            }
        }

        internal void Activate(UltraGridRow row)
        {
            ActiveRow = row;
            DataGridViewRow shown = Shown(row);
            DataGridViewColumn first = _view.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            if (shown != null && first != null)
            {
                _view.CurrentCell = shown.Cells[first.Index];
            }
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            _view.ContextMenuStrip = ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        /// <summary>Rows and bound columns from the data source, then the layout and row events.</summary>
        private void Bind()
        {
            _rows.Clear();
            ActiveRow = null;
            var items = (_dataSource as IEnumerable ?? new object[0]).Cast<object>().ToList();
            Type itemType = items.Count > 0 ? items[0].GetType() : ElementType(_dataSource);
            ColumnsCollection columns = _layout.Bands[0].Columns;
            foreach (UltraGridColumn column in columns)
            {
                column.Property = null;
            }
            if (itemType != null)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(itemType))
                {
                    UltraGridColumn column = columns.Find(property.Name) ?? columns.Add(property.Name, property);
                    column.Property = property;
                }
            }
            for (int i = 0; i < items.Count; i++)
            {
                _rows.Add(new UltraGridRow(this, i, items[i]));
            }
            BeginUpdate();
            if (InitializeLayout != null)
            {
                InitializeLayout(this, new InitializeLayoutEventArgs(_layout));
            }
            foreach (UltraGridRow row in _rows)
            {
                if (InitializeRow != null)
                {
                    InitializeRow(this, new InitializeRowEventArgs(row));
                }
            }
            EndUpdate();
        }

        private static Type ElementType(object source)
        {
            Type list = source == null ? null : source.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return list == null ? null : list.GetGenericArguments()[0];
        }

        private void Render()
        {
            _view.Rows.Clear();
            _view.Columns.Clear();
            _view.AutoSizeColumnsMode = _layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns
                ? DataGridViewAutoSizeColumnsMode.Fill
                : DataGridViewAutoSizeColumnsMode.None;
            List<UltraGridColumn> declared = _layout.Bands[0].Columns.ToList();
            List<UltraGridColumn> columns = declared.OrderBy(c => c.Header.VisiblePosition).ThenBy(c => declared.IndexOf(c)).ToList();
            foreach (UltraGridColumn column in columns)
            {
                var shown = new DataGridViewTextBoxColumn
                {
                    Name = column.Key,
                    HeaderText = column.Header.Caption,
                    Visible = !column.Hidden,
                    SortMode = DataGridViewColumnSortMode.Automatic,
                    Tag = column
                };
                if (column.Width > 0)
                {
                    shown.Width = column.Width;
                    shown.FillWeight = column.Width;
                }
                shown.DefaultCellStyle.Format = column.Format;
                shown.DefaultCellStyle.Alignment = column.CellAppearance.TextHAlign == HAlign.Right
                    ? DataGridViewContentAlignment.MiddleRight
                    : column.CellAppearance.TextHAlign == HAlign.Center
                        ? DataGridViewContentAlignment.MiddleCenter
                        : DataGridViewContentAlignment.MiddleLeft;
                _view.Columns.Add(shown);
            }
            foreach (UltraGridRow row in _rows)
            {
                int index = _view.Rows.Add(columns.Select(c => new UltraGridCell(row, c).Value).ToArray());
                _view.Rows[index].Tag = row;
            }
            _view.CurrentCell = null;
            _view.ClearSelection();
        }

        private DataGridViewRow Shown(UltraGridRow row)
        {
            return _view.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == row);
        }

        private void OnCellClick(DataGridViewCellEventArgs e, bool twice)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            var row = (UltraGridRow)_view.Rows[e.RowIndex].Tag;
            var cell = new UltraGridCell(row, (UltraGridColumn)_view.Columns[e.ColumnIndex].Tag);
            ActiveRow = row;
            if (twice && DoubleClickCell != null)
            {
                DoubleClickCell(this, new DoubleClickCellEventArgs(cell));
            }
            else if (!twice && ClickCell != null)
            {
                ClickCell(this, new ClickCellEventArgs(cell));
            }
        }

        private void OnSortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            var column = (UltraGridColumn)e.Column.Tag;
            if (column.SortComparer == null)
            {
                return;
            }
            var first = new UltraGridCell((UltraGridRow)_view.Rows[e.RowIndex1].Tag, column);
            var second = new UltraGridCell((UltraGridRow)_view.Rows[e.RowIndex2].Tag, column);
            e.SortResult = column.SortComparer.Compare(first, second);
            e.Handled = true;
        }
    }
}
