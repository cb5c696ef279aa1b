/*
 * Serves a DataTables grid of users with server-side paging, sorting and search. The posted
 * DataTableAjaxPostModel goes from CustomServerSideSearchAction to CustomSearchUsers, which turns
 * the requested column orders into a sort string. It then goes to GetDataFromDbase, which filters,
 * sorts and pages the users from IUserService and also fills the two counts. The action maps the
 * returned page onto UserDataTablesViewModel rows and wraps them in the reply shape the DataTables
 * client reads.
 */
using System.Data;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.BLL.Core.Services.Abstractions;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Framework.Collections;
using CalreVik.Front.UI.Areas.Technical.Models.DataTables;
using Microsoft.AspNetCore.Http;
using CalreVik.Framework.Exceptions;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [Area("Technical")]
    [RequireAuthentication]
    public class DataTablesController : Controller
    {
        /// <summary>
        /// Only these column names can reach the dynamic OrderBy string, and matching ignores case,
        /// so a posted "lastname" is accepted.
        /// </summary>
        private static readonly HashSet<string> SortableColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Id", "FirstName", "LastName", "Email", "Login", "LastConnection"
        };

        private readonly IUserService _userService;

        public DataTablesController(IUserService userService)
        {
            _userService = userService;
        }

        public IActionResult Index() => View("IndexOfDataTables");

        [HttpPost]
        public JsonResult CustomServerSideSearchAction(DataTableAjaxPostModel model)
        {
            // action inside a standard controller
            int filteredResultsCount;
            int totalResultsCount;
            // The filtered and total counts come back through out parameters from the same call
            // that fetches the page.
            var res = CustomSearchUsers(model, out filteredResultsCount, out totalResultsCount);
            var result = new List<UserDataTablesViewModel>(res.Count);
            foreach (var s in res)
                // simple remapping adding extra info to found dataset
                
                    result.Add(new UserDataTablesViewModel
                    {
                        Id = s.Id,
                        FirstName = s.FirstName,
                        LastName = s.LastName,
                        Email= s.Email,
                        Login= s.Login,
                        LastConnection= s.LastConnection
                    });
            return Json(new
            {
                // this is what datatables wants sending back
                draw = model.draw,
                recordsTotal = totalResultsCount,
                recordsFiltered = filteredResultsCount,
                data = result
            });
        }
        private IList<User> CustomSearchUsers(DataTableAjaxPostModel model, out int filteredResultsCount, out int totalResultsCount)
        {
            // action inside a standard controller
            var searchBy = (model.search != null) ? model.search.value : null;
            // length and start map straight onto Take and Skip; for example, start 20 with length
            // 10 returns rows 21 to 30 of the sorted result.
            var take = model.length;
            var skip = model.start;

            var sortBy = string.Empty;
            var sortDir = true;

            if (model.order != null)
                foreach (Order o in model.order)
                {
                    // o.column is an index into model.columns, and the sort key is that column's
                    // data name rather than its position.
                    var column = model.columns[o.column].data;
                    string dir = o.dir.ToLower();
                    // Columns outside SortableColumns and directions other than asc or desc are
                    // skipped without error, so a bad entry just drops out of the sort.
                    if (!SortableColumns.Contains(column) || (dir != "asc" && dir != "desc"))
                        continue;
                    // Entries are joined with commas in the order posted: column 2 "LastName" with
                    // "DESC", then column 0 "Id" with "asc", gives "LastName desc,Id asc", which
                    // Dynamic LINQ reads as a primary and a secondary sort.
                    sortBy += sortBy != string.Empty ? "," : "";
                    sortBy += column + " " + dir;
                }

            // search the dbase taking into consideration table sorting and paging
            var result = GetDataFromDbase(searchBy, take, skip, sortBy, sortDir, out filteredResultsCount, out totalResultsCount);
            if (result == null)
            {
                // empty collection...
                return new List<User>();
            }
            return result;
        }

        private List<User> GetDataFromDbase(string searchBy, int take, int skip, string sortBy, bool sortDir, out int filteredResultsCount, out int totalResultsCount)
        {
            // AsQueryable lets the string-based OrderBy from System.Linq.Dynamic.Core apply to
            // whatever GetAll returns.
            var result = _userService.GetAll().AsQueryable();

            List <User> res;
            if (!string.IsNullOrEmpty(searchBy))
            {

                // Search is a case-insensitive substring match on first name, last name, email or
                // login, with both sides lowered before Contains, and it is applied before sorting
                // and paging.
                res = result.Where(p => searchBy != null && (p.FirstName.ToLower().Contains(searchBy.ToLower()) ||
                                p.LastName.ToLower().Contains(searchBy.ToLower()) ||
                                p.Email.ToLower().Contains(searchBy.ToLower()) ||
                                p.Login.ToLower().Contains(searchBy.ToLower()))).Select(m => new User
                                {
                                    Id = m.Id,
                                    FirstName = m.FirstName,
                                    LastName = m.LastName,
                                    Login = m.Login,
                                    Email = m.Email,
                                    LastConnection = m.LastConnection
                                }).OrderBy(sortBy == string.Empty ? "Id asc" : sortBy).Skip(skip).Take(take).ToList();
            }
            else
            {

                // Without a search every user is projected, then sorted and paged the same way; in
                // both branches an empty sortBy falls back to "Id asc", so Skip and Take work on a
                // fixed order.
                res = result.Select(m => new User
                {
                    Id = m.Id,
                    FirstName = m.FirstName,
                    LastName = m.LastName,
                    Login = m.Login,
                    Email = m.Email,
                    LastConnection = m.LastConnection
                }).OrderBy(sortBy == string.Empty ? "Id asc" : sortBy).Skip(skip).Take(take).ToList();
            }
            // recordsFiltered counts the rows matching the search; recordsTotal counts all rows.
            filteredResultsCount = string.IsNullOrEmpty(searchBy) ? result.Count() :
                result.Count(p => p.FirstName.ToLower().Contains(searchBy.ToLower()) ||
                                p.LastName.ToLower().Contains(searchBy.ToLower()) ||
                                p.Email.ToLower().Contains(searchBy.ToLower()) ||
                                p.Login.ToLower().Contains(searchBy.ToLower()));
            // Neither count is affected by paging, so recordsFiltered equals recordsTotal whenever
            // the search is empty.
            totalResultsCount = result.Count();
            return res;
        }  

        public IActionResult Edit()
        {
            // Edit, Delete and Create all render the same grid page as Index.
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
}
