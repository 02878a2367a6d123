// DataLib runs the stored procedures of the back end on MariaDB, through MySqlConnector: SQL Server does not
// run on these machines and MariaDB stands in for it. SQL Server names a procedure database.owner.procedure;
// MariaDB has no owner level, so the middle part of a three-part name is dropped. That is the only rewrite.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MySqlConnector;

namespace Bralerio.Shared.DataAccess
{
    public class DataLib
    {
        /// <summary>
        /// Opened lazily by PrepareCommand and reused by later commands until Close sets it back to
        /// null.
        /// </summary>
        private MySqlConnection connection = null;
        private string connectionString = "";

        /// <summary>
        /// Uses the connectionString attribute of the first matching add element. First throws
        /// InvalidOperationException when no key matches, so CommonBL checks FindSources before
        /// calling this.
        /// </summary>
        public DataLib(string sourceKey, string configFilePath)
        {
            connectionString = (string)FindSources(sourceKey, configFilePath).First().Attribute("connectionString");
        }

        /// <summary>
        /// Reloads the XML file on each call and matches only add elements directly under the root.
        /// Path.Combine resolves a relative configFilePath against the application base directory;
        /// a rooted path is used as given.
        /// </summary>
        public static IEnumerable<XElement> FindSources(string sourceKey, string configFilePath)
        {
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFilePath);
            return XDocument.Load(filePath).Root.Elements("add").Where(e => (string)e.Attribute("key") == sourceKey);
        }

        /// <summary>
        /// Fills a new DataSet with one table per result set the procedure returns, then copies
        /// output values back into the caller's array. The connection stays open; the caller closes
        /// it, as CommonLibBridge does.
        /// </summary>
        public DataSet ExecuteDataset(CommandType commandType, string commandText, IDbDataParameter[] commandParameters)
        {
            DataSet ds = new DataSet();
            using (MySqlCommand command = PrepareCommand(commandType, commandText, commandParameters))
            {
                new MySqlDataAdapter(command).Fill(ds);
                CopyOutputValues(command, commandParameters);
            }
            return ds;
        }

        /// <summary>
        /// Returns the row count the server reports, after writing output values back like
        /// ExecuteDataset.
        /// </summary>
        public int ExecuteNonQuery(CommandType commandType, string commandText, IDbDataParameter[] commandParameters)
        {
            int rows = 0;
            using (MySqlCommand command = PrepareCommand(commandType, commandText, commandParameters))
            {
                rows = command.ExecuteNonQuery();
                CopyOutputValues(command, commandParameters);
            }
            return rows;
        }

        /// <summary>
        /// Does nothing when no connection is open. Afterwards the next command opens a new
        /// connection from the same string.
        /// </summary>
        public void Close()
        {
            if (connection != null)
            {
                connection.Close();
                connection = null;
            }
        }

        private MySqlCommand PrepareCommand(CommandType commandType, string commandText, IDbDataParameter[] commandParameters)
        {
            if (connection == null)
            {
                connection = new MySqlConnection(connectionString);
                connection.Open();
            }
            // For example, "sales.dbo.spGetSupportDetailByGroupID" becomes
            // "sales.spGetSupportDetailByGroupID". Two-part names, names with other part counts
            // and text commands pass through unchanged.
            string[] parts = commandText.Split('.');
            if (commandType == CommandType.StoredProcedure && parts.Length == 3)
            {
                commandText = parts[0] + "." + parts[2];
            }
            MySqlCommand command = new MySqlCommand(commandText, connection);
            command.CommandType = commandType;
            // Copies parameters in array order, so command index i matches caller index i, which
            // CopyOutputValues relies on. A null array throws NullReferenceException here.
            foreach (IDbDataParameter parameter in commandParameters)
            {
                MySqlParameter mySqlParameter = command.CreateParameter();
                mySqlParameter.ParameterName = parameter.ParameterName;
                mySqlParameter.DbType = parameter.DbType;
                mySqlParameter.Size = parameter.Size;
                mySqlParameter.Direction = parameter.Direction;
                mySqlParameter.Value = parameter.Value;
                command.Parameters.Add(mySqlParameter);
            }
            return command;
        }

        private void CopyOutputValues(MySqlCommand command, IDbDataParameter[] commandParameters)
        {
            for (int i = 0; i < commandParameters.Length; i++)
            {
                if (commandParameters[i].Direction != ParameterDirection.Input)
                {
                    // Output, InputOutput and ReturnValue parameters get the server's value. A
                    // null becomes DBNull.Value, the ADO.NET marker for a missing value.
                    commandParameters[i].Value = command.Parameters[i].Value ?? DBNull.Value;
                }
            }
        }
    }
}
