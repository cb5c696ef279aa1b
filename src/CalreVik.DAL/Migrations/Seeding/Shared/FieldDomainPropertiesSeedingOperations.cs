/*
 * Finds or creates the row linking a field to a value list and an optional domain. The lookup
 * matches all three of FieldId, DomainId and ValueListId, so a different domain for the same field
 * and value list produces a separate new row. A match is returned unchanged, without saving.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

/// <summary>
/// Represents a public class FieldDomainPropertiesSeedingOperations.
/// </summary>
/// <seealso cref="IFieldDomainPropertiesSeedingOperations" />
public class FieldDomainPropertiesSeedingOperations : IFieldDomainPropertiesSeedingOperations
{
    private readonly IFieldDomainPropertiesRecordRepository _fieldDomainPropertiesRepository;

    public FieldDomainPropertiesSeedingOperations(IFieldDomainPropertiesRecordRepository fieldDomainPropertiesRepository)
    {
        // A null repository fails at construction with ArgumentNullException instead of at the
        // first lookup.
        _fieldDomainPropertiesRepository = fieldDomainPropertiesRepository ?? throw new ArgumentNullException(nameof(fieldDomainPropertiesRepository));
    }
    public FieldDomainPropertiesRecord GetOrCreateFieldDomainProperties(long valueListId, long? domainId, long fieldId)
    {
        var field = _fieldDomainPropertiesRepository.GetFirst(f => f.FieldId == fieldId && f.DomainId == domainId && f.ValueListId == valueListId);
        if (field != null)
        {
            return field;
        }

        field = new FieldDomainPropertiesRecord
        {
            ValueListId = valueListId,
            FieldId = fieldId,
            DomainId = domainId
        };
        _fieldDomainPropertiesRepository.Save(field);
        return field;

    }
}
