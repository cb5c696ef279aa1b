/*
 * Manages value lists. Save creates a list or updates one, after first checking for a duplicate
 * name. DeleteLogical soft-deletes a list: it removes the list's choices, marks the list for
 * deletion, and can refresh the dependent field values in the background. Public operations report
 * their outcome through a ValueListsResult enum (success, conflict, refusal or error), and
 * exceptions raised inside their try blocks are logged rather than rethrown. Deletion is refused
 * while field domain properties reference the list or the list is protected. The batch delete runs
 * the single delete for each id without a refresh, then starts one background refresh for all
 * lists that were deleted successfully.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.ValueLists.FieldDomainProperties;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.ValueLists {
    /// <summary>
    /// Input for Save. A null Id means create and a value means update. Save trims InternalName and
    /// Description in place before using them.
    /// </summary>
    public class ValueListsEntry {
        public long? Id { get; set; }
        public string InternalName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool UserCanAddValues { get; set; }

        public bool AlphabeticalSort { get; set; }

        public bool IsPictureList { get; set; }        
        public IEnumerable<Choices.ListChoice> ListChoices { get; set; }
        public IEnumerable<ValueListProperties> ValueListProperties { get; set; }

        /// <summary>
        /// Copied unchanged, including null, onto the list on both create and update.
        /// </summary>
        public int? MaxSelectionCount { get; set; }
    }



    public class ValueListsManagementService : IValueListsManagementService {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();


        private readonly IValueListService _valueListService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IFieldDomainPropertiesService _fieldDomainPropertiesService;
        private readonly IValueListChoicesManagementService _valueListChoicesManagementService;
        private readonly IActingUserManager _actingUserManager;
        private readonly IFieldDomainPropertiesManagementService _fieldDomainPropertiesManagementService;
        private readonly IValueListChoiceService _valueListChoiceService;

        public ValueListsManagementService(
            IValueListService valueListsService,
             IEntityTranslationProvider entityTranslationProvider,
            ITranslationUpdateService translationUpdateService,
            IFieldDomainPropertiesService fieldDomainPropertiesService,
            IValueListChoicesManagementService valueListChoicesManagementService, 
            IActingUserManager actingUserManager,
            IFieldDomainPropertiesManagementService fieldDomainPropertiesManagementService,
            IValueListChoiceService valueListChoiceService
            ) {
            _valueListService = valueListsService ?? throw new ArgumentNullException(nameof(valueListsService));
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
            _translationUpdateService = translationUpdateService ?? throw new ArgumentNullException(nameof(translationUpdateService));
            _fieldDomainPropertiesService = fieldDomainPropertiesService ?? throw new ArgumentNullException(nameof(fieldDomainPropertiesService));
            _valueListChoicesManagementService = valueListChoicesManagementService ?? throw new ArgumentNullException(nameof(valueListChoicesManagementService));
            _actingUserManager = actingUserManager ?? throw new ArgumentNullException(nameof(actingUserManager));
            _fieldDomainPropertiesManagementService = fieldDomainPropertiesManagementService ?? throw new ArgumentNullException(nameof(fieldDomainPropertiesManagementService));
            _valueListChoiceService = valueListChoiceService;
        }

        /// <summary>
        /// Outcomes are AlreadyExist (with LabelName set), Error (for a protected list or any
        /// exception), and AddSuccess or UpdateSuccess (with labels read back after the
        /// translations are written). A null entry throws before the try block and is not caught.
        /// </summary>
        public ValueListsResult Save(ValueListsEntry entry) {
            var valueListsResult = new ValueListsResult();
            // Trimming happens outside the try block and writes back into the caller's entry, so
            // the duplicate check and the stored name both use the trimmed value.
            entry.InternalName = entry.InternalName.SafeTrim();
            entry.Description = entry.Description.SafeTrim();
            try {
                // Exists receives the trimmed name and the entry Id. A match returns immediately
                // and nothing is saved.
                if (_valueListService.Exists(entry.InternalName, entry.Id)) {
                    valueListsResult.LabelName = entry.InternalName;
                    valueListsResult.ValueListsResultEnum = ValueListsResultEnum.AlreadyExist;
                    return valueListsResult;
                }

				ValueList valueList;
				// create mode
				if (!entry.Id.HasValue) {
                    // New lists take InternalName from the trimmed entry.InternalName, the same
                    // value checked for duplicates.
                    valueList = new ValueList(_entityTranslationProvider) {
						InternalName = entry.InternalName,
						InternalDescription = entry.Description,
						UserCanAddValues = entry.UserCanAddValues, 
                        MaxSelectionCount = entry.MaxSelectionCount,
						AlphabeticalSort = entry.AlphabeticalSort
                    };
                    // The state is set before saving. If Save or the translation update throws,
                    // the catch overwrites it with Error.
                    valueListsResult.ValueListsResultEnum = ValueListsResultEnum.AddSuccess;
                } else {
                    // update mode
                    valueList = _valueListService.GetById(entry.Id.GetValueOrThrow("Id of the value list was null while trying to get into the update mode"), false, false);

                    // A protected list is rejected before any field changes, and the rejection is
                    // only logged at Debug level.
                    if (valueList.IsProtected) {
                        Logger.Debug($"Save attempt on protected list with id {valueList.Id}");
                        valueListsResult.ValueListsResultEnum = ValueListsResultEnum.Error;
                        return valueListsResult;
                    }

                    // On update only these three flags change on the entity. Name and description
                    // reach the list only through AddOrUpdateTranslation below.
                    valueList.UserCanAddValues = entry.UserCanAddValues;
                    valueList.MaxSelectionCount = entry.MaxSelectionCount;
                    valueList.AlphabeticalSort = entry.AlphabeticalSort;

                    valueListsResult.ValueListsResultEnum = ValueListsResultEnum.UpdateSuccess;
                }

                // Persisting comes before the translation update, so translations are written for
                // a list that has already been saved. CreateValueList reads the new Id right after
                // this same call.
                _valueListService.Save(valueList);
                valueListsResult.ValueList = valueList;
                _translationUpdateService.AddOrUpdateTranslation(valueList, entry.Name, entry.Description);
                
                // The label and description are read only after the translation update has run.
                valueListsResult.LabelName = valueList.GetLabel();
                valueListsResult.LabelDescription = valueList.GetDescription();

            } catch (Exception ex) {
                // ValueList is already set on the result at this point if the failure came from
                // the translation update. In that case the list stays saved even though the state
                // says Error.
                valueListsResult.ValueListsResultEnum = ValueListsResultEnum.Error;
          
                Logger.Error(ex, "Error occured while saving values list");

            }
            return valueListsResult;
        }

        /// <summary>
        /// Deletes only when no field domain property references the list and it is not protected;
        /// otherwise the result is NonDeletable. The choices are deleted first, then the list is
        /// marked for deletion with the acting user's id and saved. With refreshUncrossedTable, the
        /// field values tied to the removed choices are updated on an unawaited task, so
        /// DeleteSuccess can be returned before that work finishes or fails.
        /// </summary>
        public ValueListsResult DeleteLogical(long valueListId, Core.Entities.Users.IUserExtendedInfos user, long languageId, bool refreshUncrossedTable = false) {
            var valueListsResult = new ValueListsResult();
            try {
                var valueList = _valueListService.GetById(valueListId, false, false);

				// If the reference lookup throws, ValueListIsRelatedToFields returns false, so the
				// list counts as unreferenced here.
				bool isValueListUncrossed = !ValueListIsRelatedToFields(valueListId);


                // A list with a null Id returns the result without setting its state, label or
                // list.
                if (valueList.Id != null) {
                    valueListsResult.LabelName = valueList.GetLabel();
                    valueListsResult.ValueList = valueList;
                    if (isValueListUncrossed && !valueList.IsProtected) {


                        // The ids are captured before the deletes so the same list can drive the
                        // deletions and also key the refresh. Id.Value throws for a choice without
                        // an id, and that case ends in the catch as Error.
                        var ValueListChoicesIds = _valueListChoiceService.GetAllByValueListId(valueListId).Select(v => v.Id.Value).ToList();
                        // Failures inside the helper are logged and not rethrown, so the list is
                        // still marked deleted after a partial choice delete.
                        DeleteValueListChoicesForValueList(ValueListChoicesIds, valueListId, user);
                        valueList.MarkForDeletion(_actingUserManager.GetCurrentlyActingUserId(true));
                        _valueListService.Save(valueList);
                        valueListsResult.ValueListsResultEnum = ValueListsResultEnum.DeleteSuccess;
                        valueListsResult.ValueListIdDeleted = valueListId;

                        if (refreshUncrossedTable) {
                            // For example, list 7 with choices 11 and 12 gives the dictionary 7 →
                            // [11, 12].
                            var dic = new Dictionary<long, List<long>>();
                            dic.Add(valueListId, ValueListChoicesIds);
                            // The task is not awaited, and exceptions thrown inside it never reach
                            // this method's catch.
                            Task.Run(() => {
                                _valueListChoicesManagementService.UpdateAllFieldValuesRelatedToListChoice(dic, user, languageId);
                            });
                        }
                    } else {
                        valueListsResult.ValueListsResultEnum = ValueListsResultEnum.NonDeletable;
                    }
                }
            } catch (Exception ex) {
                valueListsResult.ValueListsResultEnum = ValueListsResultEnum.Error;
                Logger.Warn(ex, $"Error while trying to delete the value list with the id : {valueListId}");
            }
            return valueListsResult;
        }

        /// <summary>
        /// Returns true when at least one field domain property references the list. Returns false
        /// when none do, or when the lookup throws, in which case a warning is logged.
        /// </summary>
        private bool ValueListIsRelatedToFields(long valueListId) {
            try {
                var fieldDomainPropertiesIds = _fieldDomainPropertiesService.GetAllByValueListId(valueListId).Select(p => p.Id.Value).ToList();
                if (fieldDomainPropertiesIds.Any()) {
                    return true;
                }
            } catch (Exception ex) {
                Logger.Warn(ex, $"Error while trying to delete the field domain properties for the value list with the id : {valueListId}");
                return false;
            }
            return false;
        }

        /// <summary>
        /// Deletes the choices in order through the choices management service. The first exception
        /// stops the loop, leaves the later ids in place, and is only logged. An empty id list does
        /// nothing.
        /// </summary>
        private void DeleteValueListChoicesForValueList(List<long> valueListChoiceIds, long valueListId, Core.Entities.Users.IUserExtendedInfos user) {
            try {
                if (valueListChoiceIds.Any()) {
                    foreach (var vlcId in valueListChoiceIds) {
                        _valueListChoicesManagementService.ValueListChoiceDelete(vlcId, user);
                    }
                }
            } catch (Exception ex) {
                Logger.Warn(ex, $"Error while trying to delete the value list choices for the value list with the id : {valueListId}");
            }
        }

        /// <summary>
        /// Deletes each field domain property that references the list, one at a time. The first
        /// failure stops the loop and is only logged.
        /// </summary>
        private void DeleteFieldDomainPropertiesForValueList(long valueListId) {
            try {
                var fieldDomainPropertiesIds = _fieldDomainPropertiesService.GetAllByValueListId(valueListId).Select(p => p.Id.Value).ToList();
                if (fieldDomainPropertiesIds.Any()) {
                    foreach (var fdpId in fieldDomainPropertiesIds) {
                        _fieldDomainPropertiesManagementService.Delete(fdpId);
                    }
                }
            } catch (Exception ex) {
                Logger.Warn(ex, $"Error while trying to delete the field domain properties for the value list with the id : {valueListId}");
            }
        }

        /// <summary>
        /// Returns one result per input id, in input order.
        /// </summary>
        public IEnumerable<ValueListsResult> DeleteValueListsLogical(List<long> valueListIds, Core.Entities.Users.IUserExtendedInfos user, long languageId) {
            var result = new List<ValueListsResult>();

            foreach (var vlId in valueListIds) {
				//On complete le tableau en passant à false le refreshUncrossedTable. Il sera mis à jour après la suppression de toutes les listes.
				result.Add(DeleteLogical(vlId, user, languageId));
            }

            // Only ids whose result is DeleteSuccess feed the refresh. NonDeletable and Error
            // results are left out.
            var valueListIdsDeleted = result.Where(r => r.ValueListsResultEnum == ValueListsResultEnum.DeleteSuccess).Select(r => r.ValueListIdDeleted).ToList();
            // The choices are fetched once, filtered to the deleted lists, and grouped per list
            // below.
            var valueListChoices = _valueListChoiceService.GetAll(true).Where(vlc => valueListIdsDeleted.Contains(vlc.ValueListId)).ToList();
            var dicValueListChoicesIdsFromValueListId = new Dictionary<long, List<long>>();

            foreach (var valueListId in valueListIdsDeleted) {
                // The ContainsKey check keeps a repeated id from reaching Dictionary.Add, which
                // would throw ArgumentException on a duplicate key.
                if (!dicValueListChoicesIdsFromValueListId.ContainsKey(valueListId)) {
                    // For example, deleted lists 3 and 5, with choices 30 and 31 under 3 and none
                    // under 5, give 3 → [30, 31] and 5 → [].
                    var valueListChoicesIds = valueListChoices.Where(vlc => vlc.ValueListId == valueListId).Select(ValueListChoice => ValueListChoice.Id.Value).ToList();
                    dicValueListChoicesIdsFromValueListId.Add(valueListId, valueListChoicesIds);
                }
            }
            // A single unawaited refresh covers all the deleted lists. It starts even when nothing
            // was deleted, in which case the map is empty.
            Task.Run(() => {
               _valueListChoicesManagementService.UpdateAllFieldValuesRelatedToListChoice(dicValueListChoicesIdsFromValueListId, user, languageId);
            });


            return result;
        }

        /// <summary>
        /// Wraps an entity and a state in a result, reading the label and description from the
        /// entity.
        /// </summary>
        private ValueListsResult GetServiceResult(ValueList entity, ValueListsResultEnum state) {
            return new ValueListsResult {
                ValueListsResultEnum = state,
                LabelName = entity.GetLabel(),
                LabelDescription = entity.GetDescription(),
                ValueList = entity
            };
        }

        /// <summary>
        /// Saves a new list whose InternalName comes from entry.Name, then requires the Id and
        /// throws if it is still null after the save. The groups are saved afterwards because they
        /// are keyed by that Id. A null ValueListProperties makes SelectMany throw
        /// ArgumentNullException.
        /// </summary>
        private ValueList CreateValueList(ValueListsEntry entry) {
            var entity = new ValueList(_entityTranslationProvider) {
                InternalName = entry.Name,
                InternalDescription = entry.Description,
                UserCanAddValues = entry.UserCanAddValues, 
                AlphabeticalSort = entry.AlphabeticalSort
            };
            _valueListService.Save(entity);
            var valueListId = entity.Id.GetValueOrThrow("the value list id was null");

            // For example, two ValueListProperties holding two groups and one group give three
            // DomainsByField passed in a single save call.
            var domainAndFields = entry.ValueListProperties.SelectMany(vlp => vlp.DomainsByField);
            _fieldDomainPropertiesManagementService.Save(domainAndFields, valueListId);
            return entity;
        }
    }
}
