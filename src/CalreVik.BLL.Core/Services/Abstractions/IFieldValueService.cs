/*
 * Declares reads, saves and physical deletes for FieldValue records, including a bulk save with
 * commit and uncrossed-table options.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IFieldValueService
{
    IEnumerable<FieldValue> GetAll();
    /// <summary>
    /// allowNonExisting defaults to false here, while the list lookups below default it to true.
    /// </summary>
    FieldValue GetById(long id, bool allowNonExisting = false);

    IEnumerable<FieldValue> GetByFieldId(long fieldId, bool allowNonExisting = true);

    /// <summary>
    /// allowDeleted and allowNonExisting both default to true.
    /// </summary>
    IEnumerable<FieldValue> GetByScheduleExecutionIds(List<long?> scheduleExecutionIds, bool allowDeleted = true,
        bool allowNonExisting = true);

    void Save(FieldValue fieldValue);
    void SaveList(IList<FieldValue> fieldValues);
    /// <summary>
    /// commit and updateUncrossedTable default to true; callers batching several saves can pass
    /// false to defer either.
    /// </summary>
    void BulkSaveList(IList<FieldValue> fieldValues, bool commit = true, bool updateUncrossedTable = true);
    void DeletePhysical(FieldValue fieldValue);
    void DeleteListPhysical(IList<FieldValue> fieldValues);
}
