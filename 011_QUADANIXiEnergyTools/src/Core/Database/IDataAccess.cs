/*
 * Declares what a database backend offers: text commands returning affected rows, a table, several
 * tables, or one value.
 */
using System.Data;

namespace QUADANIX.iEnergyTools.Core.Database
{
    public interface IDataAccess
    {
        string ConnectionString { get; set; }

        int ExecuteNonQuery(string query);
        int ExecuteNonQuery(string query, params object[] parameters);
        DataTable ExecuteQuery(string query);
        DataSet ExecuteQueryMulti(string query);
        object ExecuteScalarQuery(string query);
    }
}
