/*
 * Serves a Kendo grid in the Administration area that lists, creates, updates and deletes the
 * choices of one value list, and is gated by the "Custom_ListOfValues" feature. Reads load the
 * list and its choices, then sort the rows by label or by display order, depending on the list's
 * AlphabeticalSort flag. Create and update turn the posted row into a ListChoice through Unload
 * and, when the row is marked default, unset the choice that is already default before saving.
 * They save through the management service and restore the old default if the save reports
 * anything but success. Delete handles each selected id on its own, groups the outcomes into
 * notifications, and starts a background update of the field values that used the deleted choices.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.Helpers;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.ListsOfValues;

[Area("Administration")]
[FeatureRequirement("Custom_ListOfValues")]
public class ValueListChoicesController : CalreVikControllerBase
{
    /// <summary>
    /// The choice service reads choices and saves single ones directly. The management service
    /// carries out the validated save and delete that return a result enum. The list service
    /// supplies the list's sort setting.
    /// </summary>
    private readonly IValueListChoiceService _valueListChoiceService;
    private readonly IValueListChoicesManagementService _valueListChoicesManagementService;
    private readonly IValueListService _valueListService;

    public ValueListChoicesController(IValueListChoiceService valueListChoiceService, IValueListChoicesManagementService valueListChoicesManagementService, IValueListService valueListService)
    {
        _valueListChoiceService = valueListChoiceService;
        _valueListChoicesManagementService = valueListChoicesManagementService;
        _valueListService = valueListService;
    }

    /// <summary>
    /// Builds grid rows from every choice of the list and puts them in a base order. The request's
    /// own filtering, sorting and paging are then applied to this in-memory list, so a sort sent by
    /// the grid can override the base order.
    /// </summary>
    public async Task<IActionResult> GetValueListChoicesForValueList(long valueListId, [DataSourceRequest] DataSourceRequest request)
    {
        var valueList = _valueListService.GetById(valueListId, false);

        var valueListModel = _valueListChoiceService.GetAllByValueListId(valueListId).Select(lv =>
        {
            var valueListChoice = new ValueListChoicesGridViewModel();
            valueListChoice.Load(lv);
            return valueListChoice;
        }).ToList();

        // For example, labels "b" and "a" with display orders 1 and 2 come out as a, b when
        // AlphabeticalSort is set, and as b, a otherwise.
        if (valueList.AlphabeticalSort)
        {
            valueListModel = valueListModel.OrderBy(vlc => vlc.LabelName).ToList();
        }
        else
        {
            valueListModel = valueListModel.OrderBy(vlc => vlc.DisplayOrder).ToList();
        }

        var result = await valueListModel.ToDataSourceResultAsync(request);
        return Json(result);
    }

    [AcceptVerbs("Post")]
    public IActionResult ValueListChoices_Create(long valueListId, ValueListChoicesGridViewModel valueListChoicesViewModel, [DataSourceRequest] DataSourceRequest request)
    {
        var result = new List<ValueListChoicesGridViewModel>();

        // A null row or an invalid model skips all saving and returns an empty result, with the
        // ModelState errors attached.
        if (valueListChoicesViewModel != null && ModelState.IsValid)
        {
            var newValueListChoiceContext = Unload(valueListChoicesViewModel);

            ValueListChoicesResult resultSaveVLC;
            ValueListChoice availableValueListChoice = null;

            // The first choice already marked default is unset and saved before the new choice is
            // saved. Its reloaded row goes into the result so the grid also redraws it without the
            // default flag.
            if (newValueListChoiceContext.IsDefault)
            {
                availableValueListChoice = _valueListChoiceService.GetAllByValueListId(valueListId).FirstOrDefault(vl => vl.IsDefault);

                if (availableValueListChoice != null)
                {
                    availableValueListChoice.IsDefault = false;
                    _valueListChoiceService.Save(availableValueListChoice);

                    var availableValueListChoiceGridViewModel = new ValueListChoicesGridViewModel();
                    availableValueListChoiceGridViewModel.Load(availableValueListChoice);

                    result.Add(availableValueListChoiceGridViewModel);
                }
            }

            // The outcome is read only through ValueListChoicesResultEnum. Anything other than
            // AddSuccess counts as a failed add.
            resultSaveVLC = _valueListChoicesManagementService.Save(newValueListChoiceContext, valueListId);

            // A choice that was not saved gives the list its previous default back.
            if (resultSaveVLC.ValueListChoicesResultEnum != ValueListChoicesResultEnum.AddSuccess && availableValueListChoice != null)
            {
                availableValueListChoice.IsDefault = true;
                _valueListChoiceService.Save(availableValueListChoice);
            }

            UserNotification notification = null;

            // On success, the database id is copied onto the posted row so the grid can address it
            // later. Reverse puts the new row first: [oldDefault] becomes [oldDefault, new], then
            // [new, oldDefault].
            if (resultSaveVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.AddSuccess)
            {
                valueListChoicesViewModel.Id = resultSaveVLC.ValueListChoice.Id.Value;
                notification = new UserNotification("success", resultSaveVLC.ValueListChoicesResultEnum.GetDescription());
                result.Add(valueListChoicesViewModel);
                result.Reverse();
            }
            // AlreadyExist and Error end the request with a bare notification instead of a grid
            // result. Any other outcome, including AddSuccess, falls through to the grid result.
            if (resultSaveVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.AlreadyExist)
            {
                notification = new UserNotification("warn", resultSaveVLC.ValueListChoicesResultEnum.GetDescription());
                return Json(notification);
            }
            if (resultSaveVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.Error)
            {
                notification = new UserNotification("error", resultSaveVLC.ValueListChoicesResultEnum.GetDescription());
                return Ok(notification);
            }
        }

        return Json(result.ToDataSourceResult(request, ModelState));
    }

    [AcceptVerbs("Post")]
    public IActionResult ValueListChoices_Update(long valueListId, ValueListChoicesGridViewModel valueListChoicesViewModel, [DataSourceRequest] DataSourceRequest request)
    {
        UserNotification notification = null;
        var result = new List<ValueListChoicesGridViewModel>();

        if (valueListChoicesViewModel != null && ModelState.IsValid)
        {
            var updatedvalueListChoice = Unload(valueListChoicesViewModel);

            ValueListChoicesResult resultSaveVLC;
            ValueListChoice availableValueListChoice = null;

            // As in create, this unsets the first choice currently marked default. That can be the
            // edited row itself, which is then saved again with the flag set.
            if (updatedvalueListChoice.IsDefault)
            {
                availableValueListChoice = _valueListChoiceService.GetAllByValueListId(valueListId).FirstOrDefault(vl => vl.IsDefault);

                if (availableValueListChoice != null)
                {
                    availableValueListChoice.IsDefault = false;
                    _valueListChoiceService.Save(availableValueListChoice);

                    var availableValueListChoiceGridViewModel = new ValueListChoicesGridViewModel();
                    availableValueListChoiceGridViewModel.Load(availableValueListChoice);

                    result.Add(availableValueListChoiceGridViewModel);
                }
            }

            resultSaveVLC = _valueListChoicesManagementService.Save(updatedvalueListChoice, valueListId);

            // A choice that was not saved gives the list its previous default back.
            if (resultSaveVLC.ValueListChoicesResultEnum != ValueListChoicesResultEnum.UpdateSuccess && availableValueListChoice != null)
            {
                availableValueListChoice.IsDefault = true;
                _valueListChoiceService.Save(availableValueListChoice);
            }

            // On success, the edited row is placed ahead of the previous default in the result.
            // AlreadyExist and Error return only a notification. Any other outcome returns the
            // rows gathered so far.
            if (resultSaveVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.UpdateSuccess)
            {
                result.Add(valueListChoicesViewModel);
                result.Reverse();
            }
            else if (resultSaveVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.AlreadyExist)
            {
                notification = new UserNotification("warn", resultSaveVLC.ValueListChoicesResultEnum.GetDescription());
                return Ok(notification);
            }
            else if (resultSaveVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.Error)
            {
                notification = new UserNotification("error", resultSaveVLC.ValueListChoicesResultEnum.GetDescription());
                return Ok(notification);
            }
        }
        return Json(result.ToDataSourceResult(request, ModelState));
    }

    [AcceptVerbs("Post")]
    public IActionResult ValueListChoices_Delete(long valueListId, List<long> selectedValueListChoicesIds, [DataSourceRequest] DataSourceRequest request)
    {
        var result = new List<UserNotification>();
        var deletedValueListChoiceIds = new List<long>();
        var deletedLabelNameList = new List<string>();
        var notDeletedLabelNameList = new List<string>();
        var couldNotDeletedLabelNameList = new List<string>();

        foreach (var id in selectedValueListChoicesIds)
        {
            var resultDeleteVLC = _valueListChoicesManagementService.ValueListChoiceDelete(id, NavigationContextManager.User);

            if (resultDeleteVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.DeleteSuccess)
            {
                deletedLabelNameList.Add(resultDeleteVLC.LabelName);
                // Only the ids the service reports as deleted are collected for the field-value
                // update below.
                deletedValueListChoiceIds.Add(resultDeleteVLC.ValueListChoiceIdDeleted);
            }
            else if (resultDeleteVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.Error)
            {
                notDeletedLabelNameList.Add(resultDeleteVLC.LabelName);
            }
            else if (resultDeleteVLC.ValueListChoicesResultEnum == ValueListChoicesResultEnum.NonDeletableDefaultValue)
            {
                couldNotDeletedLabelNameList.Add(resultDeleteVLC.LabelName);
            }
        }

        // .Value throws InvalidOperationException if no active language is set. The language id
        // and the user are read here, during the request, and the background task captures these
        // locals.
        long languageId = NavigationContextManager.ActiveLanguageId!.Value;
        var user = NavigationContextManager.User;
        // The update takes a map from list id to the ids of its deleted choices. Here it holds one
        // entry, which can be an empty list when nothing was deleted.
        var dic = new Dictionary<long, List<long>>();
        dic.Add(valueListId, deletedValueListChoiceIds);

        // The task is started but not awaited, so the response returns before the field values are
        // updated. The update is queued even when no choice was deleted.
        Task.Run(() => _valueListChoicesManagementService.UpdateAllFieldValuesRelatedToListChoice(dic, user, languageId));

        // Notifications come in a fixed order: success followed by the in-progress info message,
        // then errors, then warnings. Each one names its choices as a comma-separated list of
        // labels.
        if (deletedLabelNameList.Any())
        {
            var deleteMessage = ValueListChoicesResultEnum.DeleteSuccess.GetDescription();
            var userNotification = new UserNotification("success", deleteMessage, string.Join(", ", deletedLabelNameList));
            result.Add(userNotification);

            var updateMessage = new UserNotification("info", UITranslationProvider.GetLabel("UI.Administration.ListsOfValuesAction", "messageUpdateFieldValuesInProgress"));
            result.Add(updateMessage);
        }

        if (notDeletedLabelNameList.Any())
        {
            var areNotDeleteLabel = ValueListChoicesResultEnum.Error.GetDescription();
            var userNotification = new UserNotification("error", areNotDeleteLabel, string.Join(", ", notDeletedLabelNameList));
            result.Add(userNotification);
        }

        if (couldNotDeletedLabelNameList.Any())
        {
            var areNotDeleteLabel = ValueListChoicesResultEnum.NonDeletableDefaultValue.GetDescription();
            var userNotification = new UserNotification("warn", areNotDeleteLabel, string.Join(", ", couldNotDeletedLabelNameList));
            result.Add(userNotification);
        }
        return Json(result);
    }

    /// <summary>
    /// Maps a grid row to a ListChoice for saving. Id 0 becomes null, which marks a new choice. A
    /// null label becomes an empty name. Only the id, name, description and default flag are
    /// carried over.
    /// </summary>
    private ListChoice Unload(ValueListChoicesGridViewModel valueListChoicesGridViewModel)
    {
        var entity = new ListChoice()
        {
            Id = valueListChoicesGridViewModel.Id == 0 ? null : valueListChoicesGridViewModel.Id,
            Name = valueListChoicesGridViewModel.LabelName ?? string.Empty,
            Description = valueListChoicesGridViewModel.LabelDescription,
            IsDefault = valueListChoicesGridViewModel.IsDefault
        };

        return entity;
    }
}
