/*
 * Backs a Kendo UI grid for managing users, open only to signed-in users holding the
 * Security_Users feature. UsersList turns each user into a UserGridViewModel and lets
 * ToDataSourceResult apply the grid's paging, sorting and filtering. CreateUser and UpdateUser
 * save posted rows through IUserService and echo each row back along with any ModelState errors.
 * HierarchyBinding_Orders feeds a nested grid with a user's group membership records.
 */
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using System.Linq.Expressions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.UI.Areas.Administration.Models.Users;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [Area("Technical")]
    [RequireAuthentication]
    [FeatureRequirement("Security_Users")]
    public class TelerikController : Controller
    {
        private readonly IUserService _userService;
        private readonly IUserInUserGroupService _userInUserGroupService;
        private readonly ILanguageService _languageService;
        private readonly IUITranslationProvider _translationProvider;

        public TelerikController(IUserService userService, IUserInUserGroupService userInUserGroupService,
            ILanguageService languageService ,IUITranslationProvider translationProvider)
        {
            _userService = userService;
            _userInUserGroupService = userInUserGroupService;
            _languageService = languageService;
            _translationProvider = translationProvider;
        }

        public IActionResult Index()
        {
            var res =this.HttpContext.User.Identity.Name;
            return View("IndexOfTelerik");
        }

        public ActionResult UsersList([DataSourceRequest] DataSourceRequest request)
        {
            var userList = _userService.GetAll().Select(u =>
            {
                // A new view model is built for each user, and the picture service is resolved
                // from the request's service provider each time rather than injected through the
                // constructor.
                var user = new UserGridViewModel(_translationProvider,
                    (IUserPictureService)HttpContext.RequestServices.GetService(typeof(IUserPictureService)));
                user.LoadUser(u);
                return user;
            });
            // The statement lambda makes this an in-memory projection, which runs only as
            // ToDataSourceResult enumerates the sequence to apply the request's operations.
            return Json(userList.ToDataSourceResult(request));
        }

        [HttpPost]
        public IActionResult CreateUser([DataSourceRequest] DataSourceRequest request, UserGridViewModel user)
        {
            // When the model is null or invalid nothing is saved, and the row goes back unchanged
            // together with the ModelState errors for the grid to display.
            if (user != null && ModelState.IsValid)
            {
                var newUser = new User
                {
                    Login = user.Login,
                    Email = user.Email,
                    LastName = user.LastName,
                    FirstName= user.FirstName,
                    DefaultLanguageId = _languageService.GetDefaultLanguage().Id.GetValueOrThrow()
                };
                _userService.Save(newUser);
                user.Id = newUser.Id.GetValueOrThrow();
            }

            // The posted view model is returned, not the saved entity, so its Id is taken from
            // newUser.
            return Json(new[] { user }.ToDataSourceResult(request, ModelState));
        }

        [HttpPost]
        public IActionResult UpdateUser([DataSourceRequest] DataSourceRequest request, UserGridViewModel user)
        {
            if (user != null && ModelState.IsValid)
            {
                // The posted fields are copied onto the loaded entity before it is saved.
                var userGrid = _userService.GetById(user.Id);
                userGrid.Login = user.Login;
                userGrid.Email = user.Email;
                userGrid.LastName = user.LastName;
                userGrid.FirstName = user.FirstName;
                // Fields the grid does not post keep the values loaded from the store.
                _userService.Save(userGrid);
            }

            return Json(new[] { user }.ToDataSourceResult(request, ModelState));
        }

        public IActionResult DeleteUser()
        {
            return null;
        }

        public ActionResult HierarchyBinding_Orders(int userId, [DataSourceRequest] DataSourceRequest request)
        {
            // Group membership records for the given userId are shaped by the same request-driven
            // paging and sorting as the main grid.
            return Json(_userInUserGroupService.GetForUser(userId).ToDataSourceResult(request));
        }

       
    }
}
