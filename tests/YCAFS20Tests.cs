using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.Linq;
using INTEX.DataBase.Tools;
using WPFExcelReport;
using Xunit;

namespace YCAFS20.Tests
{
    // Each test works on keys of its own group, on the private database that tests/run starts.
    public class YCAFS20Tests
    {
        private readonly YCAFS20Data data = new YCAFS20Data {
            OracleDB = new OracleConnection(),
            proxy = new IntexReptServBLClient()
        };

        // The row that btnSave_Click hands to the data class, keys padded as it pads them.
        private DataRow Row(string szgrp, string sz, string descr, string interface1) {
            DataTable tableUI = new DataTable("UIData");
            foreach (string column in new[] { "MANDANT", "SZGRP", "SZ", "DESCR", "INTERFACE1", "INTERFACE2" }) {
                tableUI.Columns.Add(column, typeof(string));
            }
            // Padding and then cutting gives each key a fixed width: "L" becomes "L  " (3
            // characters) and "XL" becomes "XL     " (7 characters). The assertions compare
            // against these padded forms. MANDANT is always "00" and INTERFACE2 is always empty.
            return tableUI.Rows.Add("00", data.Left(szgrp + "   ", 3), data.Left(sz + "       ", 7), descr, interface1, "");
        }

        private DataRow[] Group(string szgrp) {
            // Reads every row through BuildYCAFS20Data, then keeps one group in memory, sorted by
            // SZ. The group is written into the filter text, so it must hold no quote; the groups
            // used here are single letters.
            return data.BuildYCAFS20Data(null).Tables["WASTAMM"].Select("SZGRP = '" + szgrp + "'", "SZ");
        }

        [Fact]
        public void List_ReadsTheTableAsWASTAMM() {
            data.INSERTDATA(Row("L", "S", "small", "1"));
            data.INSERTDATA(Row("L", "M", "medium", "2"));

            // Sorted by SZ, "M      " comes before "S      ".
            Assert.Equal(new[] { "M      ", "S      " }, Group("L  ").Select(r => r["SZ"]));
        }

        [Fact]
        public void New_StoresTheRowWithItsKeyPaddedToWidth() {
            data.INSERTDATA(Row("N", "XL", "extra large", "EU"));

            DataRow row = Assert.Single(Group("N  "));
            Assert.Equal(new object[] { "00", "N  ", "XL     ", "extra large", "EU", "" }, row.ItemArray);
        }

        [Fact]
        public void Modify_ChangesDescrAndInterfaceOfThatKeyOnly() {
            data.INSERTDATA(Row("U", "S", "small", "1"));
            data.INSERTDATA(Row("U", "M", "medium", "2"));

            data.UPDATEDATA(Row("U", "S", "petite", "9"));

            DataRow[] rows = Group("U  ");
            // By SZ order rows[0] is the M row and rows[1] is the S row, so only S may have
            // changed.
            Assert.Equal(new object[] { "medium", "2" }, new[] { rows[0]["DESCR"], rows[0]["INTERFACE1"] });
            Assert.Equal(new object[] { "petite", "9" }, new[] { rows[1]["DESCR"], rows[1]["INTERFACE1"] });
            // A DESCR longer than its 80 characters fails at the database, and the save has to hear of it.
            Assert.ThrowsAny<Exception>(() => data.UPDATEDATA(Row("U", "S", new string('x', 81), "9")));
        }

        [Fact]
        public void Delete_RemovesThatKeyOnly() {
            data.INSERTDATA(Row("D", "S", "small", "1"));
            data.INSERTDATA(Row("D", "M", "medium", "2"));

            data.DELETEDATA(Row("D", "S", "", ""));

            Assert.Equal("M      ", Assert.Single(Group("D  "))["SZ"]);
            // From here on, data reaches a database that isn't there, so this delete has to throw
            // rather than pass silently.
            data.proxy = BrokenProxy();
            Assert.ThrowsAny<Exception>(() => data.DELETEDATA(Row("D", "M", "", "")));
        }

        [Fact]
        public void Export_WritesANewSheetWithPIAndShowsExcel() {
            data.INSERTDATA(Row("E", "S", "small", "1"));
            Dictionary<string, object> dicParamater = new Dictionary<string, object> {
                { "DocType", "YCAFS20" }, { "Company", "" }, { "ExcelFile", "" }
            };
            YCAFS20Report report = new YCAFS20Report(dicParamater) {
                dsSource = data.BuildYCAFS20Data(null), PrintType = "OpenExcel", exAgent = new YCAFS20Data(dicParamater).exAgent
            };
            StringWriter shown = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(shown);
            // The sheet's name is expected to be the time without colons. Taking the time before
            // and after the write lets the test still match when the minute turns during the run.
            string before = DateTime.Now.ToShortTimeString().Replace(":", "");
            try {
                report.WriteExcelReport("EXCEL");
            }
            finally {
                // Standard output is restored even if the write throws, so later output is not
                // captured.
                Console.SetOut(console);
            }
            string after = DateTime.Now.ToShortTimeString().Replace(":", "");

            // Excel made visible shows the new sheet: its name, then its rows.
            string[] lines = shown.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Contains(lines[0], new[] { before, after });
            Assert.Equal("PI", lines[1].Split('\t')[0]);
            // Print joins the cells with tabs and writes a null cell as empty text, so the empty
            // INTERFACE2 leaves a trailing tab after "1".
            Assert.Contains(lines, l => l.StartsWith("00\tE  \tS      \tsmall\t1\t"));
        }

        [Fact]
        public void New_ASecondInsertOfTheSameKeyFailsToTheSaveAndKeepsTheFirstRow() {
            data.INSERTDATA(Row("K", "S", "first", "1"));

            // A duplicate key must throw and leave the first row's DESCR unchanged.
            Assert.ThrowsAny<Exception>(() => data.INSERTDATA(Row("K", "S", "second", "2")));
            Assert.Equal("first", Assert.Single(Group("K  "))["DESCR"]);
        }

        [Fact]
        public void New_ADescrWithAQuoteIsStoredAsTyped() {
            data.INSERTDATA(Row("Q", "S", "it's 5' long", "a'b"));

            DataRow row = Assert.Single(Group("Q  "));
            Assert.Equal(new object[] { "it's 5' long", "a'b" }, new[] { row["DESCR"], row["INTERFACE1"] });
        }

        [Fact]
        public void List_AFailedReadGivesNoWASTAMMAndThrowsNothing() {
            data.proxy = BrokenProxy();

            // A failed read gives a DataSet with no WASTAMM table, not an exception.
            Assert.Null(data.BuildYCAFS20Data(null).Tables["WASTAMM"]);
        }

        // A client of a database that isn't there.
        private static IntexReptServBLClient BrokenProxy() {
            string setting = Environment.GetEnvironmentVariable("YCAFS20_MARIADB");
            // The client reads this setting when it is constructed. The changed value therefore
            // lasts only for this one instance, and the finally block puts the setting back for
            // clients built later.
            Environment.SetEnvironmentVariable("YCAFS20_MARIADB", setting + ";Database=no_such_database");
            try {
                return new IntexReptServBLClient();
            }
            finally {
                Environment.SetEnvironmentVariable("YCAFS20_MARIADB", setting);
            }
        }
    }
}
