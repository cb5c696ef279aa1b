/*
 * Converts logged failures of stored procedure runs between StoredProcedureExecutionsFailedRecord
 * and StoredProcedureExecutionFailed. Map and ReverseMap each build an empty target and let the
 * ToInstance methods copy the fields. Both directions copy the same columns one to one: the call
 * itself (schema, procedure, parameter name, value and type), the error text, the catch-up markers
 * and the delete markers. Neither direction stamps times or users.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Technical
{
  public class StoredProcedureExecutionsFailedRecordDALToBLLMapper : BaseMapper<StoredProcedureExecutionsFailedRecord, StoredProcedureExecutionFailed>
  {
    public StoredProcedureExecutionsFailedRecordDALToBLLMapper()
    {
    }

    public override StoredProcedureExecutionFailed Map(StoredProcedureExecutionsFailedRecord source)
    {
      var target = new StoredProcedureExecutionFailed();

      MapToInstance(source, target);

      return target;
    }

    public override StoredProcedureExecutionsFailedRecord ReverseMap(StoredProcedureExecutionFailed source)
    {
      var target = new StoredProcedureExecutionsFailedRecord();

      ReverseMapToInstance(source, target);

      return target;
    }

    public override void MapToInstance(StoredProcedureExecutionsFailedRecord source, StoredProcedureExecutionFailed target)
    {
      // Reading copies the key every time, while writing copies it only when the entity has one.
      target.Id = source.StoredProcedureExecutionsFailedId;
      target.Schema = source.Schema;
      target.StoredProcedure = source.StoredProcedure;
      target.ParameterName = source.ParameterName;
      target.Parameter = source.Parameter;
      target.ParameterType = source.ParameterType;
      target.ExecutionTime = source.ExecutionTime;
      target.ErrorMessage = source.ErrorMessage;
      target.CatchUpTime = source.CatchUpTime;
      target.CatchUpUserId = source.CatchUpUserId;
      target.DeleteTime = source.DeleteTime;
      target.DeleteUserId = source.DeleteUserId;
    }

    public override void ReverseMapToInstance(StoredProcedureExecutionFailed source, StoredProcedureExecutionsFailedRecord target)
    {
      // An entity with no Id leaves the record's key as it was.
      if (source.Id.HasValue)
      {
        target.StoredProcedureExecutionsFailedId = source.Id.Value;
      }

      target.Schema = source.Schema;
      target.StoredProcedure = source.StoredProcedure;
      target.ParameterName = source.ParameterName;
      target.Parameter = source.Parameter;
      target.ParameterType = source.ParameterType;
      // ExecutionTime is the only required value on the way back, since a null makes .Value throw
      // InvalidOperationException; the catch-up and delete fields may stay null.
      target.ExecutionTime = source.ExecutionTime!.Value;
      target.ErrorMessage = source.ErrorMessage;
      target.CatchUpTime = source.CatchUpTime;
      target.CatchUpUserId = source.CatchUpUserId;
      target.DeleteTime = source.DeleteTime;
      target.DeleteUserId = source.DeleteUserId;
    }
  }
}
