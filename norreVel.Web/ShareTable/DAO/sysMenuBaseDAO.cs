using System;
using System.Configuration;
using System.Data.Common;

namespace ShareTable.DAO
{
    /// <summary>Menu rights: a row of sysMenuBase gives a user a right (Mod) on a menu.</summary>
    public class sysMenuBaseDAO : IDisposable
    {
        private readonly DbConnection _connection;

        public sysMenuBaseDAO()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["norreVel"];
            _connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            _connection.ConnectionString = setting.ConnectionString;
        }

        /// <summary>The user's Mod on the menu, or empty when the user has no right on it.</summary>
        public string checkMenu(string pMenuID, short pUserSysNo)
        {
            _connection.Open();
            DbCommand command = _connection.CreateCommand();
            command.CommandText = "SELECT Mod FROM sysMenuBase WHERE MenuID = @MenuID AND UserSysNo = @UserSysNo";
            AddParameter(command, "@MenuID", (object)pMenuID ?? DBNull.Value);
            AddParameter(command, "@UserSysNo", pUserSysNo);
            return Convert.ToString(command.ExecuteScalar());
        }

        private static void AddParameter(DbCommand pCommand, string pName, object pValue)
        {
            DbParameter parameter = pCommand.CreateParameter();
            parameter.ParameterName = pName;
            parameter.Value = pValue;
            pCommand.Parameters.Add(parameter);
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
