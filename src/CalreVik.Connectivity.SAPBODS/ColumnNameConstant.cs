/*
 * Column names as uppercase string constants; the values match the aliases, such as ID, NAME and
 * USAGE, that the parent-child query selects and then reads back by name.
 */
namespace CalreVik.connectivity.SAPBODS;

public static class ColumnNameConstant
{
    public const string Id = "ID";
    public const string Name = "NAME";
    public const string Comments = "COMMENTS";
    public const string ObjectKey = "OBJECT_KEY";
    public const string Type = "TYPE";
    public const string Usage = "USAGE";
    public const string Ds = "DS";
    public const string Owner  = "OWNER";
    public const string DataStoreId = "DATASTORE_ID";
    public const string DataStoreName = "DATASTORE_NAME";
    public const string  ProjectId = "PROJECT_ID";
    public const string ProjectName = "PROJECT_NAME";
    public const string JobId = "JOB_ID";
}
