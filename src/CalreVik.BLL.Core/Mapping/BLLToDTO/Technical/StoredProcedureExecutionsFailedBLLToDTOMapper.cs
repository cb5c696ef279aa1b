/*
 * Converts records of failed stored procedure executions between the
 * StoredProcedureExecutionFailed entity and StoredProcedureExecutionsFailedDTO; note that the two
 * type names differ in plural form. Map and ReverseMap create an empty target and delegate to the
 * ToInstance methods, which copy the same twelve properties in each direction. These are the
 * schema and procedure name; the parameter name, value and type; the execution time and error
 * message; and the catch-up and deletion audit fields.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.DTO.Technical;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Technical
{
    public class StoredProcedureExecutionsFailedBLLToDTOMapper : BaseMapper<StoredProcedureExecutionFailed, StoredProcedureExecutionsFailedDTO>
    {
        public override StoredProcedureExecutionsFailedDTO Map(StoredProcedureExecutionFailed source)
        {
            var target = new StoredProcedureExecutionsFailedDTO();

            MapToInstance(source, target);

            return target;
        }

        public override StoredProcedureExecutionFailed ReverseMap(StoredProcedureExecutionsFailedDTO source)
        {
            var target = new StoredProcedureExecutionFailed();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(StoredProcedureExecutionFailed source, StoredProcedureExecutionsFailedDTO target)
        {
            // Schema, procedure and parameter data are copied untouched; nothing here formats or
            // validates the error message or the parameter value.
            target.Id = source.Id;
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

        public override void ReverseMapToInstance(StoredProcedureExecutionsFailedDTO source, StoredProcedureExecutionFailed target)
        {
            target.Id = source.Id;
            target.Schema = source.Schema;
            target.StoredProcedure = source.StoredProcedure;
            target.ParameterName = source.ParameterName;
            target.Parameter = source.Parameter;
            target.ParameterType = source.ParameterType;
            target.ExecutionTime = source.ExecutionTime;
            target.ErrorMessage = source.ErrorMessage;

            // The catch-up and deletion pairs are copied as they are, so an entity updated from a
            // DTO takes the DTO's values even when they are empty.
            target.CatchUpTime = source.CatchUpTime;
            target.CatchUpUserId = source.CatchUpUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

    }
}
