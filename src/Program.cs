using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows;
using INTEX.DataBase.Tools;

namespace WPFExcelReport
{
    /// <summary>
    /// The start: does the host application's part, which is to hand screen YCAFS20 its parameters and show it.
    /// The settings are environment variables: YCAFS20_ORACLE, the Oracle connection string, YCAFS20_COMPANY,
    /// the company of the reports, and YCAFS20_MARIADB, which the report service's stand-in reads.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main() {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["OracleDB"] = new OracleConnection(Environment.GetEnvironmentVariable("YCAFS20_ORACLE"));
            dicParamater["proxy"] = new IntexReptServBLClient();
            dicParamater["DocType"] = "YCAFS20";
            dicParamater["Company"] = Environment.GetEnvironmentVariable("YCAFS20_COMPANY") ?? "";
            dicParamater["ExcelFile"] = @"MVT\MVTStandard.xls";

            YCAFS20 screen = new YCAFS20();
            screen.SetUp(dicParamater);
            new Application().Run(new Window { Title = screen.Name, Content = screen });
        }
    }
}
