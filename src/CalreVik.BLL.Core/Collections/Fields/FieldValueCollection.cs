/*
 * Keeps the field values of one parent object in a dictionary keyed by field id, records
 * additions, language changes and soft deletions so a later save can act on them, and caches
 * values derived from them such as main label, name, flags, icons and value-list choices. The
 * constructor resolves services from the container and reads the label separator setting once;
 * Initialize then binds the parent and loads the stored values. Reads go through GetFieldValue or
 * GetFieldValues, which filter each field's list by deletion state and language. Writes go through
 * AddOrUpdate, UpdateLanguage or RemoveValue, and each of them calls ClearQuickAccess so the
 * cached getters recompute from the new state. Nearly all dictionary access runs under
 * _dictionaryLock.
 */
using System.Runtime.CompilerServices;
using Autofac;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Settings;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using NLog;

namespace CalreVik.BLL.Core.Collections.Fields;

/// <summary>
/// Call Initialize before any quick-access getter. Those getters read the parent's
/// FieldAssociableElement through the null-forgiving operator and do not check that a parent is
/// bound.
/// </summary>
public class FieldValueCollection
{
    /// <summary>
    /// Finds the named fields of the parent's element type, such as the main label, description,
    /// name, uid, qualification and domain fields, and fields looked up by key.
    /// </summary>
    private readonly IFieldService _fieldService;
    private readonly ILanguageService _languageService;

    // Quick Access to commons values
    private readonly ISettingDefinition _settingDefinitionSeparator;
    /// <summary>
    /// Application-level separator for main labels. When it is null, GetMainLabelFieldValue uses
    /// the default value of _settingDefinitionSeparator instead.
    /// </summary>
    private readonly ApplicationSetting? _separatorValue;
    /// <summary>
    /// Null until Initialize runs. While it is null, Add checks the field's element type against
    /// the constructor element instead of checking the parent id.
    /// </summary>
    private IWithFieldValues? _associatedParent;

    /// <summary>
    /// Turns the ranking and tool technology ids, which are parsed from field values, into
    /// ValueListChoice objects with picture paths and labels.
    /// </summary>
    private IValueListChoiceService _valueListChoiceService;

    #region External Dependencies

    /// <summary>
    /// Optional element given to the constructor. When it is set, it wins over the parent's element
    /// in FieldAssociableElement() and is the element Add compares against before a parent is
    /// bound.
    /// </summary>
    private readonly FieldAssociableElement? _fieldAssociableElement;

    public FieldAssociableElement FieldAssociableElement()
    {
        // Resolution order: the constructor element first, then the bound parent's element. An
        // exception is thrown when neither is available.
        return _fieldAssociableElement ?? _associatedParent.FieldAssociableElement ?? throw new NullReferenceException("Unable to resolve FieldAssociableElement");
    }

    #endregion

    /// <summary>
    /// Each list holds every value of one field: active, soft-deleted or historized, and one entry
    /// per language for translated fields. Initialize puts the deleted entries of each list first,
    /// and Add appends new entries at the end.
    /// </summary>
    private Dictionary<long, List<FieldValue>> _fieldValueDictionary;
    /// <summary>
    /// Quick-access cache. Null means "not computed yet", and ClearQuickAccess sets these fields
    /// back to null after each mutation.
    /// </summary>
    private long? _domainIdValue;
    private string? _nameValue;
    private string? _mainLabelValue;
    private string? _uidValue;

    private string? _qualificationValue;
    private bool? _personalData;
    private string? _personalDataIcon;
    private bool? _kpiData;
    private string? _kpiIcon;
    private bool? _referenceData;
    private string? _referenceDataIcon;
    private string? _rankingIcon;
    private ValueListChoice? _ranking;

    private string? _toolTechnologyIcon;
    private string? _toolTechnologyLabel;
    private long? _rankingId;
    private long? _toolTechnologyId;
    private ValueListChoice? _toolTechnologyValueListChoice;

    private string? _descriptionValue;
    private long? _nameValueLanguageId;
    private long? _mainLabelValueLanguageId;
    private long? _descriptionValueLanguageId;
    /// <summary>
    /// Update status folded by AddOrUpdate through Math.Max over the enum's numeric order.
    /// ClearQuickAccess resets it to NoChangeDetected.
    /// </summary>
    private FieldValueUpdateStatus _updateStatus = FieldValueUpdateStatus.NoChangeDetected;
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Guards the dictionary and the lists inside it. C# lock is reentrant on the same thread, so
    /// nested calls such as AddOrUpdate → GetFieldValues → GetValuesForField do not block each
    /// other.
    /// </summary>
    private readonly object _dictionaryLock = new();
    /// <summary>
    /// Decides whether an incoming value matches the current one. When it does, AddOrUpdate returns
    /// NoChangeDetected and leaves the collection untouched.
    /// </summary>
    private readonly FieldValueValueEqualityComparer _valueEqualityComparer = new();

    // To manage improve performances computation methods of main label, this variable help us to handle mutiple call of this method
    private readonly object _mainLabelComputationLocker = new();

    #region Initialize

    /// <summary>
    /// Only fieldService can be supplied. Every other service is resolved from
    /// DependencyLocator.Container, so the container must be configured before any collection is
    /// built. The separator definition and value are read once per instance and never refreshed.
    /// </summary>
    public FieldValueCollection(IFieldService fieldService, FieldAssociableElement? fieldAssociableElement = null)
    {
        // Resolve Dependencies
        _fieldService = fieldService ?? DependencyLocator.Container.Resolve<IFieldService>();
        _languageService = DependencyLocator.Container.Resolve<ILanguageService>();
        _valueListChoiceService = DependencyLocator.Container.Resolve<IValueListChoiceService>();
        var settingDefinitionService = DependencyLocator.Container.Resolve<ISettingDefinitionService>();
        var settingUsageService = DependencyLocator.Container.Resolve<ISettingUsageService>();
        var applicationSettingService = DependencyLocator.Container.Resolve<IApplicationSettingService>();

        // Dependencies
        _fieldAssociableElement = fieldAssociableElement;

        // Create a empty dictionary
        _fieldValueDictionary = new();

        // quick access its values
        var applicationSettingUsage = settingUsageService.GetByName("ApplicationSettings");
        _settingDefinitionSeparator = settingDefinitionService.GetByKey("Separator_Labels", applicationSettingUsage);
        _separatorValue = applicationSettingService.GetByKey("Separator_Labels", true);
    }

