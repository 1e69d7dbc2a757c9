using System.Data.OracleClient;

namespace INTEX.DataBase.Tools
{
    /// <summary>
    /// Holds the database and the report service of a screen.
    /// </summary>
    public class INTEXDBC
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;

        public INTEXDBC(OracleConnection OracleDB, IntexReptServBLClient proxy) {
            this.OracleDB = OracleDB;
            this.proxy = proxy;
        }
    }
}
