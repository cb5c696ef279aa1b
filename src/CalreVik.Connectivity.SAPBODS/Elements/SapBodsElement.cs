/*
 * Base for repository elements that run queries over one shared connection, handed in with a
 * database type string and a logger. Subclasses build SQL with ParameterPrefix and pass the bare
 * parameter name to ExecuteSqlCommand, which adds the matching Oracle or SQL Server command.
 * GetListField wraps that call and reads the first column of every row into a list. The
 * connection's runtime type must match the type string, because each branch casts it and the cast
 * throws otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using NLog;
using Oracle.ManagedDataAccess.Client;

namespace CalreVik.connectivity.SAPBODS.Elements;

public abstract class SapBodsElement
{
    protected DbConnection DbConnection;
    protected string ConnectionDatabaseType;
    protected ILogger Logger;
    public SapBodsElement(DbConnection dbConnection, string connectionDatabaseType, ILogger  logger)
    {
        DbConnection = dbConnection;
        ConnectionDatabaseType = connectionDatabaseType;
        Logger = logger;
    }
    
    public string Name { get;  set; }
    public string Id { get; set; }

    protected string ParameterPrefix => ConnectionDatabaseType == "Oracle" ? ":" : "@";
    
    protected DbDataReader ExecuteSqlCommand(string sqlCommand)
    {
        return ExecuteSqlCommand(sqlCommand, null, null);
    }

    protected DbDataReader ExecuteSqlCommand(string sqlCommand, string parameterName, string parameterValue)
    {
        if (ConnectionDatabaseType == "Oracle")
        {
            var cmd = new OracleCommand(sqlCommand, (OracleConnection) DbConnection);
            // A null parameterName means no parameter is bound; a null value is bound as an empty
            // string.
            if (parameterName != null)
                cmd.Parameters.Add(new OracleParameter(parameterName, parameterValue ?? string.Empty));
            var dbReader = cmd.ExecuteReader();
            return dbReader;
        }
        else
        {
            var cmd = new SqlCommand(sqlCommand, (SqlConnection) DbConnection);
            if (parameterName != null)
                cmd.Parameters.AddWithValue("@" + parameterName, parameterValue ?? string.Empty);
            // The reader is returned open; the caller must read it and then close or dispose it.
            return cmd.ExecuteReader(); 
        }
    }

    public List<string> GetListField(string cmdText)
    {
        return GetListField(cmdText, null, null);
    }

    protected List<string> GetListField(string cmdText, string parameterName, string parameterValue)
    {
        var fieldsFound = new List<string>();
        try
        {
            using (var dbDataReader = ExecuteSqlCommand(cmdText, parameterName, parameterValue))
            {
                // No rows gives an empty list, not null.
                if (dbDataReader != null && dbDataReader.HasRows)
                {
                    while (dbDataReader.Read())
                    {
                        // Only column 0 is read; ToString turns a database null into an empty
                        // string.
                        fieldsFound.Add(dbDataReader[0].ToString());
                    }

                    dbDataReader.Close();
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error during GetListField command :" + cmdText);
            // Errors are logged and swallowed, so a failed query also yields an empty list.
            return new List<string>();
        }
        return fieldsFound;
    }
}
