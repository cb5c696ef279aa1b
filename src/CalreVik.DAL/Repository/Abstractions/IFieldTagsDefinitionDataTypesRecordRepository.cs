/*
 * Repository contract for records pairing field tag definitions with data types: shared read and
 * create/update operations plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IFieldTagsDefinitionDataTypesRecordRepository : IReadDataRepository<FieldTagsDefinitionDataTypesRecord>, ICreateUpdateDataRepository<FieldTagsDefinitionDataTypesRecord>
{
    FieldTagsDefinitionDataTypesRecord GetById(long id);
}
