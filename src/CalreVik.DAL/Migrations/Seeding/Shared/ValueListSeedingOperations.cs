/*
 * Finds or creates value lists and their choices, matching stored rows by internal name, and for
 * choices also by owning list id, so a repeated seeding run returns the stored rows instead of
 * inserting duplicates. The granular methods return a result tagged AlreadyExisting or Creation.
 * The WithTranslation wrappers use that tag to add French and English translations only for rows
 * they just created, so an existing row keeps its translations. New rows get the current UTC time
 * and the admin user's id. A choice needs its list's id, so the list has to be fetched or created
 * first.
 */
using JetBrains.Annotations;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared;
public class ValueListSeedingOperations : IValueListSeedingOperations
{
  private readonly IValueListChoicesRecordRepository _valueListChoicesRepository;
  private readonly IValueListsRecordRepository _valueListsRepository;
  private readonly IUserSeedingOperations _userSeedingOperations;
  private readonly ITranslationSeedingOperations _translationSeedingOperations;

  public ValueListSeedingOperations(IValueListChoicesRecordRepository valueListChoiceRepository, IValueListsRecordRepository valueListsRepository, IUserSeedingOperations userSeedingOperations, ITranslationSeedingOperations translationSeedingOperations)
  {
    _valueListChoicesRepository = valueListChoiceRepository ?? throw new ArgumentNullException(nameof(valueListChoiceRepository));
    _valueListsRepository = valueListsRepository ?? throw new ArgumentNullException(nameof(valueListsRepository));
    _userSeedingOperations = userSeedingOperations ?? throw new ArgumentNullException(nameof(userSeedingOperations));
    _translationSeedingOperations = translationSeedingOperations ?? throw new ArgumentNullException(nameof(translationSeedingOperations));
  }
  #region Granular Access
  /// <summary>
  /// When a matching choice exists it is returned unchanged; the description, display order,
  /// picture key and translatable flag passed here are then ignored.
  /// </summary>
  public ValueListChoiceResult GetOrCreateValueListChoice(long valueListId, string choiceInternalName, string? choiceInternalDescription = null, int? displayOrder = null, string? pictureKey = null, bool isTranslatable = true)
  {
    var result = new ValueListChoiceResult();
    var vlChoice = GetValueListChoice(choiceInternalName, valueListId);
    if(vlChoice != null)
    {
      result.Operation = EntitiesOperationEnum.AlreadyExisting;
      result.ValueListChoice = vlChoice;
      return result;
    }
    // The admin user is fetched only on this creation path, so a choice that already exists costs
    // no user lookup.
    vlChoice = new ValueListChoicesRecord
    {
     InternalName = choiceInternalName, InternalDescription = choiceInternalDescription, CreationTime = DateTime.UtcNow, ValueListId = valueListId, CreationUserId = _userSeedingOperations.GetAdminUser().UserId, DisplayOrder = displayOrder, PictureKey = pictureKey, IsTranslatable = isTranslatable
    };
    _valueListChoicesRepository.Save(vlChoice);
    result.Operation = EntitiesOperationEnum.Creation;
    result.ValueListChoice = vlChoice;
    return result;
  }

  /// <summary>
  /// Returns the record alone, dropping the result tag. The internal description is the English
  /// description, and the choice is saved with IsTranslatable false.
  /// </summary>
  public ValueListChoicesRecord GetOrCreateValueListChoiceWithTranslation(ValueListsRecord valueList, string internalName, string frenchName, string englishName,
                                                                            string frenchDescription, string englishDescription, int? displayOrder = null, string? pictureKey = null)
  {
     var result = GetOrCreateValueListChoice(valueList.ValueListId, internalName, englishDescription, displayOrder, pictureKey, false);
     var choice = result.ValueListChoice;
     // Translations are written only right after creation; an existing choice gets none, even if
     // it has none yet.
     if(result.Operation == EntitiesOperationEnum.Creation)
       _translationSeedingOperations.CreateTranslationForEntity(choice, choice.InternalName, frenchName, englishName, frenchDescription, englishDescription);
     return result.ValueListChoice;
  }

  /// <summary>
  /// An existing list is returned as stored; none of the flags passed here are applied to it.
  /// </summary>
  public ValueListResult GetOrCreateValueList(string listInternalName, string? listInternalDescription = null,
                                              bool valueListIsProtected = false, bool userCanAddValues = true, bool alphabeticalSort = true, bool isPictureList = false, bool hasTranslations = false)
  {
    // hasTranslations: the choices' labels are seeded by the caller; no column of the list stores it.
    var result = new ValueListResult();
    var vl = GetValueList(listInternalName);
    if(vl != null)
    {
      result.Operation = EntitiesOperationEnum.AlreadyExisting;
      result.ValueList = vl;
      return result;
    }
    // MaxSelectionCount is always set to 1 here, whatever the caller seeds.
    vl = new ValueListsRecord
    {
     InternalName = listInternalName, InternalDescription = listInternalDescription, CreationTime = DateTime.UtcNow, CreationUserId = _userSeedingOperations.GetAdminUser().UserId, UserCanAddValues = userCanAddValues, MaxSelectionCount = 1, IsProtected = valueListIsProtected, AlphabeticalSort = alphabeticalSort, IsPictureList = isPictureList
    };
    _valueListsRepository.Save(vl);
    result.Operation = EntitiesOperationEnum.Creation;
    result.ValueList = vl;
    return result;
  }
  /// <summary>
  /// Creates or fetches the list with the English description as its internal description, then
  /// adds translations only when the list was just created.
  /// </summary>
  public ValueListsRecord GetOrCreateValueListWithTranslation(string internalName, string frenchName, string englishName, string frenchDescription, string englishDescription, bool protectedList = false,
                                                               bool userCanAddValue = true, bool alphabeticalSort = true, bool isPictureList = false)
  {
    var result = GetOrCreateValueList(internalName, englishDescription, protectedList, userCanAddValue, alphabeticalSort, isPictureList);
    var visn = result.ValueList;
    if(result.Operation == EntitiesOperationEnum.Creation)
      _translationSeedingOperations.CreateTranslationForEntity(visn, visn.InternalName, frenchName, englishName, frenchDescription, englishDescription);
    return result.ValueList;
  }
  #endregion

  #region Specific Access

  [CanBeNull]
  public ValueListChoicesRecord GetValueListChoice(string internalName, long valueListId)
  {
    // A choice name is matched only within one list, so two lists may each hold a choice with the
    // same internal name.
    return _valueListChoicesRepository.GetFirst(v => (v.InternalName == internalName && v.ValueListId == valueListId));
  }
  [CanBeNull]
  public ValueListsRecord GetValueList(string internalName)
  {
    // Returns the first list with this internal name, or null when none exists.
    return _valueListsRepository.GetFirst(v => v.InternalName == internalName);
  }
  #endregion
}
