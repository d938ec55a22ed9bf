// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data, which no registry serves here: only the members the
// page calls. A Database runs a stored procedure on MariaDB (standing in for SQL Server) through MySqlConnector,
// handing it the values in order.
namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    using System.Data;
    using MySqlConnector;

    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string connectionString, bool isConnectionString)
        {
            return new Database(connectionString);
        }
    }

    public class Database
    {
        private readonly string connectionString;

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DataSet ExecuteDataSet(string storedProcedureName, params object[] values)
        {
            DataSet dataSet = new DataSet();
            Execute(storedProcedureName, values, command => new MySqlDataAdapter(command).Fill(dataSet));
            return dataSet;
        }

        public object ExecuteScalar(string storedProcedureName, params object[] values)
        {
            return Execute(storedProcedureName, values, command => command.ExecuteScalar());
        }

        public int ExecuteNonQuery(string storedProcedureName, params object[] values)
        {
            return (int)Execute(storedProcedureName, values, command => command.ExecuteNonQuery());
        }

        private object Execute(string storedProcedureName, object[] values, System.Func<MySqlCommand, object> run)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = connection.CreateCommand())
            {
                string[] names = new string[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    names[i] = "@p" + i;
                    command.Parameters.AddWithValue(names[i], values[i]);
                }
                // Values are bound by position as @p0, @p1 and so on in a CALL, with no check of
                // their count; Enterprise Library instead discovers the procedure's parameters and
                // throws when the counts differ.
                command.CommandText = "CALL " + storedProcedureName + "(" + string.Join(",", names) + ")";
                connection.Open();
                return run(command);
            }
        }
    }
}
