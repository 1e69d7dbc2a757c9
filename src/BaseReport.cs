using System.Collections.Generic;
using System.Data;
using INTEX.DataBase.Tools;

namespace INTEX.DataBase.Framework
{
    /// <summary>
    /// The base of the screens' reports: the report fills the workbook of exAgent from dsSource.
    /// </summary>
    public class BaseReport
    {
        #region Local Initializing
        public DataSet dsSource;
        public string PrintType;
        public ExcelAgent exAgent;
        #endregion

        #region Object Initialize And Destructors
        public BaseReport() { }

        public BaseReport(Dictionary<string, object> dicParamater) { }
        #endregion

        #region Methods
        /// <summary>
        /// "OpenExcel" presents the filled workbook by making Excel visible.
        /// </summary>
        public virtual void WriteExcelReport(string fileType) {
            if (fileType == "OpenExcel") {
                exAgent._app.Visible = true;
            }
        }
        #endregion
    }
}
