/*
 * Declares three SQL parsing calls. Parsing takes a database type string and an allowStarLink flag
 * that defaults to false. ParsingTransacSql has no type argument. ParsingStoredProcedureSql
 * returns nothing and takes a stored procedure element instead.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.BLL.Services.Connectivity.SqlParser;

public interface ISqlParserService
{
    IEnumerable<ICartographyElement> Parsing(string request, string dbType, DatabaseElement databaseElement,
        bool allowStarLink = false);

    IEnumerable<ICartographyElement> ParsingTransacSql(string request, DatabaseElement databaseElement);
    
    void ParsingStoredProcedureSql(string request, StoredProcedureElement storedProcedureElement, DatabaseElement databaseElement);
}
