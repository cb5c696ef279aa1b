/*
 * Presents a failed stored procedure call for display. Load copies the record's schema, procedure,
 * parameter details and error text, and derives both an execution time in the user's time zone and
 * a formatted string of the time.
 */
using System;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Framework.Consts;

namespace CalreVik.Front.UI.Areas.Technical.Models.StoredProcedureManagement;

public class StoredProcedureExecutionFailedModel
{
    #region Properties

    public long? Id { get; set; }

    public string Schema { get; set; }

    public string StoredProcedure { get; set; }
    /// <summary>
    /// Joins schema and procedure with a dot; for example, Schema dbo and StoredProcedure Purge
    /// give dbo.Purge.
    /// </summary>
    public string StoredProcedureFullName { get { return $"{Schema}.{StoredProcedure}"; } }

    public string ParameterName { get; set; }

    public string Parameter { get; set; }

    public string ParameterType { get; set; }

    public string StackTrace { get; set; }

    public DateTime? ExecutionTime { get; set; }

    public string ExecutionTimeFormatted { get; internal set; }

    #endregion

    #region Load

    public void Load(StoredProcedureExecutionFailed execution, DataTypeConversionManager dataTypeConversionManager, DataType dateTimeDataType)
    {
        Id = execution.Id;
        
        Schema = execution.Schema;
        StoredProcedure = execution.StoredProcedure;

        Parameter = execution.Parameter;
        ParameterName = execution.ParameterName;
        ParameterType = execution.ParameterType;

        StackTrace = execution.ErrorMessage;
        ExecutionTime = DataTypeConversionManager.ConvertToTimeZoneUser(execution.ExecutionTime);
        // Formats from the raw stored time, not the converted one. The time is first written in
        // the UTC storage format and then rendered through the date-time data type; a null time
        // passes null on.
        ExecutionTimeFormatted = dataTypeConversionManager.GetStringValue(dateTimeDataType, execution.ExecutionTime?.ToString(StorageFormattingConsts.StringStorageDateTimeUtc));
    }

    #endregion
}
