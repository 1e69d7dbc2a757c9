// Stand-in for Microsoft Excel, which these machines lack: the Excel application, with only what the project calls.
// It keeps the workbook's active sheet and its cells in memory. It reads no file: a workbook opens blank, under the file's name.
// Made visible, it prints the active sheet's name and its rows, tab-separated, to standard output in place of a window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [DefaultMember("_Default")]
    [ComImport]
    public interface _Application
    {
        bool Visible
        {
            [LCIDConversion(0), DispId(558)]
            get;
            [DispId(558), LCIDConversion(0)]
            [param: In]
            set;
        }
    }

    public class Application : _Application
    {
        private bool visible;

        public Workbook ActiveWorkbook { get; private set; }

        public bool Visible {
            get { return visible; }
            set {
                visible = value;
                if (visible && ActiveWorkbook != null && ActiveWorkbook.ActiveSheet != null) {
                    ActiveWorkbook.ActiveSheet.Print();
                }
            }
        }

        public void Open(string fileName) {
            ActiveWorkbook = new Workbook(fileName);
        }
    }

    public class Workbook
    {
        public readonly string Name;
        public Worksheet ActiveSheet { get; private set; }

        public Workbook(string name) {
            Name = name;
        }

        public Worksheet Add(string sheetName) {
            ActiveSheet = new Worksheet(sheetName);
            return ActiveSheet;
        }
    }

    public class Worksheet
    {
        public readonly string Name;
        private readonly Dictionary<Tuple<int, int>, object> cells = new Dictionary<Tuple<int, int>, object>();

        public Worksheet(string name) {
            Name = name;
        }

        public object this[int row, int col] {
            get {
                object value;
                return cells.TryGetValue(Tuple.Create(row, col), out value) ? value : null;
            }
            set { cells[Tuple.Create(row, col)] = value; }
        }

        public void Print() {
            Console.WriteLine(Name);
            int rows = cells.Keys.Select(k => k.Item1).DefaultIfEmpty().Max();
            int cols = cells.Keys.Select(k => k.Item2).DefaultIfEmpty().Max();
            for (int r = 1; r <= rows; r++) {
                Console.WriteLine(string.Join("\t", Enumerable.Range(1, cols).Select(c => this[r, c])));
            }
        }
    }
}
