/*
 * Holds shared string keys and regular expressions that pull server, database, schema, table, file
 * and sheet names out of Power Query source expression text.
 */
namespace CalreVik.Connectivity.PowerBI;

public static class PBIConsts
{
    // Partition source keys
    public const string ExcelKey = "Excel.Workbook";
    
    // DataSource key
    public const string FileNameKey = "FileName";
    public const string SheetNameKey = "SheetName";

    // RegEx key
    public const string ServerNameGroupKey = "ServerName";
    public const string DatabaseNameGroupKey = "DatabaseName";
    public const string SchemaNameGroupKey = "SchemaName";
    public const string TableNameGroupKey = "TableName";
    public const string TechnologyGroupKey = "Technology";

    // Regex to validate Query% Capture groups
    public static readonly System.Text.RegularExpressions.Regex DataBaseSchemaTableRegex = new(@"#""(?<DatabaseName>[^""]*)""{\[Schema\s*=\s*""(?<SchemaName>[^""]*)"",Item=""(?<TableName>[^""]*)""");
    public static readonly System.Text.RegularExpressions.Regex SchemaTableRegex = new(@"Schema\s*=\s*""(?<SchemaName>[^""]*)"",Item=""(?<TableName>[^""]*)""");
    /// <summary>
    /// Given Sql.Database("srv,1433", "db") it captures Sql, srv and db: the server group stops at
    /// a comma, so a port stays out of it.
    /// </summary>
    public static readonly System.Text.RegularExpressions.Regex ServerBaseRegex = new (@"(?<Technology>\w+)\.Database(s)?\(""(?<ServerName>[^"",]*)[^""]*""[^""]+""(?<DatabaseName>[^""]*)""");
    public static readonly System.Text.RegularExpressions.Regex OdbcServerBaseRegex = new (@"(?<Technology>\w+).Contents?\(""(?<ServerName>[^"",]*)""[^""]+""(?<DatabaseName>[^""]*)""");
    /// <summary>
    /// Each of these three patterns matches one navigation step and tells table, schema and
    /// database apart only by the Kind value.
    /// </summary>
    public static readonly System.Text.RegularExpressions.Regex OdbcTableRegex = new(@"Source{\[Name=""(?<TableName>[^""]*)""\s*,\s*Kind=""Table""\]}");
    public static readonly System.Text.RegularExpressions.Regex OdbcSchemaRegex = new(@"Source{\[Name=""(?<SchemaName>[^""]*)""\s*,\s*Kind=""Schema""\]}");
    public static readonly System.Text.RegularExpressions.Regex OdbcDatabaseRegex = new(@"Source{\[Name=""(?<DatabaseName>[^""]*)""\s*,\s*Kind=""Database""\]}");
    /// <summary>
    /// Captures the quoted text inside Web.Contents as the file name.
    /// </summary>
    public static readonly System.Text.RegularExpressions.Regex ExcelServerBaseRegex = new (@"Excel\.Workbook\(Web\.Contents\(""(?<FileName>[^""]+)""[^)]*\)[^)]*\)");
    public static readonly System.Text.RegularExpressions.Regex ExcelSheetRegex = new (@"Source{\[\s*Item\s*=\s*""(?<SheetName>[^""]+)""\s*,\s*Kind\s*=\s*""Sheet""\s*\]\}");
    public static readonly string RenameColumnExpressionKey = "RenameColumns";
    public static readonly string TransformColumnsExpressionKey = "TransformColumns";
    public static readonly string AddColumnExpressionKey = "AddColumn";
    public static readonly string SelectRowsExpressionKey = "SelectRows";
    
    public static readonly string CalculatedColumnType = "Calculated";
    public static readonly string SemanticLayerObjectTypeMeasure = "Mesure";
}
