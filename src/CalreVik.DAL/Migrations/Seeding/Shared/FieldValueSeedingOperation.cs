/*
 * Seeds field values without duplicating them. GetOrCreateFieldValue asks GetFieldValue for a
 * record with the same metadata id, field id and exact text. Only when none matches does it build
 * one with MakeFieldValue, set the metadata id and save it. MakeFieldValue fills in the UTC
 * creation time and the creating user. For translated fields it also sets the default language id,
 * which is read from the language repository once and then kept in _defaultLanguage for the life
 * of the instance.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class FieldValueSeedingOperation : IFieldValuesSeedingOperations
{
    private readonly IFieldValuesRecordRepository _fieldValuesRecordRepository;
    private readonly ILanguagesRecordRepository _languagesRecordRepository;
    /// <summary>
    /// Cached default language id; it stays null until the first MakeFieldValue call fills it.
    /// </summary>
    private long? _defaultLanguage;
    
    public FieldValueSeedingOperation(
        IFieldValuesRecordRepository fieldValuesRecordRepository,
        ILanguagesRecordRepository languagesRecordRepository,
        IFieldSeedingOperations fieldSeedingOperations)
    {
        _fieldValuesRecordRepository = fieldValuesRecordRepository;
        _languagesRecordRepository = languagesRecordRepository;
    }

    public FieldValuesRecord GetOrCreateFieldValue(MetadataRecord metadataRecord,
        FieldsRecord field,
        string value,
        UsersRecord user)
    {
        var fieldValue = GetFieldValue (metadataRecord.MetadataId, field, value);
        if (fieldValue == null) {
            // MakeFieldValue leaves MetadataId unset, so it is assigned here before the record is
            // saved.
            fieldValue = MakeFieldValue(field, value, user);
            fieldValue.MetadataId = metadataRecord.MetadataId;
            _fieldValuesRecordRepository.Save(fieldValue);
        }

        return fieldValue;
    }

    public FieldValuesRecord MakeFieldValue(FieldsRecord field, string value,
        UsersRecord user)
    {
        // The repository is asked for the default language only once per instance; later calls
        // reuse the cached id.
        if (!_defaultLanguage.HasValue)
        {
            _defaultLanguage = _languagesRecordRepository.GetDefaultLanguage().LanguageId;
        }
        // Untranslated fields get a null LanguageId and translated ones the cached default; the
        // full-text value is the raw value as given.
        var fieldValue = new FieldValuesRecord       {
            FieldId = field.FieldId,
            Value = value,
            CreationTime = DateTime.UtcNow,
            CreationUserId = user.UserId,
            LanguageId = !field.IsTranslated ? null : _defaultLanguage,
            FullTextComputedValue = value
        };
        return fieldValue;
    }
    
    public FieldValuesRecord GetFieldValue(long metadataInstanceId,
        FieldsRecord field,
        string value)
    {
        // The three conditions must all hold, so the same text under another field or another
        // metadata id counts as a different value and leads to a new record.
        return _fieldValuesRecordRepository.GetFirst (f =>
            f.MetadataId == metadataInstanceId  &&
            f.FieldId == field.FieldId          &&
            f.Value == value
        );
    }
}
