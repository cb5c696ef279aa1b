using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace CalreVik.Framework.DAL.StoredProcedureExecution
{
    /// <summary>
    /// Runs stored procedures either through a queue drained one call at a time under a single
    /// lock, or directly without queuing.
    /// </summary>
    public class StoredProcedureExecutionService : IStoredProcedureExecutionService
    {
        readonly Queue<StoredProcedureInformations> _storedProcedureQueue;
        private readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly object _lockExecution = new();
        private readonly object _lockQueue = new();

        public StoredProcedureExecutionService()
        {
            _storedProcedureQueue = new Queue<StoredProcedureInformations>();
        }

        /// <summary>
        /// Enqueues, then drains the queue while holding the execution lock, so procedures run one
        /// at a time in arrival order; a caller may end up running items queued by other threads.
        /// </summary>
        public void Execute(StoredProcedureInformations informations)
        {
            lock (_lockQueue)
            {
                _storedProcedureQueue.Enqueue(informations);
            }

            lock (_lockExecution)
            {
                // The count is read under the queue lock because other threads may be enqueuing at
                // the same time.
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
            }
        }

        /// <summary>
        /// Must be called while holding the execution lock; it takes one item, runs it and calls
        /// itself again until the queue is empty.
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
                    // Only one thread drains at a time, so the count read above cannot drop to
                    // zero before this dequeue.
                    informations = _storedProcedureQueue.Dequeue();
                }
                Logger.Info($"Processing stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter.GetSerializedParameters()}");

                SqlConnection sqlConnection = null;
                try
                {
                    var dt = new DataSet();
                    // The caller's DbContext is disposed here; it is used only for its connection
                    // string, and the command runs on a new SqlConnection.
                    using (DbContext context = informations.DbContext)
                    {
                        using (sqlConnection = new SqlConnection(context.Database.GetDbConnection().ConnectionString))
                        {
                            using (var sqlCommand = new SqlCommand(informations.GetStoredProcedureName(), sqlConnection))
                            {
                                sqlCommand.CommandType = CommandType.StoredProcedure;
                                sqlCommand.Parameters.Add("@" + informations.ParameterName, SqlDbType.NVarChar).Value = informations.JsonParameter.GetSerializedParameters();
                                sqlCommand.CommandTimeout = informations.Timeout;
                                sqlConnection.Open();
                                var ad = new SqlDataAdapter(sqlCommand);
                                // The filled DataSet is discarded; queued execution returns no
                                // results.
                                ad.Fill(dt);
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    Logger.Warn(ex, $"Error during execution of stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter.GetSerializedParameters()}");
                    // Rethrowing skips the recursive call, so items still queued stay there until
                    // a later Execute drains them.
                    throw;
                }
                finally
                {
                    sqlConnection?.Close();
                    Logger.Info($"End of processing stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter.GetSerializedParameters()}");
                }
                // Recursion adds one stack frame per queued item, so a very long queue deepens the
                // stack.
                SafeExecute();
            }
        }


        /// <summary>
        /// Runs the procedure at once, without the queue or the execution lock, and returns every
        /// result set.
        /// </summary>
        public DataTableCollection SimpleExecute(StoredProcedureInformations informations)
        {
            Logger.Info($"Processing stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter?.GetSerializedParameters()}");

            DataSet dt;
            SqlConnection sqlConnection = null;
            try
            {
                dt = new DataSet();
                using (DbContext context = informations.DbContext)
                {
                    using (sqlConnection = new SqlConnection(context.Database.GetDbConnection().ConnectionString))
                    {
                        using (var sqlCommand = new SqlCommand(informations.GetStoredProcedureName(), sqlConnection))
                        {
                            sqlCommand.CommandType = CommandType.StoredProcedure;

                            // With no parameter object, the procedure is called with no
                            // parameters.
                            if(informations.JsonParameter != null)
                            {
                                sqlCommand.Parameters.Add("@" + informations.ParameterName, SqlDbType.NVarChar).Value = informations.JsonParameter?.GetSerializedParameters();
                            }
                            sqlCommand.CommandTimeout = informations.Timeout;
                            sqlConnection.Open();
                            var ad = new SqlDataAdapter(sqlCommand);
                            ad.Fill(dt);
                        }
                    }
                }
            }
            catch(SqlException sqlEx)
            {
                // SqlClient reports a command timeout as error number -2; the original exception
                // is logged but not attached to the new one.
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
                sqlConnection?.Close();
                Logger.Info($"End of processing stored procedure {informations.GetStoredProcedureName()} with parameter {informations.ParameterName} = {informations.JsonParameter?.GetSerializedParameters()}");
            }

            return dt.Tables;
        }
    }
}
