// Stand-in for the Infragistics grid (commercial, not served by any registry here): layout,
// band, column, row and cell objects that the module's list view reads and sets. Layout enums and
// appearances of the designer are plain properties; UltraGrid applies Hidden, Width, Caption,
// VisiblePosition, Format, TextHAlign, SortComparer and Formula.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Infragistics.Win.UltraWinGrid
{
    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum AllowAddNew { Default, No, Yes }
    public enum AllowRowSummaries { Default, False, True }
    public enum CellClickAction { Default, Edit, CellSelect, RowSelect }
    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }
    public enum RowSizing { Default, Fixed, Free }
    public enum SelectType { Default, None, Single, Extended }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Deferred, Immediate }

    public class ColumnHeader
    {
        public string Caption { get; set; }
        public int VisiblePosition { get; set; }
    }

    public class UltraGridColumn
    {
        private static readonly Regex Division = new Regex(@"^\s*\[(\w+)\]\s*/\s*([0-9.]+)\s*$");

        internal UltraGridColumn(string key, PropertyDescriptor property, int position)
        {
            Key = key;
            Property = property;
            Header = new ColumnHeader { Caption = key, VisiblePosition = position };
            CellAppearance = new Appearance();
        }

        public string Key { get; private set; }
        public bool Hidden { get; set; }
        public int Width { get; set; }
        public ColumnHeader Header { get; private set; }
        public string Format { get; set; }
        public Appearance CellAppearance { get; private set; }
        public IComparer SortComparer { get; set; }
        /// <summary>A calculated column; the form "[Column]/number" is computed per row.</summary>
        public string Formula { get; set; }

        internal PropertyDescriptor Property { get; set; }

        /// <summary>
        /// Only a formula of the form [Column]/number is understood, and it is computed whether or
        /// not a calc manager is set; the real grid needs an UltraCalcManager and evaluates general
        /// formulas. Example: "[Total]/1000" yields column "Total" and divisor 1000, so a row whose
        /// Total is 2500 shows 2.5. Any other text gives false, and the cell falls back to its
        /// stored or bound value.
        /// </summary>
        internal bool Computes(out string column, out double divisor)
        {
            Match match = Formula == null ? Match.Empty : Division.Match(Formula);
            column = match.Success ? match.Groups[1].Value : null;
            divisor = match.Success ? double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture) : 1;
            return match.Success;
        }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();

        public UltraGridColumn Add(string key)
        {
            return Add(key, null);
        }

        internal UltraGridColumn Add(string key, PropertyDescriptor property)
        {
            var column = new UltraGridColumn(key, property, _columns.Count);
            _columns.Add(column);
            return column;
        }

        /// <summary>Keys match without regard to case; an unknown key throws.</summary>
        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn column = Find(key);
                if (column == null)
                {
                    throw new ArgumentException("Key not found: " + key, "key");
                }
                return column;
            }
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        internal UltraGridColumn Find(string key)
        {
            return _columns.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<UltraGridColumn> GetEnumerator()
        {
            return _columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class UltraGridBand
    {
        private readonly ColumnsCollection _columns = new ColumnsCollection();

        public ColumnsCollection Columns
        {
            get { return _columns; }
        }
    }

    public class BandsCollection
    {
        private readonly UltraGridBand _band = new UltraGridBand();

        /// <summary>The grid shows one flat band.</summary>
        public UltraGridBand this[int index]
        {
            // Only band 0 exists; the real grid adds a band for each level of child lists.
            get
            {
                if (index != 0)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return _band;
            }
        }
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
    }

    /// <summary>
    /// The grid never reads any of these override settings, whereas the real grid applies them to
    /// rows, cells and headers.
    /// </summary>
    public class UltraGridOverride
    {
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public AllowAddNew AllowAddNew { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public Appearance CellAppearance { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public Appearance RowAlternateAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public RowSizing RowSizing { get; set; }
        public Appearance SelectedRowAppearance { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeRow { get; set; }
    }

    public class UltraGridLayout
    {
        private readonly BandsCollection _bands = new BandsCollection();
        private readonly GroupByBox _groupByBox = new GroupByBox();
        private readonly UltraGridOverride _override = new UltraGridOverride();

        public BandsCollection Bands
        {
            get { return _bands; }
        }

        public GroupByBox GroupByBox
        {
            get { return _groupByBox; }
        }

        public UltraGridOverride Override
        {
            get { return _override; }
        }

        /// <summary>
        /// Of the layout settings, only AutoFitStyle reaches the view, where ResizeAllColumns
        /// becomes fill mode; Appearance, scroll regions and scroll styles are only stored.
        /// </summary>
        public Appearance Appearance { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
    }

    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }

        /// <summary>A bound cell reads the item's property; an unbound one holds what was set.</summary>
        public object Value
        {
            get
            {
                string source;
                double divisor;
                if (Column.Computes(out source, out divisor))
                {
                    object operand = Row.Cells[source].Value;
                    return operand == null ? null : (object)(Convert.ToDouble(operand, CultureInfo.InvariantCulture) / divisor);
                }
                object value;
                if (Row.Values.TryGetValue(Column, out value))
                {
                    return value;
                }
                return Column.Property == null || Row.ListObject == null ? null : Column.Property.GetValue(Row.ListObject);
            }
            // The value is kept in the row's dictionary and never written to ListObject, unlike
            // the real grid, which writes a bound cell's value back to the data source.
            set { Row.Values[Column] = value; }
        }
    }

    public class CellsCollection
    {
        private readonly UltraGridRow _row;

        internal CellsCollection(UltraGridRow row)
        {
            _row = row;
        }

        public UltraGridCell this[string key]
        {
            get { return new UltraGridCell(_row, _row.Grid.DisplayLayout.Bands[0].Columns[key]); }
        }
    }

    public class UltraGridRow
    {
        internal readonly Dictionary<UltraGridColumn, object> Values = new Dictionary<UltraGridColumn, object>();

        internal UltraGridRow(UltraGrid grid, int index, object listObject)
        {
            Grid = grid;
            Index = index;
            ListObject = listObject;
            Cells = new CellsCollection(this);
        }

        internal UltraGrid Grid { get; private set; }
        /// <summary>
        /// Index is the item's position at bind time; sorting in the view leaves it and Rows
        /// unchanged, while the real grid reorders its rows.
        /// </summary>
        public int Index { get; private set; }
        public object ListObject { get; private set; }
        public CellsCollection Cells { get; private set; }

        public bool Selected
        {
            // Selection lives only in the shown view row. A row not yet rendered reads false and
            // ignores a set, and every Render clears selection, even one from EndUpdate, which the
            // real grid does not.
            get { return Grid.IsSelected(this); }
            set { Grid.Select(this, value); }
        }

        /// <summary>Makes this the active row and scrolls it into view.</summary>
        public void Activate()
        {
            Grid.Activate(this);
        }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows;

        internal RowsCollection(List<UltraGridRow> rows)
        {
            _rows = rows;
        }

        public int Count
        {
            get { return _rows.Count; }
        }

        public UltraGridRow this[int index]
        {
            get { return _rows[index]; }
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; private set; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }

    public class ClickCellEventArgs : EventArgs
    {
        public ClickCellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    public class DoubleClickCellEventArgs : ClickCellEventArgs
    {
        public DoubleClickCellEventArgs(UltraGridCell cell) : base(cell)
        {
        }
    }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);
    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);
}
