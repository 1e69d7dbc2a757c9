// Stand-in for the report service's client. The service ran each command on the Oracle database, which these machines
// lack; this one runs the command's text with its bound parameters on MariaDB through MySqlConnector and returns the
// rows as a DataSet. Its connection string is the setting YCAFS20_MARIADB (an environment variable).
using System;
using System.Data;
using System.Data.OracleClient;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace INTEX.DataBase.Tools
{
    public class IntexReptServBLClient
    {
        private readonly string connectionString = Environment.GetEnvironmentVariable("YCAFS20_MARIADB");

        public DataSet Execute(OracleCommand command) {
            // Oracle's :NAME placeholders are MariaDB's @NAME, and MariaDB's DELETE needs FROM.
            string sql = Regex.Replace(command.CommandText, @":(\w+)", "@$1");
            sql = Regex.Replace(sql, @"^\s*DELETE\s+(?!FROM\b)", "DELETE FROM ", RegexOptions.IgnoreCase);
            DataSet result = new DataSet();
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(sql, connection)) {
                foreach (OracleParameter parameter in command.Parameters) {
                    adapter.SelectCommand.Parameters.AddWithValue("@" + parameter.ParameterName, parameter.Value);
                }
                adapter.Fill(result);
            }
            return result;
        }
    }
}
