/*
 * Runs stored procedures and PostgreSQL functions on a DbContext's connection, either in enqueue
 * order through a shared queue or directly with results returned. Execute enqueues the request,
 * then takes the execution lock and drains every queued item, so the thread holding the lock may
 * run items that other threads queued. Failures of those items are kept by reference in
 * _failedExecutions and rethrown by the thread that queued each one. SimpleExecute bypasses the
 * queue and the lock. Both paths use Fill, which picks the command form for the database and loads
 * every result set.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Runtime.ExceptionServices;

namespace CalreVik.Framework.DAL.StoredProcedureExecution
{
    public class StoredProcedureExecutionService : IStoredProcedureExecutionService
    {
        readonly Queue<StoredProcedureInformations> _storedProcedureQueue;
        private readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// _lockExecution makes draining one thread at a time, while _lockQueue guards only the
        /// queue, so other threads can enqueue while a drain is running.
        /// </summary>
        private readonly object _lockExecution = new();
        private readonly object _lockQueue = new();
        // Guarded by _lockExecution: failures of drained items, kept for the thread that queued them.
        private readonly Dictionary<StoredProcedureInformations, Exception> _failedExecutions = new(ReferenceEqualityComparer.Instance);

        public StoredProcedureExecutionService()
        {
            _storedProcedureQueue = new Queue<StoredProcedureInformations>();
        }

        public void Execute(StoredProcedureInformations informations)
        {
            lock (_lockQueue)
            {
                _storedProcedureQueue.Enqueue(informations);
            }

            // A thread that finds the queue empty here had its item run by another drainer, so it
            // only checks _failedExecutions below.
            lock (_lockExecution)
            {
                var queueSize = 0L;
                lock (_lockQueue)
                {
                    queueSize = _storedProcedureQueue.Count;
                }

                if (queueSize > 0)
                {
                    Logger.Info("NEW EXECUTION !!! ");
                    SafeExecute();
                }

                // Remove clears the entry as it reads it, and ExceptionDispatchInfo rethrows the
                // stored exception with its original stack trace; an item that succeeded leaves no
                // entry, so Execute returns normally.
                if (_failedExecutions.Remove(informations, out var failure))
                {
                    ExceptionDispatchInfo.Capture(failure).Throw();
                }
            }
        }

        /// <summary>
        /// Takes one item per call and recurses until the count read under _lockQueue is zero; it
        /// runs only inside Execute's _lockExecution, the lock that guards _failedExecutions.
        /// </summary>
        private void SafeExecute()
        {
            long queueSize;
            lock (_lockQueue)
            {
                queueSize = _storedProcedureQueue.Count;
            }

            if (queueSize > 0)
            {
                StoredProcedureInformations informations;
                lock (_lockQueue)
                {
                    informations = _storedProcedureQueue.Dequeue();
                }
                Logger.Info($"Processing stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter.GetSerializedParameters()}");

                try
                {
                    var dt = new DataSet();
                    // The caller's DbContext is disposed here; the command runs on its own
                    // connection. The filled DataSet is discarded; queued execution returns no
                    // results.
                    using (DbContext context = informations.DbContext)
                    {
                        Fill(context, informations, dt);
                    }
                }
                catch(Exception ex)
                {
                    Logger.Warn(ex, $"Error during execution of stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter.GetSerializedParameters()}");
                    // The failure is kept for the thread that queued this item, which rethrows it;
                    // draining continues with the remaining items.
                    _failedExecutions[informations] = ex;
                }
                finally
                {
                    Logger.Info($"End of processing stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter.GetSerializedParameters()}");
                }
                SafeExecute();
            }
        }


        /// <summary>
        /// Runs at once on the calling thread, without the queue or the execution lock, disposes
        /// the request's DbContext and returns every result set as a table.
        /// </summary>
        public DataTableCollection SimpleExecute(StoredProcedureInformations informations)
        {
            Logger.Info($"Processing stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter?.GetSerializedParameters()}");

            DataSet dt;
            try
            {
                dt = new DataSet();
                using (DbContext context = informations.DbContext)
                {
                    Fill(context, informations, dt);
                }
            }
            catch(SqlException sqlEx)
            {
                // SqlClient reports a client-side command timeout as number -2; that case is
                // logged and replaced by a plain exception with a fixed message, so callers get
                // neither the SqlException nor its details.
                if(sqlEx.Number == -2)
                {
                    Logger.Warn(sqlEx, $"Time out during execution of stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter?.GetSerializedParameters()}");
                    throw new Exception("Timeout occurred");
                }
                else
                {
                    Logger.Warn(sqlEx, $"Error during execut ion of stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter?.GetSerializedParameters()}");
                    throw;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, $"Error during execution of stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter?.GetSerializedParameters()}");
                throw;
            }
            finally
            {
                Logger.Info($"End of processing stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter?.GetSerializedParameters()}");
            }

            return dt.Tables;
        }

        /// <summary>
        /// Runs the procedure on the context's own connection and adds every result set to the
        /// DataSet. SQL Server calls it as a stored procedure; PostgreSQL calls the function of
        /// that name (schema."name"), whose result sets come back as cursors read in the same
        /// transaction, or as its rows.
        /// </summary>
        private static void Fill(DbContext context, StoredProcedureInformations informations, DataSet dataSet)
        {
            var connection = context.Database.GetDbConnection();
            bool postgreSql = context.Database.IsNpgsql();
            // The connection is opened only when it is not already open, so a context whose
            // connection is already open is used as it is.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            // PostgreSQL refcursors are valid only inside the transaction that opened them, so one
            // transaction wraps both the function call and the later FETCH commands; SQL Server
            // runs without one. If an exception escapes, the transaction is disposed without
            // Commit and rolls back.
            using var transaction = postgreSql ? connection.BeginTransaction() : null;
            using (var command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandTimeout = informations.Timeout;
                if (informations.JsonParameter != null)
                {
                    var parameter = command.CreateParameter();
                    // The single parameter is the serialized JSON text, sent as a string under @
                    // plus ParameterName; with no JsonParameter, the call has no arguments.
                    parameter.ParameterName = "@" + informations.ParameterName;
                    parameter.DbType = DbType.String;
                    parameter.Value = informations.JsonParameter.GetSerializedParameters();
                    command.Parameters.Add(parameter);
                }

                if (postgreSql)
                {
                    var schema = string.IsNullOrEmpty(informations.Schema) ? "" : informations.Schema + ".";
                    var argument = informations.JsonParameter != null ? "@" + informations.ParameterName : "";
                    // With Schema app, StoredProcedure GetOrders and ParameterName data, this
                    // gives SELECT * FROM app."GetOrders"(@data); only the function name is
                    // quoted, so its case is kept.
                    command.CommandText = $"SELECT * FROM {schema}\"{informations.StoredProcedure}\"({argument})";
                }
                else
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = informations.GetStoredProcedureName();
                }

                var cursors = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    // A single refcursor column marks a function that returns cursors, and a void
                    // type means there are no rows to load. Any other shape, including all SQL
                    // Server results, where returnType stays null, is loaded directly.
                    var returnType = postgreSql && reader.FieldCount == 1 ? reader.GetDataTypeName(0) : null;
                    if (returnType == "refcursor")
                    {
                        while (reader.Read())
                        {
                            // Cursor names are only collected here because this reader must be
                            // closed before the FETCH commands can run on the same connection.
                            cursors.Add(reader.GetString(0));
                        }
                    }
                    else if (returnType != "void")
                    {
                        LoadTables(reader, dataSet);
                    }
                }

                // FETCH takes no parameters, so the function argument is removed before the
                // command is reused.
                command.Parameters.Clear();
                foreach (var cursor in cursors)
                {
                    // Double quotes inside a cursor name are doubled so the name stays one quoted
                    // identifier; with cursors c1 and c2, the DataSet gets the tables of c1 first,
                    // then those of c2.
                    command.CommandText = $"FETCH ALL FROM \"{cursor.Replace("\"", "\"\"")}\"";
                    using var reader = command.ExecuteReader();
                    LoadTables(reader, dataSet);
                }
            }

            transaction?.Commit();
        }

        private static void LoadTables(DbDataReader reader, DataSet dataSet)
        {
            // DataTable.Load moves the reader to the next result set and closes it after the last.
            while (!reader.IsClosed)
            {
                // Each pass turns the current result set into one new DataTable, appended to the
                // DataSet in the order the sets arrive.
                var table = new DataTable();
                table.Load(reader);
                dataSet.Tables.Add(table);
            }
        }
    }
}