    /// <summary>
    /// Passing null values binds the parent and keeps the current content. Passing values replaces
    /// the whole dictionary with them.
    /// </summary>
    public void Initialize(IWithFieldValues associatedParent, IEnumerable<FieldValue>? values = null)
    {
        _associatedParent = associatedParent ?? throw new ArgumentNullException(nameof(associatedParent));

        // Load data
        if (values != null)
        {
            lock (_dictionaryLock)
            {
                var valueList = values.ToList();
                // Pointing each loaded value back at the parent lets later Add calls compare
                // AssociatedObjectId with the parent id.
                valueList.ForEach(fv => fv.AssociatedObject = associatedParent);

                // Grouping uses FieldId!.Value, so a loaded value without a field id throws here.
                // OrderBy(!IsDeleted) sorts false before true, so deleted entries come first.
                // Example: field 7 loaded as [active A, deleted B] is stored as [B, A].
                _fieldValueDictionary = valueList
                    .ToLookup(k => k.FieldId!.Value, v => v)
                    .ToDictionary(k => k.Key, v => v.OrderBy(fv=>!fv.IsDeleted).ToList());
            }
        }
    }

    #endregion

    #region OneAccess to FieldValations

    /// <summary>
    /// Every call to ClearQuickAccess resets this to NoChangeDetected. AddOrUpdate stores its own
    /// result after its reset, so the value is the last AddOrUpdate result unless a later
    /// RemoveValue or UpdateLanguage reset it.
    /// </summary>
    public FieldValueUpdateStatus GetStatus()
    {
        return _updateStatus;
    }

    #region Access : Values

    /// <summary>
    /// Reads the active value for the given language and converts it to a struct. A missing or
    /// empty value gives null for the types listed in GetValueAs.
    /// </summary>
    public TOut? GetValueOfActiveFieldValueAs<TOut>(IField field, long? language = null, bool allowMissing = false) where TOut : struct
    {
        var fv = GetActiveFieldValue(field, language, allowMissing);
        return GetValueAs<TOut>(fv);
    }

    /// <summary>
    /// Same as the method above, but reads the entry that carries the given deletion id, or an
    /// active entry, so that historized state can be read back.
    /// </summary>
    public TOut? GetValueOfActiveFieldValueBeforeDeletionAs<TOut>(IField field, long deletionId, long? language = null) where TOut : struct
    {
        var fv = GetActiveFieldValueBeforeDeletion(field, deletionId, language);
        return GetValueAs<TOut>(fv);
    }

    /// <summary>
    /// For DateTime, TimeSpan, double, long and bool, a missing or empty value returns null before
    /// any conversion is tried. For other struct types, an empty value is passed on to
    /// FieldValue.GetValueAs, while a missing one yields null through ?.
    /// </summary>
    private TOut? GetValueAs<TOut>(FieldValue? fieldValue) where TOut : struct
    {
        if (fieldValue == null || string.IsNullOrEmpty(fieldValue.Value))
        {
            if (typeof(TOut) == typeof(DateTime) ||
                typeof(TOut) == typeof(TimeSpan) ||
                typeof(TOut) == typeof(double) ||
                typeof(TOut) == typeof(long) ||
                typeof(TOut) == typeof(bool))
            {
                return null;
            }
        }

        return fieldValue?.GetValueAs<TOut>(true);
    }

    #endregion
    #region Access : Field
    
    /// <summary>
    /// When a distinct fallback language is given, the first lookup is made tolerant (allowMissing
    /// | useFallback) so a miss falls through to the fallback. Only the second lookup honours the
    /// caller's allowMissing. Example: language 2, fallback 1, allowMissing false: language 2 is
    /// missing so null comes back, then language 1 is tried and throws if it is also missing.
    /// </summary>
    public FieldValue? GetActiveFieldValueWithFallbackLanguage(IField field, long? language = null, long? fallbackLanguage = null, bool allowMissing = false)
    {
        var useFallback = fallbackLanguage != null && fallbackLanguage != language;
        var fieldValue = GetActiveFieldValue(field, language, allowMissing | useFallback);
        if (fieldValue == null && useFallback) //if not finded with language, find with fallback language
            fieldValue = GetActiveFieldValue(field, fallbackLanguage, allowMissing);

        return fieldValue;
    }

    /// <summary>
    /// Never throws on a missing value, because GetActiveFieldValueBeforeDeletion always passes
    /// allowMissing true. The fallback language is tried only when it differs from language.
    /// </summary>
    public FieldValue? GetActiveFieldValueBeforeDeletionWithFallbackLanguage(IField field, long deletionId, long? language = null, long? fallbackLanguage = null)
    {
        var fieldValue = GetActiveFieldValueBeforeDeletion(field, deletionId, language);
        if (fieldValue == null && fallbackLanguage != null && fallbackLanguage != language)
            fieldValue = GetActiveFieldValueBeforeDeletion(field, deletionId, fallbackLanguage);
        return fieldValue;
    }
    
    public FieldValue? GetActiveFieldValue(IField field, long? language = null, bool allowMissing = false)
    {
        return GetFieldValue(field, language, allowMissing, null);
    }

    public FieldValue? GetActiveFieldValueBeforeDeletion(IField field, long deletionId, long? language = null)
    {
        return GetFieldValue(field, language, true, deletionId);
    }
    
