/*
 * Collects messages and values produced while importing one spreadsheet sheet, grouped as row,
 * then column, then a list of cells. addResultRecord creates row and column entries on demand.
 * SortedDictionary keeps both levels in ascending index order.
 */
using System;
using System.Collections.Generic;

namespace JalvaTor.Grain.util.npoi
{
    public class ExcelImportResult
    {

        public int sheet;
        public int grafa12RowIdx;
        public IDictionary<int, RowRecord> records = new SortedDictionary<int, RowRecord>();

        public ExcelImportResult(int sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Repeated calls for the same row and column append cells. For example, calls for (5,2),
        /// (3,1) and (5,2) leave rows 3 and 5, with two cells under row 5, column 2.
        /// </summary>
        public void addResultRecord(int rowIdx, int columnIdx, string errorMsg, string warningMsg, string value)
        {
            RowRecord row;

            if (records.ContainsKey(rowIdx))
            {
                row = records[rowIdx];
            }
            else
            {
                row = new RowRecord();
                row.row = rowIdx;
                records.Add(rowIdx, row);
            }

            ColumnRecord column;

            if (row.columns.ContainsKey(columnIdx))
            {

                column = row.columns[columnIdx];
                column.cells.Add(new CellRecord(errorMsg, value));
            }
            else
            {
                // The ColumnRecord constructor already stores the first cell, so this branch needs
                // no separate Add to cells.
                column = new ColumnRecord(columnIdx, errorMsg, value);
                row.columns.Add(columnIdx, column);
            }
        }

        internal string GetErrorString()
        {
            return "";
        }
    }

    public class RowRecord
    {
        public int row;
        public IDictionary<int, ColumnRecord> columns = new SortedDictionary<int, ColumnRecord>();
    }

    public class ColumnRecord
    {
        public int column;
        public IList<CellRecord> cells = new List<CellRecord>();

        public ColumnRecord(int column, String errorMsg, string value)
        {
            this.column = column;
            cells.Add(new CellRecord(errorMsg, value));
        }
    }

    public class CellRecord
    {
        public String errorMsg;
        public String value;

        public CellRecord(String errorMsg, string value)
        {
            this.errorMsg = errorMsg;
            this.value = value;
        }
    }
}
