/*
 * Runs the database model consistency check and renders its messages on a technical page. The
 * single action calls the checker, wraps the result in a view model built with the message factory
 * and the context accessor, and loads the messages into it.
 */
using CalreVik.DAL.Model.ConsistencyChecker;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Technical.Models;
using CalreVik.Front.UI.Models.Shared.Messages;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.Setup
{
    [FeatureRequirement("Administration_Advanced")]
    [Area("Technical")]
    public class IntegrityController : CalreVikControllerBase
    {
        /// <summary>
        /// The checker is injected; the message factory is resolved per request instead.
        /// </summary>
        private readonly ICalreVikModelConsistencyChecker _dbModelConsistencyChecker;
        
        public IntegrityController(ICalreVikModelConsistencyChecker dbModelConsistencyChecker)
        {
            _dbModelConsistencyChecker = dbModelConsistencyChecker;
        }
        
        [RequireAuthentication]
        public IActionResult VerifyModel()
        {
            // The check runs afresh on every request to this action.
            var messages = _dbModelConsistencyChecker.CheckModelIntegrity();
            var model = new DBSchemaCheckResultModel(GetService<MessageModelFactory>(), ContextAccessor)
            {
                ActionLabel = "VerifyModel",
                ControllerLabel = "Integrity",
                AreaLabel = "Technical",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                DisplayingTagsBelowSearchBar = false,
                DisplayingWelcomeMessage = false
            };
            // Load is called after the layout flags are set, filling the model with the checker's
            // messages.
            model.Load(messages);

            return View(model);
        }
    }
}