    /// <summary>
    /// The predicate reads as (deletionId matches) OR (not deleted), because &amp;&amp; binds
    /// tighter than ||. Since Initialize puts deleted entries first, a historized entry with the
    /// requested deletion id wins over the active one. For translated fields the language must be
    /// non-null or GetValueOrThrow throws, while non-translated fields ignore the language. A
    /// MissingElementException is thrown only when nothing matches and allowMissing is false.
    /// </summary>
    private FieldValue? GetFieldValue(IField field, long? language, bool allowMissing, long? deletionId)
    {
        lock (_dictionaryLock)
        {
            var fieldValue = GetValuesForField(field).FirstOrDefault(fv =>
            {
                if (deletionId != null && fv.DeletionId == deletionId || !fv.IsDeleted)
                {
                    if (fv.Field!.IsTranslated)
                    {
                        return fv.LanguageId == language.GetValueOrThrow(
                            "Language must be specified to be able to retrieve values for translated fields");
                    }

                    return true;
                }

                return false;
            });

            if (fieldValue == null && !allowMissing)
                throw new MissingElementException("Multiple", typeof(Field),
                    $"Unable to find fieldValue of type {typeof(FieldValue).Name} with key {field.Id} and other constrains");

            return fieldValue;
        }
    }

    #endregion
    #region Access : element

    /// <summary>
    /// AddOrUpdate passes a FieldValue here as the element. Entries are filtered by FieldId, by
    /// deletion state unless allowDeleted, and by LanguageId for translated fields. The result is
    /// ordered newest CreationTime first and materialized, so callers can enumerate it outside the
    /// lock. It throws when the result is empty unless allowMissing is set.
    /// </summary>
    public IEnumerable<FieldValue> GetFieldValues(IFieldValueAssociatedElement element, bool allowDeleted = false, bool allowMissing = false)
    {
        lock (_dictionaryLock)
        {
            IEnumerable<FieldValue> fieldValues;

            var field = element.Field ?? throw new NullReferenceException(nameof(element.Field));
            var values = GetValuesForField(field);
            if (values.Any())
            {
                // Builds the filter step by step: PredicateBuilderFunc starts with the field-id
                // test and each And adds one more condition.
                var func = PredicateBuilderFunc.New<FieldValue>(fv => fv.FieldId == element.FieldId);
                if (!allowDeleted)
                    func = func.And(fv => !fv.IsDeleted);

                if (field.IsTranslated)
                    func = func.And(fv => fv.LanguageId == element.LanguageId);

                fieldValues = values
                    .Where(func)
                    .OrderByDescending(o => o.CreationTime)
                    .ToList();
            }
            else
            {
                fieldValues = new List<FieldValue>();
            }

            // The missing check also applies when the field has entries but none pass the filters,
            // such as only deleted entries while allowDeleted is false.
            if (!fieldValues.Any() && !allowMissing)
                throw new MissingElementException(element.Field.Id, typeof(Field),
                    $"Unable to find fieldValue for field {field.PrintableIdentifier} with required criteria");

            return fieldValues;
        }
    }
    
    #endregion
    
    // Use cases :
    // After save
    // Create a new associated object : we must change its id to be able to create new value

    internal void UnloadFieldValues()
    {
        // Drops every value. Cached quick-access values and the update status are left as they
        // are.
        _fieldValueDictionary.Clear();
    }

    // This method allow to test if a field value will change, while permitting its callers to use specific values/language filters
    public bool HasChanged(IField field, long? language, string? newValue)
    {
        lock (_dictionaryLock)
        {
            // NOTE : will throw if language is not set and criteria for translated field, use optionnal parameters to avoid this.
            var fieldValue = GetActiveFieldValue(field, language, true);

            if (fieldValue == null)
                return true;
            return fieldValue.Value != newValue;
        }
    }

    #region Computed Properties

    /// <summary>
    /// Each count rebuilds the GetList query and walks every list in the dictionary.
    /// </summary>
    public int CountAll => GetList().Count();
    public int CountActive => GetList(FieldValuesFilterEnum.OnlyActive).Count();
    public int CountDeleted => GetList(FieldValuesFilterEnum.OnlyDeleted).Count();

    // NOTE : ActiveInDB should be fasted than ActiveAndDeleted... to review if comparison fasten the API!
    public int CountActiveInBase => GetList().Count(PersistedActiveFilter);

    #endregion

    /// <summary>
    /// An empty fieldIds list means no field filter, so every active value is used for the language
    /// selection.
    /// </summary>
    public IEnumerable<FieldValue> GetListForLanguageAndFieldIds(List<long> fieldIds,long languageId, long fallbackLanguageId)
    {
        var fieldValuesActive = GetList(FieldValuesFilterEnum.OnlyActive);
        if (fieldIds.Any())
        {
            fieldValuesActive = fieldValuesActive.Where(fv => fieldIds.Contains(fv.FieldId!.Value));
        }

        return GetListForLanguageOrFallBackLanguageFromFieldValueList(fieldValuesActive, languageId, fallbackLanguageId);
    }

    public IEnumerable<FieldValue> GetListForLanguage(long languageId, long fallbackLanguageId)
    {
        var fieldValuesActive = GetList(FieldValuesFilterEnum.OnlyActive);
        return GetListForLanguageOrFallBackLanguageFromFieldValueList(fieldValuesActive, languageId,
            fallbackLanguageId);
    }

    /// <summary>
    /// Within each field group, the first value in the requested language or with no language (a
    /// non-translated field) wins. Failing that, the fallback-language value is used, and fields
    /// with neither are left out. Example: field 5 has values in languages 3 and 1; asking for 2
    /// with fallback 1 returns the language 1 value.
    /// </summary>
    private IEnumerable<FieldValue> GetListForLanguageOrFallBackLanguageFromFieldValueList(IEnumerable<FieldValue> fieldValuesActive, long languageId,  long fallbackLanguageId)
    {
        var fieldValues = new List<FieldValue>();
       
        foreach (var item in fieldValuesActive.GroupBy(fv => fv.FieldId))
        {
            var listFieldValueGrouped = item.ToList();
            var fieldValue = listFieldValueGrouped
                .FirstOrDefault(fv => fv.LanguageId == languageId ||
                                      fv.LanguageId == null);
            if (fieldValue == null)
            {
                fieldValue =
                    listFieldValueGrouped.FirstOrDefault(fv => fv.LanguageId == fallbackLanguageId); // try fall back
            } 

            if (fieldValue != null)
            {
                fieldValues.Add(fieldValue);
            }
        }

        return fieldValues;
    }

