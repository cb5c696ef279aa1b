using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Technical.Controllers;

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

    /// <remarks>
    /// For easyui (jquery) style parameters :
    /// .page parameter is the number that is asked by the pager
    /// .rows parameter is the number of desired rows
    /// .sort parameter is the sort field for ordering
    /// .order parameter is the sort order for ordering
    /// </remarks>
    public IActionResult GetGridJSON(int page=1, int rows=10, string sort="Id", string order="asc")
    {
            JObject grid = new JObject();
            // total is the full user count, not the page size, so the pager can work out how many
            // pages there are.
            grid.Add("total", _userService.GetAll().Count());
            grid.Add("rows", GetJsonForGrid(page, rows));

            return Content(JsonConvert.SerializeObject(grid), "application/json");
    }

    public JArray GetJsonForGrid(int page=1, int pageSize=10)
    {
        JArray result = new JArray();
        // Pages are 1-based: page 3 with pageSize 10 skips 20 rows and returns rows 21 to 30.
        // Ordering by Id before paging keeps the page contents stable.
        var listUsers = _userService.GetAll().OrderBy(x => x.Id).Skip((page - 1) * pageSize).Take(pageSize);
        
        foreach (var user in listUsers)
        {
            var json = new JObject();
            json.Add("FirstName", user.FirstName);
            json.Add("LastName", user.LastName);
            json.Add("Email", user.Email);
            json.Add("LastConnexion", user.LastConnection);

            result.Add(json);
        }

        return result;
    }
        
}
