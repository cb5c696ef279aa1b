/*
 * Describes the element kinds a database discovery can be asked for as one bit set, so several
 * kinds combine with | and are tested with HasFlag. The alias names at the end reuse the bits of
 * the kinds above and add no new kinds.
 */
using System;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

/// <summary>
/// Flags, so each kind needs its own bit.
/// </summary>
[Flags]
public enum DatabaseElementsEnum
{
    /// <summary>
    /// HasFlag(None) is true for any value, because a test for zero bits always succeeds, so None
    /// cannot be used to ask whether nothing was requested.
    /// </summary>
    None = 0,
    /// <summary>
    /// All combines every bit; a new kind must also be added here.
    /// </summary>
    All = Server | Database | Schema | Tables | Views | Functions | StoredProcedures | Columns | Synonym | DBLink |
           DataProducts|SemanticViews | CONSTRAINT | STREAMS | APIS | DATA_SHARES | Containers | Document |
           DocumentContent | DocumentObject | DocumentTotalField | DocumentVariable | PRIMARYKEY | UNIQUEKEY |
           REFERENCECONSTRAINT | CHECKCONSTRAINT | DEFAULTCONSTRAINT,
    Server = 1 << 0,
    Database = 1 << 1,
    Schema = 1 << 2,
    Tables = 1 << 3,
    Views = 1 << 4,
    Functions = 1 << 5,
    StoredProcedures = 1 << 6,
    Columns = 1 << 7,
    Synonym = 1 << 8,
    DBLink = 1 << 9,
    DataProducts = 1 << 10,
    SemanticViews = 1 << 11,
    CONSTRAINT = 1 << 12,
    STREAMS = 1 << 13,
    APIS = 1 << 14,
    DATA_SHARES = 1 << 15,
    Containers = 1 << 16,
    Document = 1 << 17,
    DocumentContent = 1 << 18,
    DocumentObject = 1 << 19,
    DocumentTotalField = 1 << 20,
    DocumentVariable = 1 << 21,
    PRIMARYKEY = 1 << 22,
    UNIQUEKEY = 1 << 23,
    REFERENCECONSTRAINT = 1 << 24,
    CHECKCONSTRAINT = 1 << 25,
    /// <summary>
    /// Bits 0 to 26 are in use, so All equals 2^27 − 1 = 134217727; a new kind up to 1 &lt;&lt; 30
    /// still leaves the value positive in an int.
    /// </summary>
    DEFAULTCONSTRAINT = 1 << 26,

    // The kinds above under the names the discovery services and connectors use.
    AllDatabases = All,
    /// <summary>
    /// Each alias shares its target's value, so Enum.ToString on such a value may return any of the
    /// names that carry it, not necessarily the one written in the code.
    /// </summary>
    Databases = Database,
    DATABASE = Database,
    DATABASES = Database,
    DatabaseProperty = Database,
    Schemata = Schema,
    SchemataL2 = Schema,
    SCHEMA = Schema,
    SCHEMAS = Schema,
    Table = Tables,
    TABLE = Tables,
    TABLES = Tables,
    View = Views,
    VIEW = Views,
    VIEWS = Views,
    /// <summary>
    /// This is the only alias that covers two kinds: HasFlag(TablesOrViewsInformation) needs both
    /// the Tables and the Views bit, so a request holding only Tables fails that test.
    /// </summary>
    TablesOrViewsInformation = Tables | Views,
    Function = Functions,
    FUNCTION = Functions,
    FUNCTIONS = Functions,
    Procedures = StoredProcedures,
    PROCEDURES = StoredProcedures,
    STORED_PROCEDURE = StoredProcedures,
    STORED_PROCEDURES = StoredProcedures,
    Column = Columns,
    COLUMN = Columns,
    COLUMNS = Columns,
    ENTITIES_COLUMNS = Columns,
    ColumnsInformation = Columns,
    ColumnOfTableView = Columns,
    Synonyms = Synonym,
    SYNONYM = Synonym,
    DB_LINKS = DBLink,
    DataProduct = DataProducts,
    DATA_PRODUCTS = DataProducts,
    SemanticView = SemanticViews,
    SEMANTIC_VIEWS = SemanticViews
}
