/*
 * Serves the usage statistics page for administration. The page action reloads every session
 * record into the HTTP session and fills the display-mode dropdown. Each graph action then builds
 * a graph model for one measure (distinct users, total minutes or session count) and renders it as
 * a partial view. Graph requests reuse the session list cached by DefineContextSession, so they
 * show the data as it was at the last page load. For each axis date, sessions are filtered by user
 * and period and then split into user, API and extension-usage series.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Administration.Models.Utilization;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.Statistics;

[Area("Administration")]
[FeatureRequirement("Administration_Statistic_Users")]
public class UtilizationController : CalreVikControllerBase
{
    #region Fields
    private static new readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly ISessionService _sessionService;
    private readonly IUserService _userService;
    #endregion

    #region Constructors

    public UtilizationController(ISessionService sessionService, IUserService userService)
    {
        _sessionService = sessionService;
        _userService = userService;
    }

    #endregion

    #region Actions
    [RequireAuthentication]
    public IActionResult Index()
    {
        // The graphs are drawn with Chart.js, which the layout loads for the pages that ask for it.
        var model = new UtilizationViewModel { UseChartJsLibrary = true };
        // forceReload makes opening the page replace any cached session list, so graphs requested
        // afterwards read fresh data from the session service.
        DefineContextSession(forceReload: true);
        LoadDisplayModes(model);

        return View(model);
    }

    /// <summary>
    /// Adds one dropdown entry for each value of the display-mode enum, with its description as the
    /// text and its numeric value as the key, then selects the entry whose value is 0.
    /// </summary>
    private void LoadDisplayModes(UtilizationViewModel model)
    {
        var modes = EnumTools.GetValues<UsageStatisticDisplayModeEnum>();
        foreach (var mode in modes)
        {
            model.DisplayModes.Add(
                new Models.ListsOfValues.EditorTemplates.DropDownListViewModel(mode.GetDescription(), (long)mode,
                    "UsageStatisticDisplayModeEnum"));
        }

        model.DisplayModeSelected = 0;
    }

    /// <summary>
    /// Builds a suggestion for every active user as "first last" with the user id. When text is
    /// given, it keeps only names that contain it, ignoring case; for example "dup" keeps "Anne
    /// Dupont". A null or empty text returns all users.
    /// </summary>
    public JsonResult GetUsersList(string text)
    {
        var users = _userService.GetAllActiveUsers().ToList();

        var result = new List<ComboboxSuggestionViewModel>();
        foreach (var user in users)
        {
            // Id is taken as set on every active user; a user without one throws here.
            result.Add(new ComboboxSuggestionViewModel($"{user.FirstName} {user.LastName}", user.Id!.Value));
        }

        if (!string.IsNullOrEmpty(text))
        {
            result = result.Where(d => d.Text.ToLower().IndexOf(text.ToLower()) >= 0).ToList();
        }

        return new JsonResult(result);
    }

    [HttpGet]
    public IActionResult LoadUsersGraph(UsageStatisticDisplayModeEnum displayMode, long? userId = null)
    {
        var model = new UtilizationGraphViewModel(UsageStatisticContextEnum.Users, displayMode);
        BuildGraph(model, userId);
        return PartialView("~/Areas/Administration/Views/Utilization/_UtilizationGraphContext.cshtml", model);
    }

    [HttpGet]
    public IActionResult LoadDurationGraph(UsageStatisticDisplayModeEnum displayMode, long? userId = null)
    {
        var model = new UtilizationGraphViewModel(UsageStatisticContextEnum.Duration, displayMode);
        BuildGraph(model, userId);
        return PartialView("~/Areas/Administration/Views/Utilization/_UtilizationGraphContext.cshtml", model);
    }

    [HttpGet]
    public IActionResult LoadSessionGraph(UsageStatisticDisplayModeEnum displayMode, long? userId = null)
    {
        var model = new UtilizationGraphViewModel(UsageStatisticContextEnum.Session, displayMode);
        BuildGraph(model, userId);
        return PartialView("~/Areas/Administration/Views/Utilization/_UtilizationGraphContext.cshtml", model);
    }

    /// <summary>
    /// Returns the list stored in the HTTP session under the usage statistics key. When the key is
    /// absent or forceReload is true, it loads every session from the session service and stores
    /// that list instead.
    /// </summary>
    private List<Session> DefineContextSession(bool forceReload = false)
    {
        if (!forceReload && ContextAccessor.KeyExistsInSession(SessionKeys.UsageStatisticsSessions))
        {
            return ContextAccessor.GetElementInSession<List<Session>>(SessionKeys.UsageStatisticsSessions);
        }

        var sessions = _sessionService.GetAll().ToList();
        ContextAccessor.SetElementInSession(SessionKeys.UsageStatisticsSessions, sessions);
        return sessions;
    }

    private void BuildGraph(UtilizationGraphViewModel model, long? userId)
    {
        var sessions = DefineContextSession(forceReload: false);

        // 2 - build axeY
        DateTime? dateTimeEnd = null;
        // dateTimeEnd holds the axis date of the previous iteration and is passed to
        // BuildGraphValues as the start of its range; on the first date it is null, so that range
        // falls back to the single day before.
        foreach (var dateAxeX in model.AxeX)
        {
            // The look-back window is one day by default, seven days for Week and one calendar
            // month for Month. A session qualifies when it was created after limitDate and at or
            // before the axis date.
            var limitDate = dateAxeX.AddDays(-1);
            if (model.DisplayMode == UsageStatisticDisplayModeEnum.Week)
            {
                limitDate = dateAxeX.AddDays(-7);
            }
            else if (model.DisplayMode == UsageStatisticDisplayModeEnum.Month)
            {
                limitDate = dateAxeX.AddMonths(-1);
            }
            var sessionsForDate = new List<Session>();
            if (userId.HasValue)
            {
                sessionsForDate = sessions.Where(m => m.UserId == userId.Value &&
                                                      m.CreationTime <= dateAxeX &&
                                                      m.CreationTime > limitDate)
                    .ToList();
            }
            else
            {
                sessionsForDate = sessions.Where(m =>
                        m.CreationTime <= dateAxeX && m.CreationTime > limitDate)
                    .ToList();
            }

            // 2.1 - on défini le nombre de session des users
            var sessionsUser = sessionsForDate.Where(s => s.IsApiSession == false).ToList();
            // BuildGraphValues narrows sessionsForDate further, to the range from the previous
            // axis date (inclusive) up to this one, so in Week mode the first point counts only
            // its last day.
            var value = BuildGraphValues(model, sessionsUser, dateAxeX, dateTimeEnd);
            model.NumbersForDate.Add(dateAxeX, value);

            // 2.1 - on défini le nombre de session des APIs
            var sessionsApi = sessionsForDate.Where(s => s.IsApiSession).ToList();
            var valueApi = BuildGraphValues(model, sessionsApi, dateAxeX, dateTimeEnd);
            model.ApiNumbersForDate.Add(dateAxeX, valueApi);

            // Extension usage is filtered on the whole period set, whatever the API flag is.
            var sessionsExtension = sessionsForDate.Where(s => s.ExtensionUsage).ToList();
            model.ExtensionNumbersForDate.Add(dateAxeX, BuildGraphValues(model, sessionsExtension, dateAxeX, dateTimeEnd));
            
            dateTimeEnd = dateAxeX;
        }
    }

    /// <summary>
    /// Returns 0 when no session falls in the range, which also keeps Aggregate from running on an
    /// empty sequence, where it would throw. Users counts distinct user ids and Session counts
    /// sessions. Duration adds up the durations and truncates the total minutes. Any other context
    /// stays 0.
    /// </summary>
    private long BuildGraphValues(UtilizationGraphViewModel model,
        List<Session> sessions,
        DateTime dateTimeEnd,
        DateTime? dateTimeStart = null)
    {
        dateTimeStart ??= dateTimeEnd.AddDays(-1);
        long result = 0;

        // on sélectionne les sessions par plage de temps
        var sessionForRange = sessions.Where(mi =>
            mi.CreationTime <= dateTimeEnd &&
            mi.CreationTime >= dateTimeStart);

        if (sessionForRange.Any())
        {
            // on calcule la donnée en fonction du context
            if (model.Context == UsageStatisticContextEnum.Users)
            {
                result = sessionForRange
                    .DistinctBy(m => m.UserId)
                    .Count();
            }
            else if (model.Context == UsageStatisticContextEnum.Duration)
            {
                // Example: durations of 30 min and 45 min 30 s add up to 75.5 minutes, which is
                // stored as 75.
                result = (long)sessionForRange
                    .Select(s => s.Duration!)
                    .Aggregate((accumulatedTime, current) => accumulatedTime.Add(current))
                    .TotalMinutes;
            }
            else if (model.Context == UsageStatisticContextEnum.Session)
            {
                result = sessionForRange
                    .Count();
            }
        }

        return result;
    }
    #endregion
}
