/*
 * Maintains the icc_fsegroe table, whose rows are keyed by MANDANT, SZGRP and SZ, from a WPF page,
 * and exports the loaded rows to Excel. YCAFS20 is the page. Query loads every row through
 * YCAFS20Data into setUI under the table name WASTAMM and binds it to the grid. New, Modify and
 * Delete only set the flag field and unlock the edit panel. Save copies the text boxes into the
 * holder row dwUI, sends it to the matching insert, update or delete method, then queries again.
 * YCAFS20Report takes setUI, copies its WASTAMM rows into a fixed 18-column layout and writes them
 * into a new sheet of a template workbook.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Data;
using System.Windows.Markup;
using System.Data;
using Microsoft.Office.Interop.Excel;
using System.Data.OracleClient;
using ReflectionStudio.Core.Helpers;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Components.UserControls;
using INTEX.DataBase.Tools;
using INTEX.DataBase.Framework;

namespace WPFExcelReport
{
    #region Data Processing Class
    /// <summary>
    /// Runs the page's SQL against icc_fsegroe through Connect2Proxy. The page sets OracleDB and
    /// proxy on it after building it with the parameterless constructor.
    /// </summary>
    public class YCAFS20Data : BaseFunction
    {
        #region Object Initialize And Destructors
        public YCAFS20Data() : base() { }

        public YCAFS20Data(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads every row of icc_fsegroe with no filter, so the dwUI argument has no effect on the
        /// result. The first returned table is renamed WASTAMM, the name that both the grid binding
        /// and the Excel export look up. Any error is logged, and an empty DataSet is returned
        /// instead of an exception.
        /// </summary>
        public DataSet GetWASTAMM(DataRow dwUI) {
            DataSet dsResult;
            DataSet setParamSource = new DataSet();
            string strTableName = "WASTAMM";
            try {
                orlReadCommand = OracleDB.CreateCommand();
                orlReadCommand.CommandText = " select * from icc_fsegroe ";
                dsResult = Connect2Proxy(orlReadCommand);
                if (dsResult.Tables.Count > 0) {
                    dsResult.Tables[0].TableName = strTableName;
                }
                setParamSource.Merge(dsResult);
            }
            catch (Exception ex) {
                Tracer.Error(ex.StackTrace, ex);
            }

            return setParamSource;
        }

        /// <summary>
        /// Inserts one row built from the six dwUI fields. INSERT ... SELECT ... FROM DUAL gives no
        /// column list, so the values land in the table's columns in their declared order. The
        /// order of the bound names in the SELECT has to keep matching that column order.
        /// </summary>
        public void INSERTDATA(DataRow dwUI) {
            string SMANDANT = dwUI["MANDANT"].ToString();
            string SSZGRP = dwUI["SZGRP"].ToString();
            string SSZ = dwUI["SZ"].ToString();
            string SDESCR = dwUI["DESCR"].ToString();
            string SINTERFACE1 = dwUI["INTERFACE1"].ToString();
            string SINTERFACE2 = dwUI["INTERFACE2"].ToString();

            try {
                orlReadCommand = OracleDB.CreateCommand();
                orlReadCommand.CommandText = " INSERT INTO icc_fsegroe "
                                           + " SELECT :MANDANT,"
                                           + " :SZGRP,"
                                           + " :SZ,"
                                           + " :DESCR,"
                                           + " :INTERFACE1,"
                                           + " :INTERFACE2 FROM DUAL  ";
                orlReadCommand.Parameters.Add("MANDANT", OracleType.NVarChar).Value = SMANDANT;
                orlReadCommand.Parameters.Add("SZGRP", OracleType.NVarChar).Value = SSZGRP;
                orlReadCommand.Parameters.Add("SZ", OracleType.NVarChar).Value = SSZ;
                orlReadCommand.Parameters.Add("DESCR", OracleType.NVarChar).Value = SDESCR;
                orlReadCommand.Parameters.Add("INTERFACE1", OracleType.NVarChar).Value = SINTERFACE1;
                orlReadCommand.Parameters.Add("INTERFACE2", OracleType.NVarChar).Value = SINTERFACE2;
                Connect2Proxy(orlReadCommand);

            }
            catch (Exception ex) {
                // Insert errors, such as a duplicate key, are logged and passed on, so that
                // btnSave_Click keeps the form as typed instead of resetting it.
                Tracer.Error(ex.StackTrace, ex);
                throw;
            }
        }

        /// <summary>
        /// Rewrites DESCR, INTERFACE1 and INTERFACE2 of the row whose MANDANT, SZGRP and SZ equal
        /// those in dwUI. The three key columns are only compared, never set, which is why Modify
        /// locks the key boxes. Errors are logged and rethrown so Save leaves the form open.
        /// </summary>
        public void UPDATEDATA(DataRow dwUI) {
            string SMANDANT = dwUI["MANDANT"].ToString();
            string SSZGRP = dwUI["SZGRP"].ToString();
            string SSZ = dwUI["SZ"].ToString();
            string SDESCR = dwUI["DESCR"].ToString();
            string SINTERFACE1 = dwUI["INTERFACE1"].ToString();
            string SINTERFACE2 = dwUI["INTERFACE2"].ToString();

            try {
                orlReadCommand = OracleDB.CreateCommand();
                orlReadCommand.CommandText = " UPDATE icc_fsegroe SET "
                                            + " DESCR = :DESCR,"
                                            + " INTERFACE1=:INTERFACE1,"
                                            + " INTERFACE2=:INTERFACE2  "
                                            + " WHERE MANDANT = :MANDANT "
                                            + " AND SZGRP = :SZGRP "
                                            + " AND SZ = :SZ  ";
                orlReadCommand.Parameters.Add("DESCR", OracleType.NVarChar).Value = SDESCR;
                orlReadCommand.Parameters.Add("INTERFACE1", OracleType.NVarChar).Value = SINTERFACE1;
                orlReadCommand.Parameters.Add("INTERFACE2", OracleType.NVarChar).Value = SINTERFACE2;
                orlReadCommand.Parameters.Add("MANDANT", OracleType.NVarChar).Value = SMANDANT;
                orlReadCommand.Parameters.Add("SZGRP", OracleType.NVarChar).Value = SSZGRP;
                orlReadCommand.Parameters.Add("SZ", OracleType.NVarChar).Value = SSZ;
                Connect2Proxy(orlReadCommand);
            }
            catch (Exception ex) {
                Tracer.Error(ex.StackTrace, ex);
                throw;
            }
        }

        /// <summary>
        /// Removes the row matching the three key columns of dwUI; DESCR and the interface fields
        /// are not read. The key values arrive from Save already padded to widths 3 and 7.
        /// </summary>
        public void DELETEDATA(DataRow dwUI) {
            string SMANDANT = dwUI["MANDANT"].ToString();
            string SSZGRP = dwUI["SZGRP"].ToString();
            string SSZ = dwUI["SZ"].ToString();
            try {
                orlReadCommand = OracleDB.CreateCommand();
                orlReadCommand.CommandText = " DELETE icc_fsegroe "
                                           + " WHERE MANDANT = :MANDANT "
                                           + " AND SZGRP = :SZGRP "
                                           + " AND SZ = :SZ  ";
                orlReadCommand.Parameters.Add("MANDANT", OracleType.NVarChar).Value = SMANDANT;
                orlReadCommand.Parameters.Add("SZGRP", OracleType.NVarChar).Value = SSZGRP;
                orlReadCommand.Parameters.Add("SZ", OracleType.NVarChar).Value = SSZ;
                Connect2Proxy(orlReadCommand);

            }
            catch (Exception ex) {
                Tracer.Error(ex.StackTrace, ex);
                throw;
            }
        }

        /// <summary>
        /// Get BasesData For Excel
        /// </summary>
        /// <param name="dwUI">数据Row</param>
        /// <returns>数据集</returns>
        public DataSet BuildYCAFS20Data(DataRow dwUI) {
            // Merges the result of GetWASTAMM into a fresh set, so the caller gets WASTAMM as the
            // only table, or no tables when the read failed.
            DataSet dsResult = new DataSet();
            DataSet setParamSource = new DataSet();

            try {
                setParamSource = this.GetWASTAMM(dwUI);
                dsResult.Merge(setParamSource);
            }
            catch (Exception ex) {
                Tracer.Error(ex.StackTrace, ex);
            }

            return dsResult;

        }
        #endregion

    }
    #endregion

    /// <summary>
    /// YCAFS20.xaml 的交互逻辑
    /// </summary>
    public partial class YCAFS20 : DocumentBase
    {
        #region Local Initializing
        /// <summary>
        /// The connection and service client come from the dictionary in SetUp. They are shared
        /// with m_Data and with the data object made for each Excel export.
        /// </summary>
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;
        public OracleCommand orlReadCommand = new OracleCommand();
        /// <summary>
        /// Holds the last query result. The grid is bound to its WASTAMM table, and the Excel
        /// export reads the same set, so a sheet shows what was last queried.
        /// </summary>
        public DataSet setUI = new DataSet();
        /// <summary>
        /// m_Data serves queries and saves; m_DataX is replaced by a new object on each Excel
        /// export.
        /// </summary>
        private YCAFS20Data m_Data = null;
        private YCAFS20Data m_DataX = null;
        private string fromdate = "";
        private string enddate = "";
        /// <summary>
        /// Edit mode: empty when idle, otherwise NEW, MODIFY or DELETE. Save dispatches on it, and
        /// grid selection fills the text boxes only while it is empty.
        /// </summary>
        private string flag = "";

        public DataSet dsParamaters;
        public DataRow dwABPOS;
        public DataRow dwFSEGROE;
        public INTEXDBC INTEXDBC;
        /// <summary>
        /// Holder row made from tableUI in Window_Loaded. It is never added to the table; Save
        /// fills it and passes it to the data methods.
        /// </summary>
        private DataRow dwUI;
        private DataTable tableUI;

        #endregion

        #region Object Initialize And Destructors
        public YCAFS20() : base() {
            InitializeComponent();
            this.Name = "尺码接品定义";
        }

        /// <summary>
        /// Needs the dictionary entries OracleDB and proxy, cast to their types. tableUI's six
        /// column names are the ones the insert, update and delete methods read, so they must
        /// change together. tableUI has to exist before the page loads, because Window_Loaded makes
        /// dwUI from it.
        /// </summary>
        public override void SetUp(Dictionary<string, object> dicParamater) {
            base.SetUp(dicParamater);
            InitializeComponent();

            this.dicParamater = dicParamater;
            OracleDB = (OracleConnection)dicParamater["OracleDB"];
            proxy = (IntexReptServBLClient)dicParamater["proxy"];
            orlReadCommand = OracleDB.CreateCommand();
            orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";

            m_Data = new YCAFS20Data();
            m_Data.OracleDB = OracleDB;
            m_Data.proxy = proxy;
            INTEXDBC = new INTEXDBC(OracleDB, proxy);
            tableUI = new DataTable("UIData");
            tableUI.Columns.Add("MANDANT", typeof(String));
            tableUI.Columns.Add("SZGRP", typeof(String));
            tableUI.Columns.Add("SZ", typeof(String));
            tableUI.Columns.Add("DESCR", typeof(String));
            tableUI.Columns.Add("INTERFACE1", typeof(String));
            tableUI.Columns.Add("INTERFACE2", typeof(String));

        }
        #endregion

        #region Data Binding
        private void InitDataBinding() {
        }
        #endregion

        #region PageEvents
        /// <summary>
        /// 画面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Starts idle: flag empty, boxes blank, and New, Modify, Delete and Save disabled, so
            // nothing can be edited before rows are loaded.
            try {
                dwUI = tableUI.NewRow();
                InitDataBinding();
                ex1.IsExpanded = false;
                txtSZGRP.Text = "";
                txtSZ.Text = "";
                txtDESCR.Text = "";
                txtINTERFACE.Text = "";
                flag = "";
                btnSave.IsEnabled = false;
                btnNew.IsEnabled = false;
                btnModify.IsEnabled = false;
                btnDelete.IsEnabled = false;
            }
            catch (Exception ex) {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Also called by Save with null arguments to refresh after a change. Clear drops the old
        /// rows before the merge, so the grid shows only this read. After a query, New, Modify and
        /// Delete become available, while Save stays off until one of them sets the flag.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e) {
            try {
                DataSet setParamSource = new DataSet();
                using (LongOperation op = new LongOperation(this, "读取符合条件的记录")) {

                    setUI.Clear();
                    setUI.AcceptChanges();
                    setParamSource = m_Data.BuildYCAFS20Data(dwUI);
                    this.setUI.Merge(setParamSource);
                    MasterDg.DataContext = this.setUI.Tables["WASTAMM"];
                    btnSave.IsEnabled = false;
                    btnNew.IsEnabled = true;
                    btnModify.IsEnabled = true;
                    btnDelete.IsEnabled = true;
                }
            }
            catch (Exception ex) {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Builds a data object with the parameter dictionary and hands its exAgent to the report.
        /// The Excel application is hidden while the sheet is filled. setUI is passed as is, so the
        /// sheet holds the rows of the last query.
        /// </summary>
        private void btnEXCEL_Click(object sender, RoutedEventArgs e) {
            m_DataX = new YCAFS20Data(this.dicParamater);
            m_DataX.exAgent._app.Visible = false;
            m_DataX.OracleDB = OracleDB;
            m_DataX.proxy = proxy;
            YCAFS20Report frptExcel = new YCAFS20Report(this.dicParamater);
            frptExcel.dsSource = setUI;
            frptExcel.PrintType = "OpenExcel";
            frptExcel.exAgent = m_DataX.exAgent;
            frptExcel.WriteExcelReport("EXCEL");
        }

        /// <summary>
        /// Blanks and unlocks all four boxes, since a new row needs its own key. Every other action
        /// is disabled, so only Save ends the mode.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e) {
            ex1.IsExpanded = true;
            txtSZGRP.Text = "";
            txtSZ.Text = "";
            txtDESCR.Text = "";
            txtINTERFACE.Text = "";
            txtSZGRP.IsReadOnly = false;
            txtSZ.IsReadOnly = false;
            txtDESCR.IsReadOnly = false;
            txtINTERFACE.IsReadOnly = false;
            btnQuery.IsEnabled = false;
            btnNew.IsEnabled = false;
            btnModify.IsEnabled = false;
            btnDelete.IsEnabled = false;
            btnSave.IsEnabled = true;
            flag = "NEW";
        }

        /// <summary>
        /// Locks SZGRP and SZ because UPDATEDATA uses them only in its WHERE clause. The values
        /// shown come from the grid row selected before the click.
        /// </summary>
        private void btnModify_Click(object sender, RoutedEventArgs e) {
            ex1.IsExpanded = true;
            txtSZGRP.IsReadOnly = true;
            txtSZ.IsReadOnly = true;
            txtDESCR.IsReadOnly = false;
            txtINTERFACE.IsReadOnly = false;
            btnQuery.IsEnabled = false;
            btnNew.IsEnabled = false;
            btnModify.IsEnabled = false;
            btnDelete.IsEnabled = false;
            btnSave.IsEnabled = true;
            flag = "MODIFY";
        }

        /// <summary>
        /// Changes no box: the row deleted on Save is the one whose key the boxes already show from
        /// the last grid selection.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e) {
            ex1.IsExpanded = true;
            btnQuery.IsEnabled = false;
            btnNew.IsEnabled = false;
            btnModify.IsEnabled = false;
            btnDelete.IsEnabled = false;
            btnSave.IsEnabled = true;
            flag = "DELETE";
        }

        private void btnSave_Click(object sender, RoutedEventArgs e) {
            try {
                // Pads with spaces, then cuts to 3 characters, so the key is always exactly 3
                // wide; "AB" becomes "AB " and an empty box becomes three spaces.
                string SSZGRP = m_Data.Left(txtSZGRP.Text.Trim() + "   ", 3);
                // Padded and cut the same way to 7 characters, so "M" is sent as M followed by six
                // spaces.
                string SSZ = m_Data.Left(txtSZ.Text.Trim() + "       ", 7);
                // MANDANT is always 00 and INTERFACE2 always empty, whatever the selected grid row
                // held.
                string SMANDANT = "00";
                string SDESCR = txtDESCR.Text.Trim();
                string SINTERFACE = txtINTERFACE.Text.Trim();
                string sINTERFACE2 = "";

                this.dwUI["MANDANT"] = SMANDANT;
                this.dwUI["SZGRP"] = SSZGRP;
                this.dwUI["SZ"] = SSZ;
                this.dwUI["DESCR"] = SDESCR;
                this.dwUI["INTERFACE1"] = SINTERFACE;
                this.dwUI["INTERFACE2"] = sINTERFACE2;

                // With an empty flag none of the three statements runs, but the form below is
                // still reset.
                if (flag == "NEW") {
                    m_Data.INSERTDATA(dwUI);
                }
                else {
                    if (flag == "MODIFY") {
                        m_Data.UPDATEDATA(dwUI);
                    }
                    else {
                        if (flag == "DELETE") {
                            m_Data.DELETEDATA(dwUI);
                        }
                    }
                }
                // Reached only when the statement returned without an exception. The reset goes
                // back to idle and re-queries, so the grid shows the change and the buttons return
                // to their after-query state.
                ex1.IsExpanded = false;
                txtSZGRP.Text = "";
                txtSZ.Text = "";
                txtDESCR.Text = "";
                txtINTERFACE.Text = "";
                txtSZGRP.IsReadOnly = true;
                txtSZ.IsReadOnly = true;
                txtDESCR.IsReadOnly = true;
                txtINTERFACE.IsReadOnly = true;
                btnQuery.IsEnabled = true;
                flag = "";
                btnQuery_Click(null, null);

            }
            catch (Exception ex) {
                // A failed statement, already logged by the data method, lands here. Flag, boxes
                // and buttons are left as they were, so the user can correct the input and press
                // Save again.
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Copies the picked row into the boxes only while idle, trimming the padding Save added.
        /// INTERFACE2 is not shown. While a mode is active it warns and leaves the boxes alone,
        /// though the grid's own selection has already moved.
        /// </summary>
        private void MasterDg_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {
                if (flag == "") {
                    // A change that only removes items has nothing to copy.
                    if (e.AddedItems.Count == 0) {
                        return;
                    }
                    DataRowView drvSource = e.AddedItems[0] as DataRowView;
                    txtSZGRP.Text = drvSource.Row["SZGRP"].ToString().Trim();
                    txtSZ.Text = drvSource.Row["SZ"].ToString().Trim();
                    txtDESCR.Text = drvSource.Row["DESCR"].ToString().Trim();
                    txtINTERFACE.Text = drvSource.Row["INTERFACE1"].ToString().Trim();
                }
                else {
                    MessageBox.Show("请先确认保存数据，再选择其它记录!");
                    return;
                }
            }
            catch (Exception ex) {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
        #endregion
    }


    /// <summary>
    /// Lays the WASTAMM rows into a sheet of an Excel template. The page sets exAgent and dsSource
    /// before calling WriteExcelReport.
    /// </summary>
    internal class YCAFS20Report : BaseReport
    {
        #region Local Initializing
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;

        private string ABPAUFFKRS;
        private string ABPAUFFLFD;
        private string ABPAUFFPOS;

        private string DocType;
        private string strCompany;
        private string strExcelFile;
        public OracleCommand orlReadCommand = new OracleCommand();
        public DataSet setUI = new DataSet();
        private string CellName = "";
        private string CellValue = "";
        #endregion

        #region Object Initialize And Destructors

        public YCAFS20Report() : base() { }

        /// <summary>
        /// Needs DocType, Company and ExcelFile in the dictionary; a missing key throws from the
        /// Dictionary indexer. WriteExcelReport later replaces ExcelFile with a fixed template
        /// path.
        /// </summary>
        public YCAFS20Report(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            DocType = dicParamater["DocType"].ToString().Trim();
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the source rows into an 18-column layout and writes it starting at row 2, column
        /// 1. Merge with MissingSchemaAction.Ignore keeps only the six columns both tables share.
        /// The other twelve columns stay blank, and any extra source column is dropped.
        /// </summary>
        public void FillInExcelData(DataSet setSource, int xStart = 2, int yStart = 1) {
            try {
                DataTable dtSource = setSource.Tables["WASTAMM"];
                DataTable dtExcel = new DataTable();
                dtExcel.Columns.Add("MANDANT", typeof(string));
                dtExcel.Columns.Add("SZGRP", typeof(string));
                dtExcel.Columns.Add("SZ", typeof(string));
                dtExcel.Columns.Add("DESCR", typeof(string));
                dtExcel.Columns.Add("INTERFACE1", typeof(string));
                dtExcel.Columns.Add("INTERFACE2", typeof(string));
                dtExcel.Columns.Add("ENDCUSTOMER", typeof(string));
                dtExcel.Columns.Add("CURRENCY", typeof(string));
                dtExcel.Columns.Add("TYPE", typeof(string));
                dtExcel.Columns.Add("ARTICLE", typeof(string));
                dtExcel.Columns.Add("COLOR", typeof(string));
                dtExcel.Columns.Add("QTY", typeof(string));
                dtExcel.Columns.Add("QTYUNIT", typeof(string));
                dtExcel.Columns.Add("DELIVERYDATE", typeof(string));
                dtExcel.Columns.Add("PRICE", typeof(string));
                dtExcel.Columns.Add("PRICEUNIT", typeof(string));
                dtExcel.Columns.Add("TOTVALUES", typeof(string));
                dtExcel.Columns.Add("ARTCOL", typeof(string));

                dtExcel.Merge(dtSource, false, MissingSchemaAction.Ignore);
                exAgent.DataTableToExcel(dtExcel, 2, 1);
                int intRowCount = dtExcel.Rows.Count;
                exAgent.SetCellValue(1, 1, 1, false);

                // Columns 12, 15 and 17 are QTY, PRICE and TOTVALUES. Their text is turned into
                // numbers over rows 2 to count+1, the rows just written, so 5 data rows give rows
                // 2 to 6.
                exAgent.BatchConvert2Number(2, 12, intRowCount + 1, 12);
                exAgent.BatchConvert2Number(2, 15, intRowCount + 1, 15);
                exAgent.BatchConvert2Number(2, 17, intRowCount + 1, 17);

                // Cell 1,1 ends up holding PI.
                exAgent.SetCellValue(1, 1, "PI", false);

            }

            catch (Exception ex) {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Opens the fixed MVT template under C:\intex.w\Report and names a new sheet from the
        /// current date and time. It fills that sheet from dsSource, then lets the base class
        /// finish with OpenExcel.
        /// </summary>
        public override void WriteExcelReport(string fileType) {
            // Excel
            string xsheetname = "";
            string xpsheetname = "";
            string xPrintDate = "VK02";
            strExcelFile = @"MVT\MVTStandard.xls";
            string fname = @"C:\intex.w\Report\" + strExcelFile;
            exAgent.Open(fname);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;
            // Year, month and day are joined without zero padding, so single-digit months and days
            // give a shorter name.
            string xdd = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
            xsheetname = "订单统计" + xdd + ".xls";
            // The second name is the short time string with its colons removed.
            xpsheetname = DateTime.Now.ToShortTimeString().Replace(":", "");
            exAgent.CreateNewSheet(xsheetname, xPrintDate, xpsheetname, "", "");
            FillInExcelData(this.dsSource);
            // List print
            base.WriteExcelReport("OpenExcel");
        }
        #endregion
    }

}
