using System;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

/// <summary>
/// Flags, so each kind needs its own bit.
/// </summary>
[Flags]
public enum DatabaseElementsEnum
{
    None = 0,
    /// <summary>
    /// All combines every bit; a new kind must also be added here.
    /// </summary>
    All = Server | Database | Schema | Tables | Views | Functions | StoredProcedures | Columns | Synonym | DBLink |
           DataProducts|SemanticViews,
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
    SemanticViews = 1 << 11
}
