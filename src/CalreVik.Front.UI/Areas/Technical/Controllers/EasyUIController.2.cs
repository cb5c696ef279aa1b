/*
 * Serves an EasyUI page and its user grid data: the grid sends page and rows, and gets back a JSON
 * object with the total user count and one page of users.
 */
using Microsoft.AspNetCore.Http;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.UI.Areas.Technical.Models;
using CalreVik.Framework.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [Area("Technical")]
    [RequireAuthentication]
    public class EasyUIController : Controller
    {
        private readonly IUserService _userService;

        public EasyUIController(IUserService userService)
        {
            _userService = userService;
        }

        public IActionResult Index()
        {
            return View("IndexOfEasyUI");
        }

        /// <summary>
        /// sort and order are accepted but unused; rows always come ordered by Id ascending.
        /// </summary>
        public IActionResult GetGridJSON(int page=1, int rows=10, string sort="Id", string order="asc")
        {
            // Total counts every user through a separate GetAll call, whatever the page: with 45
            // users, page 5 of 10 gives total 45 and 5 rows.
            var response = new JObject
            {
                {"total", _userService.GetAll().Count()},
                {"rows", GetJsonForGrid(page, rows)}
            };
            // Serialised with Newtonsoft and returned as raw content typed application/json, so
            // the framework's own JSON settings do not apply.
            return Content(JsonConvert.SerializeObject(response), "application/json");
        }

        public JArray GetJsonForGrid(int page=1, int pageSize=10)
        {
            var items = new JArray();
            // page is 1-based: page 3 with pageSize 10 skips 20 rows; page 0 gives a negative
            // skip.
            var res = _userService.GetAll().OrderBy(x => x.Id).Skip((page - 1) * pageSize).Take(pageSize);
            foreach (var u in res)
            {
                // Each user becomes a flat object of four fields; LastConnection is emitted under
                // the key LastConnexion.
                items.Add(new JObject
                {
                    {"FirstName", u.FirstName},
                    {"LastName", u.LastName},
                    {"Email", u.Email},
                    {"LastConnexion", u.LastConnection}
                });
            }
            return items;
        }
    }
}
