/*
 * Shows a page listing one value list's choices in display order, and saves a new order posted
 * back as JSON. The page action builds its model from the value list's label and its choices
 * sorted by DisplayOrder. The save action reloads each posted choice by Id, copies only its
 * DisplayOrder, and stores them all in one SaveList call. Both actions require authentication, and
 * the save always answers 200 with a list holding one success or error notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues;
using CalreVik.Front.UI.Models;
using NLog;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.ListsOfValues;

[Area("Administration")]

public class ValueListChoicesOrderController : Controller
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IValueListChoiceService _valueListChoiceService;
    private readonly IValueListService _valueListService;
    private readonly IUITranslationProvider _translationProvider;

    public ValueListChoicesOrderController(IValueListChoiceService valueListChoiceService, IValueListService valueListService, IUITranslationProvider translationProvider)
    {
        _valueListChoiceService = valueListChoiceService;
        _valueListService = valueListService;
        _translationProvider = translationProvider;
    }

    [RequireAuthentication]
    public IActionResult ValueListChoicesOrder(long valueListId)
    {
        // The model takes the IHttpContextAccessor resolved from the request services. If none is
        // registered, the as-cast passes null.
        var valueListChoicesOrderModel = new ValueListChoicesOrderModel(HttpContext.RequestServices.GetService(typeof(Microsoft.AspNetCore.Http.IHttpContextAccessor)) as Microsoft.AspNetCore.Http.IHttpContextAccessor)
        {
            ValueListId = valueListId,
            AreaLabel = "Administration",
            ControllerLabel = "ValueListChoicesOrder",
            ActionLabel = "ValueListChoicesOrder",
            DisplayingHelp = true,
            DisplayingUserProfileButton = true
        };

        var valueList = _valueListService.GetById(valueListId, false);
        valueListChoicesOrderModel.ValueListLabel = valueList.GetLabel();

        var valueListChoices = _valueListChoiceService.GetAllByValueListId(valueListId);
        valueListChoicesOrderModel.ValueListChoicesModel = valueListChoices.Select(d =>
        {
            var p = new ValueListChoicesGridViewModel();
            p.Load(d);
            return p;
        }).OrderBy(vlc => vlc.DisplayOrder).ToList();

        return View("~/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml", valueListChoicesOrderModel);
    }

    [HttpPost]
    [RequireAuthentication]
    public IActionResult SaveValueListChoiceOrder([FromBody] ICollection<ValueListChoicesGridViewModel> updatedModels)
    {
        var result = new List<UserNotification>();

        try
        {

            var updatedValueListChoices = new List<CalreVik.BLL.Core.Entities.ValueLists.ValueListChoice>();

            // Only DisplayOrder is taken from each posted row. The other posted fields are
            // ignored, and the stored choice keeps its own values.
            foreach (ValueListChoicesGridViewModel model in updatedModels)
            {
                var updatedValueListChoice = _valueListChoiceService.GetById(model.Id, false);

                updatedValueListChoice.DisplayOrder = model.DisplayOrder;
                updatedValueListChoices.Add(updatedValueListChoice);
            }

            // Saving happens only after every row has loaded, so an exception during any lookup
            // means nothing is saved.
            _valueListChoiceService.SaveList(updatedValueListChoices);
            result.Add(new UserNotification("success", _translationProvider.GetLabel("UI.Administration.ListsOfValuesAction", "valueListChoiceDisplayOrderSuccessMessage")));
        }
        catch (Exception ex)
        {
            // Any exception, from a lookup or from the save, becomes an error notification and is
            // logged. The response still returns 200.
            result.Add(new UserNotification("error", _translationProvider.GetLabel("UI.Administration.ListsOfValuesAction", "valueListChoiceDisplayOrderErrorMessage")));
            Logger.Error(ex.Message, "Error while updating value list choice order");
        }

        return Ok(result);
    }
}
