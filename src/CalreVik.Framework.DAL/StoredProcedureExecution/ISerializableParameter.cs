namespace CalreVik.Framework.DAL.StoredProcedureExecution
{
    /// <summary>
    /// Parameter object handed to a stored procedure as one serialized (JSON) string.
    /// </summary>
    public interface ISerializableParameter
    {
        string GetSerializedParameters();
    }
}
