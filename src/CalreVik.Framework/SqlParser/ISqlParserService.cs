/*
 * Contract for parsing SQL text into cartography elements tied to a database element. One method
 * takes the database type, one handles Transact-SQL, and one works on a given stored-procedure
 * element and returns nothing.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using System.Collections.Generic;

namespace CalreVik.Framework.SqlParser
{
    public interface ISqlParserService
    {
        IEnumerable<ICartographyElement> Parsing(string request, string dbType, DatabaseElement databaseElement);
        IEnumerable<ICartographyElement> ParsingTransacSql(string request, DatabaseElement databaseElement);
        void ParsingStoredProcedureSql(string request, StoredProcedureElement storedProcedureElement, DatabaseElement databaseElement);
    }
}
