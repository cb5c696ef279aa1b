/*
 * Builds a per-day change history for one metadata instance, limited to fields in categories that
 * the current user's active roles may read. GetMetadataHistory gathers the role rights and selects
 * deleted field values and first-time additions within the optional date range. It passes each set
 * to PopulateMetadataHistoryResult, which merges them into one list of days, then authors, then
 * field entries. Deleted values carry their rendered old value, while additions carry only the
 * field label. SetContext prepares the field value evaluator that renders deleted values.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Historical;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Historical
{
    public class HistoryService : IHistoryService
    {
        private readonly IMetadataInstanceService _metadataInstance;
        private readonly IUserService _userService;
        private readonly IRoleRightMetadataService _roleRightMetadataService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        private readonly IDataTypeConversionManager _dataTypeConversionManager;

        public HistoryService(IMetadataInstanceService metadataInstance,
                              IUserService userService,
                              IRoleRightMetadataService roleRightMetadataService,
                              INavigationContextManager navigationContextManager,
                              IFieldValueEvaluator fieldValueEvaluator)
        {
            _metadataInstance = metadataInstance;
            _userService = userService;
            _roleRightMetadataService = roleRightMetadataService;
            _navigationContextManager = navigationContextManager;
            _fieldValueEvaluator = fieldValueEvaluator;
            // Created here rather than injected, and used only to turn rendered deleted values
            // into strings.
            _dataTypeConversionManager = new DataTypeConversionManager();
        }

        public void SetContext(MetadataConsultationModes preferredConsultationMode, UserRights rights, Core.Entities.Users.IUserInfos userInfos)
        {
            // The evaluator gets the advanced module mode and the navigation context's user
            // whatever mode and user info are passed in; only rights come from the caller.
            _fieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule, rights, _navigationContextManager.User);
        }

        /// <summary>
        ///     Gets metadata history
        /// </summary>
        public HistoryServiceResult GetMetadataHistory(long metadataId, DateTime? dateBegin = null, DateTime? dateEnd = null)
        {
            var historyServiceResult = new HistoryServiceResult();
            var metadataHistorical = new List<MetadataHistory>();
            var metadata = _metadataInstance.GetById(metadataId, false, false);
            // Only deleted values are listed here; active ones are read separately below for the
            // additions pass.
            var fieldValues = metadata.FieldValues.GetList(FieldValuesFilterEnum.OnlyDeleted);

            var activeUsersRoleIds = _navigationContextManager.ActiveRoleIdsForCurrentDomain;
            var currentUserRoleRightMetadata = new List<Core.Entities.Security.Associations.RoleRightMetadata>();
            // Rights from all active roles in the current domain are pooled, so a field counts as
            // readable if any role allows reading its category.
            foreach (var activeUsersRoleId in activeUsersRoleIds)
            {
                var roleRightMetadataByCurrentRole = _roleRightMetadataService.GetForRoleId(activeUsersRoleId);
                currentUserRoleRightMetadata.AddRange(roleRightMetadataByCurrentRole);
            }

            // Date bounds compare date parts only and include both ends, so with dateEnd set to a
            // given day, a value deleted at 23:59 that day still passes. Values without a delete
            // time are dropped.
            var orderedFieldValues = from fv in fieldValues
                                                 .Where(fv => fv.DeleteTime != null
                                                 && (dateBegin == null || dateBegin.Value.Date.CompareTo(fv.DeleteTime!.Value.Date) <= 0)
                                                 && (dateEnd == null || dateEnd.Value.Date.CompareTo(fv.DeleteTime!.Value.Date) >= 0)
                                                 && currentUserRoleRightMetadata.Any(r => r.FieldCategoryId == fv.Field.FieldCategoryId 
                                                 && r.AllowRead))
                                     orderby fv.DeleteTime descending
                                     select fv;

            PopulateMetadataHistoryResult(orderedFieldValues, ref metadataHistorical, true);

            // For each field, the earliest active value marks when it was added. The field is
            // skipped when the first value in its group was created within two seconds of the
            // metadata itself: with metadata created at 10:00:00, a first value at 10:00:01 counts
            // as part of creation and is dropped, while one at 10:00:05 is kept. Empty values,
            // values outside the date range and values in unreadable categories are then removed.
            var orderedFV = from fv in metadata.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive)
                                                 .GroupBy(fv => fv.FieldId)
                                                 .Where(k => metadata.CreationTime!.Value.AddSeconds(2).CompareTo(k.First().CreationTime!.Value) <= 0)
                                                 .Select(g => g.FirstOrDefault(fv => fv.CreationTime == g.Min(afv => afv.CreationTime)))
                                                 .Where(fv => !string.IsNullOrEmpty(fv.Value) && 
                                                 (dateBegin == null || dateBegin.Value.Date.CompareTo(fv.CreationTime!.Value.Date) <= 0) 
                                                 && (dateEnd == null || dateEnd.Value.Date.CompareTo(fv.CreationTime!.Value.Date) >= 0))
                                                 .Where(fv => currentUserRoleRightMetadata.Any(r => r.FieldCategoryId == fv.Field.FieldCategoryId && r.AllowRead))
                            orderby fv.CreationTime descending
                            select fv;

            // Passing false records these additions with an empty FieldValue. The deleted pass ran
            // first, so its entries win when both passes touch the same author and field on one
            // day.
            PopulateMetadataHistoryResult(orderedFV, ref metadataHistorical, false);

            // Days from both passes sit in one list; this final sort puts the newest day first.
            historyServiceResult.MetadataHistories = metadataHistorical.OrderByDescending(fv => fv.ModifiedDate).ToList();

            return historyServiceResult;
        }

        private void PopulateMetadataHistoryResult(IOrderedEnumerable<FieldValue> fieldValues, ref List<MetadataHistory> metadataHistorical, bool deletedValues)
        {
            IEnumerable<IGrouping<DateTime, FieldValue>> result;
            if (deletedValues)
            {
                // The earlier filter guarantees a delete time here, and date-only keys put every
                // change on one calendar day into one group.
                result = fieldValues.GroupBy(fv => fv.DeleteTime!.Value.Date);
            }
            else
            {
                result = fieldValues.GroupBy(fv => fv.CreationTime!.Value.Date);
            }

            foreach (var timeKeyGrouping in result)
            {
                var key = timeKeyGrouping.Key;
                // Reuses a day created by the earlier pass, so deleted values and additions on the
                // same date share one entry.
                var historyByDate = metadataHistorical.FirstOrDefault(m => m.ModifiedDate.Subtract(key.Date).TotalDays == 0);
                if (historyByDate == null)
                {
                    historyByDate = new MetadataHistory();
                    historyByDate.ModifiedDate = key.Date;
                    metadataHistorical.Add(historyByDate);
                }

                foreach (var fieldValue in timeKeyGrouping.ToList())
                {
                    var userId = fieldValue.CreationUserId;
                    // Authors are matched by the value's creation user, deleted values included.
                    // All values with no user share one entry whose Author and AuthorId stay null.
                    var authorHistory = historyByDate.AuthorHistories.FirstOrDefault(a => a.AuthorId == userId);
                    if (authorHistory == null)
                    {
                        authorHistory = new AuthorHistory();
                        if (userId != null)
                        {
                            // The user is looked up once per author per day, when the entry is
                            // first made.
                            var creationUser = _userService.GetById(userId.Value, false, false);
                            authorHistory.Author = UserHelper.GetFullName(creationUser);
                            authorHistory.AuthorId = userId;
                        }

                        historyByDate.AuthorHistories.Add(authorHistory);
                    }

                    var fieldsAndFieldValuesHistory = new FieldsAndFieldValuesHistory();
                    var fieldLabel = fieldValue.Field.GetLabel();
                    // Each field label appears once per author per day. Because the input is
                    // ordered newest first, the latest value for that label is the one kept.
                    if (authorHistory.FieldsAndFieldValuesHistories.All(ffv => ffv.FieldLabel != fieldLabel))
                    {
                        if (deletedValues)
                        {
                            if (fieldValue.Field.DataType.Is("PredefinedList"))
                            {
                                if (!string.IsNullOrEmpty(fieldValue.Value))
                                {
                                    // The stored value is turned into its choice labels and joined
                                    // with commas, so two chosen labels A and B give "A,B".
                                    IEnumerable<string> fieldsValue = _fieldValueEvaluator.GetListChoiceLabelsForServerValue(fieldValue.Field, fieldValue.Value!);
                                    var fieldValueValue = string.Join(",", fieldsValue);
                                    fieldsAndFieldValuesHistory.FieldValue = fieldValueValue;
                                }
                                else
                                {
                                    fieldsAndFieldValuesHistory.FieldValue = string.Empty;
                                }
                            }
                            else
                            {
                                // Other types are first rendered by the evaluator, then turned
                                // into a string by the conversion manager for the field's data
                                // type.
                                string? fieldValueValue = _fieldValueEvaluator.GetFieldValueForString(fieldValue.Value,
                                                                                                      Abstractions.TagTransformationManager.DataUsageEnum.ForRendering,
                                                                                                      fieldValue.Field.DataType);
                                fieldsAndFieldValuesHistory.FieldValue = _dataTypeConversionManager.GetStringValue(fieldValue.Field.DataType, fieldValueValue);
                            }
                        }
                        else
                        {
                            // Additions record no value, only the field label.
                            fieldsAndFieldValuesHistory.FieldValue = string.Empty;
                        }

                        fieldsAndFieldValuesHistory.FieldLabel = fieldLabel;
                        authorHistory.FieldsAndFieldValuesHistories.Add(fieldsAndFieldValuesHistory);
                    }
                }
            }
        }
    }
}
