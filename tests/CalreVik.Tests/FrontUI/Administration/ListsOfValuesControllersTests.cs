/*
 * Checks that the value-list choices grid refuses to make a choice the default under a label
 * another choice of the list already has, on create and on update, and that the list keeps its
 * earlier default. Each test builds its own list with a default and a second choice, with the
 * seeded admin set as explicit acting user. Dispose clears that user again so later tests of the
 * shared BackEnd collection do not run under it.
 */
using System;
using System.Linq;
using Autofac;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.ValueLists;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Controllers.ListsOfValues;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// Lists of values and their choices edited from their administration pages by the signed-in admin, on the seeded
    /// back end.
    /// </summary>
    [Collection("BackEnd")]
    public class ListsOfValuesControllersTests : IDisposable
    {
        /// <summary>
        /// Shared by every class of the BackEnd collection, so lists made here stay in the database
        /// for the tests that follow.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        public ListsOfValuesControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// Runs after each test; passing null drops the explicit acting user that
        /// NewChoicesController set.
        /// </summary>
        public void Dispose() => _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(null);

        // The mappers stamp the tracking columns with the acting user, who is the signed-in admin.
        private ValueListChoicesController NewChoicesController()
        {
            _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(_backEnd.Container.Resolve<IUserService>().GetByLogin("Admin"));
            return AdministrationRequest.NewController<ValueListChoicesController>(_backEnd);
        }

        private long NewListWithDefaultChoice(string name)
        {
            // Called only to set the admin as acting user before the list is saved; the controller
            // it returns is dropped.
            NewChoicesController();
            var listId = _backEnd.Container.Resolve<IValueListsManagementService>()
                .Save(new ValueListsEntry { InternalName = name, Name = name, Description = name, MaxSelectionCount = 1 }).ValueList.Id.Value;
            // The two choices take the labels "<name> default" and "<name> other", which the tests
            // reuse to collide with the existing labels.
            NewChoicesController().ValueListChoices_Create(listId, new ValueListChoicesGridViewModel { LabelName = name + " default", IsDefault = true }, new DataSourceRequest());
            NewChoicesController().ValueListChoices_Create(listId, new ValueListChoicesGridViewModel { LabelName = name + " other" }, new DataSourceRequest());
            return listId;
        }

        /// <summary>
        /// Assert.Single fails when the list has no default or more than one, so a refused change
        /// that left two defaults is also caught.
        /// </summary>
        private string DefaultChoiceLabel(long listId) =>
            Assert.Single(_backEnd.Container.Resolve<IValueListChoiceService>().GetAllByValueListId(listId), c => c.IsDefault).GetLabel();

        [Fact]
        public void A_default_choice_refused_for_its_taken_name_leaves_the_list_its_default()
        {
            var listId = NewListWithDefaultChoice("Colours list");

            // The create action answers a refusal as a JsonResult whose value is the
            // UserNotification; "Colours list other" is the label of the list's second choice.
            var refused = Assert.IsType<JsonResult>(NewChoicesController().ValueListChoices_Create(listId,
                new ValueListChoicesGridViewModel { LabelName = "Colours list other", IsDefault = true }, new DataSourceRequest()));

            Assert.Equal("warn", Assert.IsType<UserNotification>(refused.Value).Type);
            Assert.Equal("Colours list default", DefaultChoiceLabel(listId));
        }

        [Fact]
        public void A_choice_made_default_under_a_taken_name_leaves_the_list_its_default()
        {
            var listId = NewListWithDefaultChoice("Sizes list");
            // Single throws unless exactly one choice is not the default, which holds for a list
            // made by NewListWithDefaultChoice.
            var other = _backEnd.Container.Resolve<IValueListChoiceService>().GetAllByValueListId(listId).Single(c => !c.IsDefault);

            // Unlike create, the update action wraps its notification in an OkObjectResult; the
            // new label is the current default's, so making this choice default is refused.
            var refused = Assert.IsType<OkObjectResult>(NewChoicesController().ValueListChoices_Update(listId,
                new ValueListChoicesGridViewModel { Id = other.Id.Value, LabelName = "Sizes list default", IsDefault = true }, new DataSourceRequest()));

            Assert.Equal("warn", Assert.IsType<UserNotification>(refused.Value).Type);
            Assert.Equal("Sizes list default", DefaultChoiceLabel(listId));
        }
    }
}
