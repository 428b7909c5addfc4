// Stand-in for Microsoft Excel, which does not run here. It implements the interop interfaces of
// src/Microsoft/Office/Interop/Excel/Excel.cs and compiles into ArcExcel.dll beside them. A
// workbook has one worksheet whose cells are held in memory; setting Application.Visible to true
// shows it the way this machine can: the sheet's name, then each row up to the last used one, with
// its cells separated by tabs, on standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        private readonly WorkbooksClass workbooks = new WorkbooksClass();
        private bool visible;

        public Workbooks Workbooks { get { return workbooks; } }
        public Range Cells { get { return workbooks.Active.Sheet.Cells; } }
        /// <summary>
        /// Only stored: this stub shows no prompts, so the value changes nothing, while in Excel
        /// false suppresses its alert dialogs.
        /// </summary>
        public bool DisplayAlerts { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (visible)
                    workbooks.Active.Sheet.Print();
            }
        }
    }

    public class WorkbooksClass : Workbooks
    {
        public WorkbookClass Active { get; private set; }

        public Workbook Add(object Template)
        {
            // The template is ignored and each Add replaces the one active workbook; Excel keeps
            // every added workbook and can base one on a template.
            Active = new WorkbookClass();
            return Active;
        }

        public IEnumerator GetEnumerator()
        {
            throw new NotSupportedException("The add-in does not enumerate workbooks.");
        }
    }

    public class WorkbookClass : Workbook, Sheets
    {
        public WorksheetClass Sheet { get; } = new WorksheetClass();

        public Sheets Worksheets { get { return this; } }

        /// <summary>The workbook's only sheet is Worksheets[1].</summary>
        public object this[object Index]
        {
            get
            {
                // Only the number 1 is accepted; a sheet name, which Excel also takes as an index,
                // fails in Convert.ToInt32.
                if (Convert.ToInt32(Index) != 1)
                    throw new COMException("The workbook has one worksheet.");
                return Sheet;
            }
        }
    }

    public class Cell
    {
        public object Value;
        public object Bold;
        public object InteriorColor;
        public object BorderColor;
        public object HorizontalAlignment;
    }

    public class WorksheetClass : Worksheet
    {
        internal const int MaxRows = 1048576;
        private const int MaxColumns = 16384;
        private readonly Dictionary<KeyValuePair<int, int>, Cell> cells = new Dictionary<KeyValuePair<int, int>, Cell>();

        public string Name { get; set; } = "Sheet1";

        public Range Cells { get { return new RangeClass(this, 1, 1, MaxRows, MaxColumns); } }

        /// <summary>A1-style address of one cell, as in worksheet["B3"].</summary>
        public Range this[object Cell1, object Cell2]
        {
            get
            {
                // Cell2 is ignored and only a single-cell address is parsed: "B3" gives column 2,
                // then row 3. Excel also takes ranges such as "A1:C5" or a second corner.
                string address = ((string)Cell1).ToUpperInvariant();
                int column = 0;
                int i = 0;
                for (; i < address.Length && char.IsLetter(address[i]); i++)
                    column = column * 26 + address[i] - 'A' + 1;
                return new RangeClass(this, int.Parse(address.Substring(i)), column, 1, 1);
            }
        }

        public Cell Cell(int row, int column)
        {
            Cell cell;
            var key = new KeyValuePair<int, int>(row, column);
            if (!cells.TryGetValue(key, out cell))
                cells[key] = cell = new Cell();
            return cell;
        }

        public void Print()
        {
            var used = cells.Where(c => c.Value.Value != null).Select(c => c.Key).ToList();
            int lastRow = used.Count == 0 ? 0 : used.Max(k => k.Key);
            int lastColumn = used.Count == 0 ? 0 : used.Max(k => k.Value);
            Console.WriteLine(Name);
            for (int row = 1; row <= lastRow; row++)
                Console.WriteLine(string.Join("\t", Enumerable.Range(1, lastColumn).Select(column => Cell(row, column).Value)));
        }
    }

    public class RangeClass : Range
    {
        private readonly WorksheetClass sheet;
        private readonly int row, column, rows, columns;

        public RangeClass(WorksheetClass sheet, int row, int column, int rows, int columns)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.rows = rows;
            this.columns = columns;
        }

        /// <summary>The cells of the range, row by row.</summary>
        public IEnumerable<Cell> EachCell()
        {
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++)
                    yield return sheet.Cell(row + r, column + c);
        }

        public Borders Borders { get { return new FormatClass(this, cell => cell.BorderColor, (cell, value) => cell.BorderColor = value); } }
        public Interior Interior { get { return new FormatClass(this, cell => cell.InteriorColor, (cell, value) => cell.InteriorColor = value); } }
        public Font Font { get { return new FormatClass(this, cell => cell.Bold, (cell, value) => cell.Bold = value); } }

        public object HorizontalAlignment
        {
            get { return EachCell().First().HorizontalAlignment; }
            set { foreach (Cell cell in EachCell()) cell.HorizontalAlignment = value; }
        }

        /// <summary>Column widths are not kept, so this changes nothing.</summary>
        public object AutoFit()
        {
            return true;
        }

        /// <summary>The cell at RowIndex, ColumnIndex counted from 1 at the range's top-left cell.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new RangeClass(sheet, row + Convert.ToInt32(RowIndex) - 1, column + Convert.ToInt32(ColumnIndex) - 1, 1, 1); }
            set { ((RangeClass)this[RowIndex, ColumnIndex]).set_Value(Type.Missing, value); }
        }

        public Range EntireColumn { get { return new RangeClass(sheet, 1, column, WorksheetClass.MaxRows, columns); } }

        public object get_Value(object RangeValueDataType)
        {
            // Only the top-left cell's value is returned and the data-type argument is ignored,
            // whereas Excel gives a two-dimensional array for a multi-cell range.
            return EachCell().First().Value;
        }

        /// <summary>
        /// A two-dimensional array fills the block from the top-left cell, a one-dimensional one
        /// fills the first row across, and any other value goes into every cell.
        /// </summary>
        public void set_Value(object RangeValueDataType, object value)
        {
            Array array = value as Array;
            if (array != null && array.Rank == 2)
            {
                for (int r = 0; r < Math.Min(rows, array.GetLength(0)); r++)
                    for (int c = 0; c < Math.Min(columns, array.GetLength(1)); c++)
                        sheet.Cell(row + r, column + c).Value = array.GetValue(r, c);
            }
            else if (array != null)
            {
                for (int c = 0; c < Math.Min(columns, array.Length); c++)
                    sheet.Cell(row, column + c).Value = array.GetValue(c);
            }
            else
            {
                foreach (Cell cell in EachCell())
                    cell.Value = value;
            }
        }

        public Range get_Resize(object RowSize, object ColumnSize)
        {
            int newRows = Convert.ToInt32(RowSize);
            int newColumns = Convert.ToInt32(ColumnSize);
            if (newRows < 1 || newColumns < 1)
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            return new RangeClass(sheet, row, column, newRows, newColumns);
        }

        public IEnumerator GetEnumerator()
        {
            return EachCell().Select(cell => cell.Value).GetEnumerator();
        }
    }

    /// <summary>A range's Font.Bold, Interior.Color or Borders.Color: read from its top-left cell, written to every cell.</summary>
    public class FormatClass : Borders, Interior, Font
    {
        private readonly RangeClass range;
        private readonly Func<Cell, object> read;
        private readonly Action<Cell, object> write;

        public FormatClass(RangeClass range, Func<Cell, object> read, Action<Cell, object> write)
        {
            this.range = range;
            this.read = read;
            this.write = write;
        }

        public object Color
        {
            get { return read(range.EachCell().First()); }
            set { foreach (Cell cell in range.EachCell()) write(cell, value); }
        }

        public object Bold
        {
            get { return Color; }
            set { Color = value; }
        }

        public IEnumerator GetEnumerator()
        {
            throw new NotSupportedException("The add-in does not enumerate borders.");
        }
    }
}