    /// <summary>
    /// Flags combine as successive AND filters, so OnlyActive | OnlyDeleted yields nothing. The
    /// method returns a deferred query: the filters run when the caller enumerates it, not while
    /// the lock is held.
    /// </summary>
    public IEnumerable<FieldValue> GetList(FieldValuesFilterEnum filterEnum = FieldValuesFilterEnum.All)
    {
        lock (_dictionaryLock)
        {
            IEnumerable<FieldValue> q = _fieldValueDictionary.SelectMany(f => f.Value).AsEnumerable();
            if (filterEnum.HasFlag(FieldValuesFilterEnum.OnlyInDB))
                q = q.Where(fv => !fv.IsNew);

            if (filterEnum.HasFlag(FieldValuesFilterEnum.OnlyActive))
                q = q.Where(fv => !fv.IsDeleted);

            if (filterEnum.HasFlag(FieldValuesFilterEnum.OnlyDeleted))
                q = q.Where(fv => fv.IsDeleted);

            if (filterEnum.HasFlag(FieldValuesFilterEnum.NotReadOnly))
                q = q.Where(fv => fv.Field.IsEditable);

            if (filterEnum.HasFlag(FieldValuesFilterEnum.NotEmpty))
                q = q.Where(fv => !string.IsNullOrEmpty(fv.Value));

            // Keeps entries with any pending change marker: new, deletion scheduled for the next
            // save, language changed, restored or technical update.
            if (filterEnum.HasFlag(FieldValuesFilterEnum.OnlyAddedAndModified))
                q = q.Where(fv => fv.IsNew || fv.DeleteAtNextSave || fv.LanguageIdUpdated ||
                                  fv.Restored||fv.TechnicalUpdate);

            // Entries with a value are always kept. Empty entries are kept only when scheduled for
            // deletion, restored or technically updated. The exception is a new entry whose field
            // also has a deleted entry, which is kept even when empty. Example: a new empty value
            // for field 4, next to a deleted older value of field 4, is kept.
            if (filterEnum.HasFlag(FieldValuesFilterEnum.OnlyModified))
            {
                // Scanned again for each candidate entry, so the cost grows with the number of
                // entries times the number of deleted entries.
                var deletedValues = _fieldValueDictionary.SelectMany(f => f.Value).Where(fv => fv.IsDeleted).AsEnumerable();

                q = q.Where(fv =>
                {
                    if (!fv.IsNew || !deletedValues.Any(fvDeleted => fv.FieldId == fvDeleted.FieldId))
                    {
                        if (string.IsNullOrEmpty(fv.Value) && !fv.DeleteAtNextSave && !fv.Restored)
                        {
                            return fv.TechnicalUpdate;
                        }
                    }

                    return true;
                });
            }

            return q;
        }
    }

    #endregion

    #region Modify with procossing context

    /// <summary>
    /// A deletion id on the incoming value widens the search to deleted entries. The incoming value
    /// is compared with the newest matching entry only. If they are equal, nothing changes.
    /// Otherwise every matching entry goes through RemoveValue: new ones leave the list, stored
    /// active ones are soft-deleted and already deleted ones get a technical update. After that the
    /// incoming value is appended.
    /// </summary>
    public FieldValueUpdateStatus AddOrUpdate(FieldValue fieldValue, long? actingUserId = null)
    {
        lock (_dictionaryLock)
        {
            var includeDeleted = fieldValue.DeletionId != null;
            var existingValues = GetFieldValues(fieldValue, includeDeleted, true).ToList();

            // Test if value will change

            if (existingValues.Any() && _valueEqualityComparer.Equals(fieldValue, existingValues.FirstOrDefault()))
                return FieldValueUpdateStatus.NoChangeDetected;

            RemoveOrHistorizeValues(existingValues, actingUserId); // Value changed, we must
                                                                   // remove existing values (in terms of objects: mark the value to be deleted/historized at next save context)

            Add(fieldValue);

            ClearQuickAccess();

            // Compute simple state : update or creation for processing context
            // Given value is not in the list, if the list is empty it represent a creation (empty collection) else an update, even if value is null (soft delete)
            var updateStatus = existingValues.Any()
                ? FieldValueUpdateStatus.Modified
                : string.IsNullOrWhiteSpace(fieldValue.Value)
                    ? FieldValueUpdateStatus.RemovedOrNoValue
                    : FieldValueUpdateStatus.Added;

            // We compute the max of all status based on hierachy established by enum values
            _updateStatus = (FieldValueUpdateStatus)Math.Max((int)_updateStatus, (int)updateStatus);

            return updateStatus;
        }
    }

    // Common use case
    public FieldValueUpdateStatus UpdateLanguage(Field field, Language? language)
    {
        lock (_dictionaryLock)
        {
            List<FieldValue> modifiedValues;
            var defaultLanguageValues = new List<FieldValue>();
            if (language == null) //Mandatory field for all language
            {
                var defaultLanguageId = _languageService.GetDefaultLanguageId();

                var valuesForField = GetList(FieldValuesFilterEnum.All)
                    .Where(fv => fv.FieldId == field.Id && !fv.IsDeleted).ToList();
                modifiedValues = valuesForField.Where(fv => fv.LanguageId == defaultLanguageId).ToList();
                defaultLanguageValues = valuesForField.Where(fv => fv.LanguageId != defaultLanguageId).ToList();
            }
            else
            {
                modifiedValues = GetList(FieldValuesFilterEnum.All)
                    .Where(fv => fv.FieldId == field.Id && !fv.IsDeleted).ToList();
            }

            if (modifiedValues.Any() || defaultLanguageValues.Any())
            {
                // Reports the case where more than one value is retagged, since each of them ends
                // up with the same language.
                if (modifiedValues.Count > 1)
                {
                    Logger.Warn($"Multiple values are found for the Field {field.Id} on metadataId {modifiedValues.First().MetadataId}");
                }
                foreach (var fv in modifiedValues)
                {
                    // LanguageIdUpdated puts the entry in the OnlyAddedAndModified filter, so the
                    // change is picked up at the next save.
                    fv.LanguageIdUpdated = true;
                    fv.LanguageId = language?.Id;
                }
                foreach (var fv in defaultLanguageValues)
                {
                    fv.MarkForDeletion();
                }
                
                ClearQuickAccess();
                return FieldValueUpdateStatus.LanguageIdModified;
            }

            return FieldValueUpdateStatus.NoChangeDetected;
        }
    }

