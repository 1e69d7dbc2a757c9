using System;
using System.Data;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace INTEX.DataBase.Tools
{
    /// <summary>
    /// Drives Excel for the reports: opens the report's workbook, adds its sheet and fills the cells.
    /// </summary>
    public class ExcelAgent
    {
        #region Local Initializing
        public _Application _app;
        public string Company;
        public string strExcelFile;
        private Worksheet sheet;
        #endregion

        #region Object Initialize And Destructors
        public ExcelAgent() {
            _app = new Application();
        }

        private Application app {
            get { return (Application)_app; }
        }
        #endregion

        #region Methods
        public void Open(string fileName) {
            app.Open(fileName);
        }

        /// <summary>
        /// Adds a worksheet named sheetName to the open workbook; the cells that follow are written to it.
        /// </summary>
        public void CreateNewSheet(string bookName, string printDate, string sheetName, string reserve1, string reserve2) {
            sheet = app.ActiveWorkbook.Add(sheetName);
        }

        /// <summary>
        /// Writes the rows of the table from that cell on, with no header row.
        /// </summary>
        public void DataTableToExcel(DataTable table, int row, int col) {
            for (int r = 0; r < table.Rows.Count; r++) {
                for (int c = 0; c < table.Columns.Count; c++) {
                    object value = table.Rows[r][c];
                    sheet[row + r, col + c] = Convert.IsDBNull(value) ? null : value;
                }
            }
        }

        public void SetCellValue(int row, int col, object value, bool reserve) {
            sheet[row, col] = value;
        }

        /// <summary>
        /// Cells of the range that hold number text become numbers.
        /// </summary>
        public void BatchConvert2Number(int row1, int col1, int row2, int col2) {
            for (int r = row1; r <= row2; r++) {
                for (int c = col1; c <= col2; c++) {
                    string text = sheet[r, c] as string;
                    double number;
                    if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
                        sheet[r, c] = number;
                    }
                }
            }
        }
        #endregion
    }
}
