using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using INTEX.DataBase.Tools;

namespace INTEX.DataBase.Framework
{
    /// <summary>
    /// The base of the screens' data classes: the database, the report service that runs the commands,
    /// and Excel for the reports.
    /// </summary>
    public class BaseFunction
    {
        #region Local Initializing
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public OracleCommand orlReadCommand;
        public ExcelAgent exAgent;
        #endregion

        #region Object Initialize And Destructors
        public BaseFunction() { }

        /// <summary>
        /// Starts Excel, for a report.
        /// </summary>
        public BaseFunction(Dictionary<string, object> DicGlobalPara) {
            exAgent = new ExcelAgent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hands the command to the report service, which runs it and returns its rows.
        /// </summary>
        public DataSet Connect2Proxy(OracleCommand orlCommand) {
            return proxy.Execute(orlCommand);
        }

        /// <summary>
        /// The first n characters of the text, or all of it where it is shorter.
        /// </summary>
        public string Left(string text, int n) {
            return text.Substring(0, Math.Min(n, text.Length));
        }
        #endregion
    }
}