    /// <summary>
    /// A new value found under its field key is simply taken out of the list, because it was never
    /// stored. Everything else is kept and flagged: an active value is soft-deleted with the acting
    /// user, and an already deleted value gets a technical update. A new value whose field has no
    /// key falls into the flagging branch.
    /// </summary>
    public void RemoveValue(FieldValue fieldValue, long? deleteUserId = null)
    {
        lock (_dictionaryLock)
        {
            // Is value in the db
            if (fieldValue.IsNew && _fieldValueDictionary.TryGetValue(fieldValue.FieldId!.Value, out var deletedList))
            {
                // Simple case, the value is not dirty
                deletedList.Remove(fieldValue);
            }
            else
            {
                if (!fieldValue.IsDeleted)
                {
                    // If the object was not deleted we soft-delete it
                    fieldValue.MarkForDeletion(deleteUserId);
                }
                else if (fieldValue.IsDeleted)
                {
                    fieldValue.UpdateForTechnicalConstraint();
                }
            }

            // Clear local cached values
            ClearQuickAccess();
        }
    }

    // NOTE : Condition : Can restore latest deleted in db (when context does not have been persisted), 
    public void RestoreFieldValues(long deletionId)
    {
        var toRestore = GetList(FieldValuesFilterEnum.OnlyDeleted)
            .Where(fv => fv.DeletionId == deletionId);
        
        lock (_dictionaryLock)
        {
            foreach (var fieldValue in toRestore)
            {
                fieldValue.Undelete();
            }
        }
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Used by CountActiveInBase: true only for entries already stored and not marked deleted.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private bool PersistedActiveFilter(FieldValue f)
    {
        return !f.IsDeleted && !f.IsNew;
    }

    /// <summary>
    /// With a bound parent, a value already pointing at another parent id is rejected, and the
    /// value is then bound to this parent. Without a parent, the field's element must equal the
    /// constructor element. There is no duplicate check, which is why AddOrUpdate removes the prior
    /// entries first.
    /// </summary>
    private void Add(FieldValue fieldValue)
    {
        lock (_dictionaryLock)
        {
            var field = fieldValue.Field ?? throw new NullReferenceException(nameof(fieldValue.Field));
            if (_associatedParent != null)
            {
                if (fieldValue.AssociatedObjectId != null && fieldValue.AssociatedObjectId != _associatedParent.Id)
                    throw new InvalidOperationException(
                        "Unable to add field to a collection aiming a different object. " +
                        $"Values where : {fieldValue.AssociatedObjectId}, {_associatedParent.Id}");

                fieldValue.AssociatedObject = _associatedParent;
            }
            else
            {
                // NOTE : we manage only MetaData AND Association instance so far, we will throw if we want to extend it without doing the appropriate changes
                if (_fieldAssociableElement != field.AsFieldAssociable())
                    throw new InvalidOperationException(
                        "Unable to add field to a collection aiming a different element type. " +
                        $"Values where : {field.AsFieldAssociable().PrintableIdentifier}, {_fieldAssociableElement.PrintableIdentifier}");
               
            }

            GetValuesForField(field, true).Add(fieldValue);
        }

        ClearQuickAccess();
    }

    /// <summary>
    /// When the key is missing and no key is created, a new detached list is returned: readers see
    /// it as empty, and anything added to it is not kept. A field without an Id throws on .Value.
    /// </summary>
    private IList<FieldValue> GetValuesForField(IField field, bool createKeyInDictionaryIfMissing = false)
    {
        lock (_dictionaryLock) //:ReadOneOrCreateMissing
        {
            if (!_fieldValueDictionary.TryGetValue(field.Id!.Value, out var fieldValues))
            {
                fieldValues = new List<FieldValue>();
                if (createKeyInDictionaryIfMissing)
                    _fieldValueDictionary.Add(field.Id.Value, fieldValues);
            }

            return fieldValues;
        }
    }

    private void RemoveOrHistorizeValues(IEnumerable<FieldValue> fieldValues, long? deleteUserId = null)
    {
        // Iterates over a copy, because RemoveValue can remove entries from the very dictionary
        // lists that fieldValues may come from.
        foreach (var f in fieldValues.ToList())
        {
            RemoveValue(f, deleteUserId);
        }
    }

    /// <summary>
    /// Resets the cached derived values so the next getter rebuilds them from the current entries.
    /// It also resets the update status.
    /// </summary>
    private void ClearQuickAccess()
    {
        _domainIdValue = null;
        _nameValue = null;
        _mainLabelValue = null;
        _descriptionValue = null;
        _nameValueLanguageId = null;
        _mainLabelValueLanguageId = null;
        _descriptionValueLanguageId = null;
        _personalData = null;
        _personalDataIcon = null;
        _kpiData = null;
        _kpiIcon = null;
        _referenceData = null;
        _referenceDataIcon = null;
        _rankingIcon = null;
        _ranking = null;
        _toolTechnologyId = null;
        _toolTechnologyValueListChoice = null;
        _toolTechnologyIcon = null;
        _toolTechnologyLabel = null;
        _rankingId = null;

        _updateStatus = FieldValueUpdateStatus.NoChangeDetected;
    }

    #endregion

    #region Quick Access (based on fieldValue collection)

    /// <summary>
    /// Only metadata instances have a domain field: GetDomainField throws for associations and for
    /// any other parent type. A missing or empty domain value leaves the cache null, so the lookup
    /// is repeated on the next call.
    /// </summary>
    public long? GetMetadataDomainId(long? deletionId = null)
    {
        if (_domainIdValue == null)
        {
            var field = GetDomainField();
            if (field != null)
            {
                if (deletionId == null)
                    _domainIdValue = GetValueOfActiveFieldValueAs<long>(field, null, true);
                else
                    _domainIdValue = GetValueOfActiveFieldValueBeforeDeletionAs<long>(field, deletionId.Value); 
            }
        }

        return _domainIdValue;
    }
    
    /// <summary>
    /// Rebuilt when the cache is empty or was built for another language. The non-empty values of
    /// each main label field are joined in the order the service returns them, with the separator
    /// surrounded by spaces. Empty values add neither text nor separator. Example with separator
    /// "-": values "Ann", "", "Lee" give "Ann - Lee".
    /// </summary>
    public string? GetMainLabelFieldValue(long? languageId, long? fallbackLanguage = null, long? deletionId = null)
    {
        if (string.IsNullOrEmpty(_mainLabelValue) || _mainLabelValueLanguageId != languageId)
        {
            var mainLabelFields = _fieldService.GetMainLabelField(_associatedParent!.FieldAssociableElement, true);

            if (mainLabelFields.Any())
            {
                lock (_mainLabelComputationLocker)
                {
                    _mainLabelValue = string.Empty;
                    foreach (var mainLabelField in mainLabelFields)
                    {
                        string? currentLabelValue;
                        if (deletionId == null)
                        {
                            currentLabelValue = GetActiveFieldValueWithFallbackLanguage(mainLabelField,
                                languageId, fallbackLanguage, true)?.Value;
                        }
                        else
                        {
                            currentLabelValue = GetActiveFieldValueBeforeDeletionWithFallbackLanguage(mainLabelField, deletionId.Value,
                                languageId, fallbackLanguage)?.Value;
                        }

                        if (!string.IsNullOrEmpty(_mainLabelValue) && !string.IsNullOrEmpty(currentLabelValue))
                        {
                            if (_separatorValue != null)
                            {
                                _mainLabelValue += $" {_separatorValue.SettingRawValue} ";
                            }
                            else
                            {
                                _mainLabelValue += $" {_settingDefinitionSeparator.DefaultValue} ";
                            }
                        }

                        _mainLabelValue += currentLabelValue;
                    }
                }

                // The cache is stored under languageId ?? fallbackLanguage. A call with a null
                // language and fallback 3 is stored under 3, so the next call with a null language
                // rebuilds the label.
                _mainLabelValueLanguageId = languageId ?? fallbackLanguage;
            }
        }

        return _mainLabelValue;
    }

    public string? GetDescriptionFieldValue(long? languageId, long? deletionId, long? fallbackLanguage = null, Field? fieldDescription = null)
    {
        if (_descriptionValue == null || _descriptionValueLanguageId != null)
        {
            // A supplied field is used only when its InternalName is "Description"; in every other
            // case the service looks up the description field of the parent's element type.
            var descriptionField = fieldDescription != null && fieldDescription.InternalName == "Description" ? fieldDescription : _fieldService.GetDescriptionField(_associatedParent!.FieldAssociableElement, true);
            if (descriptionField != null)
            {
                if (deletionId == null)
                {
                    _descriptionValue = GetActiveFieldValueWithFallbackLanguage(descriptionField, languageId, fallbackLanguage, true)?.Value;
                }
                else
                {
                    _descriptionValue = GetActiveFieldValueBeforeDeletionWithFallbackLanguage(descriptionField, deletionId.Value, languageId, fallbackLanguage)?.Value;    
                }
                _descriptionValueLanguageId = languageId ?? fallbackLanguage;
            }
        }

        return _descriptionValue;
    }

    public string? GetTechnologyFieldValue(long? languageId, long? fallbackLanguage = null)
    {
        return GetStringFieldValue("Technology", languageId, fallbackLanguage);
    }

    public string? GetUrlToolFieldValue(long? languageId = null, long? fallbackLanguage = null)
    {
        return GetStringFieldValue("ToolUrl", languageId, fallbackLanguage);
    }

    /// <summary>
    /// Returns an empty string when the element type has no field with this key, but null when the
    /// field exists and has no active value.
    /// </summary>
    public string? GetStringFieldValue(string fieldKey, long? languageId, long? fallbackLanguage = null)
    {
        var field = _fieldService.GetFieldByName(fieldKey, _associatedParent!.FieldAssociableElement, true);
        if (field != null)
        {
            return GetActiveFieldValueWithFallbackLanguage(field, languageId, fallbackLanguage, true)?.Value;
        }

        return string.Empty;
    }

    public DateTime? GetCreateDateFieldValue()
    {
        return GetDateTimeFieldValue("Date create in the tool");
    }

    public DateTime? GetLastUpdateDateInToolFieldValue()
    {
        return GetDateTimeFieldValue("Last date update in the tool");
    }

    /// <summary>
    /// Dates are read without a language and converted to the user's time zone. The result is null
    /// when either the field or its value is missing.
    /// </summary>
    private DateTime? GetDateTimeFieldValue(string fieldKey)
    {
        var field = _fieldService.GetFieldByName(fieldKey, _associatedParent!.FieldAssociableElement, true);
        if (field != null)
        {
            var dateValue =
                GetActiveFieldValueWithFallbackLanguage(field, null, null, true);
            if (dateValue != null)
            {
                return DataTypeConversionManager.ConvertToTimeZoneUser(dateValue.GetValueAs<DateTime>(true));
            }
        }

        return null;
    }

    public string? GetNameFieldValue(long? languageId, long? fallbackLanguage = null)
    {
        // Cached the same way as the main label: rebuilt when empty or when the cached language
        // differs from languageId.
        if (string.IsNullOrEmpty(_nameValue) || _nameValueLanguageId != languageId)
        {
            var field = _fieldService.GetNameField(_associatedParent!.FieldAssociableElement, true);
            if (field != null)
            {
                _nameValue = GetActiveFieldValueWithFallbackLanguage(field, languageId, fallbackLanguage, true)
                    ?.Value;
                _nameValueLanguageId = languageId ?? fallbackLanguage;
            }
        }

        return _nameValue;
    }

    public string? GetUidFieldValue(long? languageId, long? fallbackLanguage = null)
    {
        // A non-null result is cached and then returned whatever language is later requested. A
        // null result is not cached, so the lookup is repeated.
        if (_uidValue == null)
        {
            var field = _fieldService.GetUidField(_associatedParent!.FieldAssociableElement, true);
            if (field != null)
            {
                _uidValue = GetActiveFieldValueWithFallbackLanguage(field, languageId, fallbackLanguage, true)?.Value;
            }
        }

        return _uidValue;
    }

    public string? GetQualificationFieldValue(long? languageId, long? fallbackLanguage = null)
    {
        if (_qualificationValue == null)
        {
            var field = _fieldService.GetQualificationField(_associatedParent!.FieldAssociableElement, true);
            if (field != null)
            {
                _qualificationValue = GetActiveFieldValueWithFallbackLanguage(field, languageId, fallbackLanguage, true)
                    ?.Value;
            }
        }

        return _qualificationValue;
    }

    public bool GetPersonalDataFieldValue(long? deletionId = null)
    {
        // Once computed, the flag stays cached as true or false until ClearQuickAccess. A field
        // missing from the element type counts as false.
        if (_personalData == null)
        {
            _personalData = GetBooleanValueForField("PersonalData", deletionId);
        }

        return _personalData.Value;
    }

    // NOTES : this implementation is shared to meta data instance and associations for now but it could become specific each
    // time we have to modify it now we improve performances
    public string? GetPersonalDataIcon(long? deletionId = null)
    {
        // The icon path is built only when the flag is true; otherwise the icon stays null. The
        // path is the directory separator, then FieldValuesIconPicturePath, then the separator
        // again and the file name.
        if (_personalDataIcon == null)
        {
            if (_personalData == null)
            {
                _personalData = GetPersonalDataFieldValue(deletionId);
            }

            if (_personalData.Value)
            {
                _personalDataIcon =
                    $"{Path.DirectorySeparatorChar}{UIPathsConsts.FieldValuesIconPicturePath}{Path.DirectorySeparatorChar}personalData.png";
            }
        }

        return _personalDataIcon;
    }

    public bool GetKpiDataFieldValue(long? deletionId = null)
    {
        if (_kpiData == null)
        {
            _kpiData = GetBooleanValueForField("KPI", deletionId);
        }

        return _kpiData.Value;
    }

    public string? GetKpiDataIcon(long? deletionId = null)
    {
        if (_kpiIcon == null)
        {
            if (_kpiData == null)
            {
                _kpiData = GetKpiDataFieldValue(deletionId);
            }

            if (_kpiData.Value)
            {
                _kpiIcon =
                    $"{Path.DirectorySeparatorChar}{UIPathsConsts.FieldValuesIconPicturePath}{Path.DirectorySeparatorChar}kpiData.png";
            }
        }

        return _kpiIcon;
    }

    public bool GetReferenceDataFieldValue(long? deletionId = null)
    {
        if (_referenceData == null)
        {
            _referenceData = GetBooleanValueForField("IsReferenceData", deletionId);
        }

        return _referenceData.Value;
    }

    public string? GetReferenceDataIcon(long? deletionId = null)
    {
        if (_referenceDataIcon == null)
        {
            if (_referenceData == null)
            {
                _referenceData = GetReferenceDataFieldValue(deletionId);
            }

            if (_referenceData.Value)
            {
                _referenceDataIcon =
                    $"{Path.DirectorySeparatorChar}{UIPathsConsts.FieldValuesIconPicturePath}{Path.DirectorySeparatorChar}refDataMetadata.png";
            }
        }

        return _referenceDataIcon;
    }

    public long? GetRankingId(long? deletionId = null)
    {
        // A null id (no field, or an empty value) is not cached, so it is computed again on the
        // next call.
        if (_rankingId == null)
        {
            _rankingId = GetPredefinedListChoiceIdForField("Ranking", deletionId);
        }

        return _rankingId;
    }

    /// <summary>
    /// Get Ranking Icon, according deletionId
    /// </summary>
    public string? GetRankingIcon(long? deletionId = null)
    {
        // Resolving the icon also caches the ValueListChoice in _ranking, so a later GetRanking
        // call does not query the service again.
        if (_rankingIcon == null)
        {
            // Init _rankingId, if deleted, the value could be historized
            if (_rankingId == null)
            {
                _rankingId = GetPredefinedListChoiceIdForField("Ranking", deletionId);
            }

            if (_rankingId != null)
            {
                var ranking = _valueListChoiceService.GetById(_rankingId.Value);
                _ranking = ranking;
                // Assumes the service returns a choice for every stored id. The null-forgiving
                // operator lets a null result fail on the PicturePath access.
                _rankingIcon = ranking!.PicturePath;
            }
        }

        return _rankingIcon;
    }

    public ValueListChoice? GetRanking(long? deletionId)
    {
        // Also fills _rankingIcon. Both the icon and the choice are then served from the cache
        // until ClearQuickAccess.
        if (_ranking == null)
        {
            _rankingId = GetRankingId(deletionId);

            if (_rankingId != null)
            {
                _ranking ??= _valueListChoiceService.GetById(_rankingId.Value);
                _rankingIcon = _ranking.PicturePath;
            }
        }

        return _ranking;
    }

    public long? GetToolTechnologyId(long? deletionId = null)
    {
        if (_toolTechnologyId == null)
        {
            _toolTechnologyId = GetPredefinedListChoiceIdForField("ToolTechnology", deletionId);
        }

        return _toolTechnologyId;
    }

    /// <summary>
    /// Get Tool/Technology Icon, according deletionId
    /// </summary>
    public string? GetToolTechnologyIcon(out bool isPicturePathWithType, long? deletionId = null)
    {
        // The out flag is set only when the icon is computed. When the icon is served from the
        // cache, the flag is always false.
        isPicturePathWithType = false;
        if (_toolTechnologyIcon == null)
        {
            GetToolTechnologyValueListChoice(deletionId, out isPicturePathWithType);
        }

        return _toolTechnologyIcon;
    }

    /// <summary>
    /// Set _toolTechnologyId && _toolTechnologyValueListChoice and _toolTechnologyIcon with the id founed
    /// according a deletion id or a default call without deletion id
    /// </summary>
    private void GetToolTechnologyValueListChoice(long? deletionId, out bool isPicturePathWithType)
    {
        // The choice is cached through ??=, so only the first successful lookup queries the
        // service, but the icon is recomputed on every call. The element's internal name comes
        // from the constructor element, or from FieldAssociableElement() when there is none.
        _toolTechnologyId = GetToolTechnologyId(deletionId);
        isPicturePathWithType = false;
        if (_toolTechnologyId != null)
        {
            _toolTechnologyValueListChoice ??= _valueListChoiceService.GetById(_toolTechnologyId.Value);
            _toolTechnologyIcon = _toolTechnologyValueListChoice!.GetPicurePathWithType(
                (_fieldAssociableElement?? FieldAssociableElement()).ElementInternalName,
                out isPicturePathWithType);
        }
    }

    public string? GetToolTechnologyLabel(long? deletionId = null)
    {
        // The helper runs on every call, so the icon is refreshed each time. The label itself is
        // cached once it is non-empty.
        GetToolTechnologyValueListChoice(deletionId, out _);
        if(string.IsNullOrEmpty(_toolTechnologyLabel) && _toolTechnologyId != null)
            _toolTechnologyLabel = _toolTechnologyValueListChoice!.GetLabel();
        return _toolTechnologyLabel;
    }
    
    private long? GetPredefinedListChoiceIdForField(string fieldKey, long? deletionId)
    {
        long? id = null;

        // if the field value is not set, the value is not historized, or is set to null because historized,
        // value will be retrieved with current values ain't, going back in history is not an use-case
        // So. if value is null, no need to go back in history
        var field = _fieldService.GetFieldByName(fieldKey, _associatedParent!.FieldAssociableElement, true);
        if (field != null)
        {
            var rankingFieldValue = deletionId == null
                ? GetActiveFieldValueWithFallbackLanguage(field, null, null, true)?.Value
                : GetActiveFieldValueBeforeDeletionWithFallbackLanguage(field, deletionId.Value)?.Value;


            if (rankingFieldValue != null)
            {
                // The stored value is a bracketed list of ids. Example: "[12,15]" becomes "12,15",
                // then [12, 15], and 12 is returned. "[]" ends up empty and gives null. A part
                // that is not an integer makes long.Parse throw FormatException.
                var commaSeparatedIds = rankingFieldValue.Replace("[", "").Replace("]", "");
                if (!string.IsNullOrEmpty(commaSeparatedIds))
                {
                    var listValueIds = commaSeparatedIds.Split(',').Select(long.Parse)
                        .ToList(); // with current model, we assume a multi value will be possible, we keep the id
                    id = listValueIds.FirstOrDefault();
                }
            }
        }

        return id;
    }

    private bool GetBooleanValueForField(string fieldKey, long? deletionId)
    {
        var returnValue = false;

        var field = _fieldService.GetFieldByName(fieldKey, _associatedParent!.FieldAssociableElement, true);
        if (field != null)
        {
            string? value;
            if (deletionId == null)
            {
                value = GetActiveFieldValueWithFallbackLanguage(field,
                    null, null, true)?.Value;
            }
            else
            {
                value = GetActiveFieldValueBeforeDeletionWithFallbackLanguage(field, deletionId.Value)?.Value;
            }

            // Comparison is case-insensitive after ToLower, so "True" and "TRUE" count as true.
            // Anything else, including a missing value, counts as false.
            returnValue = value != null && value.ToLower() == "true";
        }

        return returnValue;
    }

    private IField? GetDomainField()
    {
        // The domain field depends on the metadata type, so a metadata instance must carry its
        // MetadataType.
        if (_associatedParent is MetadataInstance meta)
        {
            return _fieldService.GetDomainField(meta.MetadataType!, true);
        }

        if (_associatedParent is AssociationInstance)
        {
            throw new InvalidOperationException("Domain field does not exist for associations");
        }

        throw new NotImplementedException($"Unhandled object type : {_associatedParent?.GetType().FullName}");
    }

    #endregion

    #region Copy From collection

    public void MergeFromCollection(FieldValueCollection fieldValueCollection)
    {
        // Only active values of the source collection are candidates, and those that already have
        // an equivalent here are skipped. Each remaining value must be new, free of any other
        // parent and not deleted, or an exception is thrown. Values merged before the failing one
        // stay added.
        var fieldValuesToBeCopied = fieldValueCollection.GetList(FieldValuesFilterEnum.OnlyActive);

        foreach (var fieldValue in fieldValuesToBeCopied)
        {
            var equivalentInCurrentCollection =
                GetEquivalentInCollection(
                    fieldValue);

            // NONE, WE WANT TO CONTINUE FOR COLLECTION BEHAVIOR MERGE
            if (equivalentInCurrentCollection == null)
            {
                if (!fieldValue.IsNew)
                    throw new InvalidOperationException(
                        $"Unable to associate a FieldValue from another collection if the FieldValue already have an id. {fieldValue.PrintableIdentifier}");

                if (fieldValue.AssociatedObjectId != null &&
                    fieldValue.AssociatedObjectId != _associatedParent?.Id)
                    throw new InvalidOperationException(
                        "Unable to associate a FieldValue from another collection if the FieldValue is already associated to an object");

                if (fieldValue.IsDeleted)
                    throw new InvalidOperationException(
                        "Unable to associate a FieldValue from another collection if the FieldValue is marked as deleted");

                // Going through AddOrUpdate means existing entries for the same field and language
                // are historized, and the update status is set as for any other write.
                AddOrUpdate(fieldValue);
            }
        }
    }

    private FieldValue? GetEquivalentInCollection(FieldValue fieldValue)
    {
        // An entry is equivalent when it has the same Id and either the same language or no
        // language of its own, so a language-independent entry here matches a value in any
        // language.
        return GetValuesForField(fieldValue.Field).FirstOrDefault(fv =>
        {
            if (fv.Id == fieldValue.Id)
            {
                return fv.LanguageId == fieldValue.LanguageId || fv.LanguageId == null;
            }

            return false;
        });
    }

    #endregion
}
