/*
 * Answers server-side requests from a DataTables grid of users. CustomServerSideSearchAction hands
 * the bound request to CustomSearchUsers, which builds a search term, a skip/take window and an
 * ordering string limited to SortableColumns. GetDataFromDbase then runs dynamic LINQ over the
 * user service's list and returns one page plus the filtered and total counts. The action copies
 * the page into row view models and echoes draw so the client can match the reply to its request.
 * Edit, Delete and Create render the same index view as Index.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Technical.Models.DataTables;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using System;
using CalreVik.BLL.Core.Entities.Users;
using System.Linq.Dynamic.Core;
using LinqKit;

namespace CalreVik.Front.UI.Areas.Technical.Controllers;

[Area("Technical")]
[RequireAuthentication]
public class DataTablesController : Controller
{
    /// <summary>
    /// Only these property names may enter the dynamic LINQ ordering string, and any other posted
    /// column name is dropped from the sort; the lookup ignores case.
    /// </summary>
    private static readonly HashSet<string> SortableColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "Id", "FirstName", "LastName", "Login", "Email", "LastConnection"
    };

    private readonly IUserService _userService;

    public DataTablesController(
        IUserService userService)
    {
        _userService = userService;
    }

    public IActionResult Index()
    {
        return View("IndexOfDataTables");
    }

    /// <remarks>
    /// see
    /// http://datatables.net/manual/server-side#Reply-to-a-server-side-request
    /// http://stackoverflow.com/questions/866960/how-to-set-pagesize-in-dynamic-linq
    /// http://datatables.net/manual/server-side
    /// http://stackoverflow.com/questions/6748936/dataquery-example-with-net-dynamic
    /// </remarks>
    [HttpPost]
    public JsonResult CustomServerSideSearchAction(DataTableAjaxPostModel model)
    {
        int filteredResultsCount;
        int totalResultsCount;

        var users = CustomSearchUsers(model, out filteredResultsCount, out totalResultsCount);

        var data = new List<UserDataTablesViewModel>(users.Count);

        foreach (var user in users)
        {
            data.Add(new UserDataTablesViewModel
            {
                Id = user.Id,
                FirstName = user.FirstName,
                LastName = user.LastName,
                Email = user.Email,
                Login = user.Login,
                LastConnection = user.LastConnection
            });
        }
             
        return Json(new
        {
            //this is what datatables wants sending back
            draw = model.draw,

            //put number of records and number of filtered records                
            recordsTotal = totalResultsCount,
            recordsFiltered = filteredResultsCount,

            //put result of the query
            data = data
        });
    }

    /// <summary>
    /// Turns the posted model into a search term, a paging window and an ordering string, then
    /// passes the query on. start is the zero-based offset and length is the page size, so start 20
    /// with length 10 yields the 21st to 30th sorted rows.
    /// </summary>
    private IList<User> CustomSearchUsers(DataTableAjaxPostModel model, out int filteredResultsCount, out int totalResultsCount)
    {
        var searchBy = (model.search != null) ? model.search.value : null;

        var take = model.length;
        var skip = model.start;

        var sortBy = string.Empty;
        var sortDir = true;

        if (model.order == null)
        {
            sortBy = string.Empty;
            sortDir = true;

        }
        else
        {
            foreach (var order in model.order)
            {
                // Each order entry points to a column by index, so the sort name is that column's
                // data value; dir is lowered, and anything but desc becomes asc.
                var columnName = model.columns[order.column].data;
                var columnOrder = order.dir.ToLower() == "desc" ? "desc" : "asc";

                if (columnName == null || !SortableColumns.Contains(columnName))
                {
                    continue;
                }

                // Joins accepted columns with commas in the posted order. For example, column 1
                // LastName DESC followed by column 3 Email asc gives LastName desc,Email asc,
                // while an unlisted column adds nothing.
                sortBy += sortBy != string.Empty ? "," : "";
                sortBy += columnName + " " + columnOrder;
            }
        }

        var result = GetDataFromDbase(searchBy, take, skip, sortBy, sortDir, out filteredResultsCount, out totalResultsCount);
        if (result == null)
        {
            return new List<User>();
        }
        else
        {
            return result;
        }

    }

    /// <summary>
    /// Queries the user service's list, applying the search only when a term is given, then
    /// projects, orders, skips and takes one page. The out counts are computed afterwards by
    /// separate Count calls.
    /// </summary>
    private List<User> GetDataFromDbase(string searchBy, int take, int skip, string sortBy, bool sortDir, out int filteredResultsCount, out int totalResultsCount)
    {
        // Make sure the database engine supports dynamic LINQ queries, through use of System.Linq.Dynamic.Core

        // Note for Sql:
        // See https://stackoverflow.com/questions/5391284/select-query-with-or-condition-and-null-parameters

        var filter = _userService.GetAll().AsQueryable();
        List<User> users;
        var matched = filter;

        // search the dbase taking into consideration table sorting and paging
        if (!string.IsNullOrEmpty(searchBy))
        {
            // Case-insensitive substring match on first name, last name, email or login; for
            // example, the term SMI matches the last name Smith.
            var result = filter
                .AsExpandable()
                .Where(p => searchBy != null &&
                       (p.FirstName.ToLower().Contains(searchBy.ToLower()) ||
                        p.LastName.ToLower().Contains(searchBy.ToLower()) ||
                        p.Email.ToLower().Contains(searchBy.ToLower()) ||
                        p.Login.ToLower().Contains(searchBy.ToLower())
                        )
                      );
            // Kept so the filtered count uses the searched set before paging.
            matched = result;
            // An empty sort string falls back to Id ascending, so paging always has a fixed order.
            users = result
                .Select(x => new User
                {
                    Id = x.Id,
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    Login = x.Login,
                    Email = x.Email,
                    LastConnection = x.LastConnection
                })
                .OrderBy(sortBy == string.Empty ? "Id asc" : sortBy)
                .Skip(skip)
                .Take(take)
                .ToList();
        }
        else
        {
            var result = filter
                .AsExpandable()
                .Select(x => new User
                {
                    Id = x.Id,
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    Login = x.Login,
                    Email = x.Email,
                    LastConnection = x.LastConnection
                })
                .OrderBy(sortBy == string.Empty ? "Id asc" : sortBy)
                .Skip(skip)
                .Take(take);
            users = result.ToList();
        }

        // Neither count is paged. With no search term, matched is still the whole set, so the
        // filtered and total counts are equal.
        filteredResultsCount = matched.Count();
        totalResultsCount = filter.Count();

        return users;
    }

    public IActionResult Edit()
    {
        return Index();
    }

    public IActionResult Delete()
    {
        return Index();
    }

    public IActionResult Create()
    {
        return Index();
    }
}
