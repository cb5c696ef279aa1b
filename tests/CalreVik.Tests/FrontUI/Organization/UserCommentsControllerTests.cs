/*
 * Drives the comment controllers of the Common and Organization areas end to end on the shared
 * seeded back end. Each action call gets a fresh controller from
 * PersonalSpaceControllersTests.NewController, as a separate request would. All calls in a test
 * share one navigation context from SignedInAdmin, which also sets the container's acting user;
 * Dispose clears that user after every test. Comments are told apart by a GUID in their text,
 * because the database is shared by every test in the collection.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Front.UI.Areas.Organization.Models.UserComments;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.PersonalSpace;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using Xunit;
using CommonUserCommentsController = CalreVik.Front.UI.Areas.Common.Controllers.UserCommentsController;
using OrganizationUserCommentsController = CalreVik.Front.UI.Areas.Organization.Controllers.UserCommentsController;

namespace CalreVik.Tests.FrontUI.Organization
{
    /// <summary>
    /// Comments on a metadata instance: posted from the instance's page (Common area), then listed
    /// and edited in the comments management (Organization area), on the seeded back end as the
    /// signed-in administrator.
    /// </summary>
    [Collection("BackEnd")]
    public class UserCommentsControllerTests : System.IDisposable
    {
        private readonly BackEndFixture _backEnd;

        public UserCommentsControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// xUnit disposes each test instance after its test, so the explicit acting user set by
        /// SignedInAdmin never leaks into the next test.
        /// </summary>
        public void Dispose() => _backEnd.Container.Resolve<CalreVik.BLL.Core.Authentication.IActingUserManager>().SetExplicitUser(null);

        /// <summary>
        /// Fails unless the result is a JsonResult holding a list of exactly one notification,
        /// which it returns.
        /// </summary>
        private static UserNotification Posted(IActionResult result) =>
            Assert.Single(Assert.IsType<List<UserNotification>>(Assert.IsType<JsonResult>(result).Value));

        [Fact]
        public void A_comment_posted_on_an_instance_is_listed_in_the_management_grid_and_can_be_edited()
        {
            var container = _backEnd.Container;
            var metadataId = UserCommentsTestData.AnyMetadataInstance(container);
            // Signing in to the instance's own domain gives the admin the roles he owns there.
            var navigation = PersonalSpaceControllersTests.SignedInAdmin(container, container.Resolve<IMetadataInstanceService>().GetById(metadataId).GetDomainId());
            // The GUID makes the text unique, so the grid row can be found among comments other
            // tests leave behind.
            var text = "Is this, still, fed nightly " + System.Guid.NewGuid().ToString("N");

            var posted = Posted(PersonalSpaceControllersTests.NewController<CommonUserCommentsController>(container, navigation)
                .SaveComment(new UserCommentPostViewModel { MetadataInstanceId = metadataId, Content = text }));
            Assert.Equal("success", posted.Type);

            var grid = Assert.IsType<JsonResult>(PersonalSpaceControllersTests.NewController<OrganizationUserCommentsController>(container, navigation)
                .GetComments(new DataSourceRequest()));
            // Assert.Single with a predicate fails if no row, or more than one row, holds the
            // text.
            var row = Assert.Single(((DataSourceResult)grid.Value).Data.Cast<UserCommentsGridViewModel>(), r => r.Content.Contains(text));
            Assert.Equal(metadataId, row.MetadataInstanceId);
            Assert.True(row.AllowEdition);

            var form = Assert.IsType<PartialViewResult>(PersonalSpaceControllersTests.NewController<OrganizationUserCommentsController>(container, navigation)
                .UserCommentEditInPopin(row.Id.Value));
            var edit = Assert.IsType<UserCommentEditInPopinViewModel>(form.Model);
            Assert.Contains(text, edit.Content);
            edit.Content = "Yes every night " + text;
            var edited = Posted(PersonalSpaceControllersTests.NewController<OrganizationUserCommentsController>(container, navigation).UserCommentEditInPopin(edit));

            Assert.Equal("success", edited.Type);
            // The comment is reloaded from the service, and Contains lets the check hold even if
            // the stored content wraps the posted text.
            Assert.Contains("Yes every night", container.Resolve<IUserCommentService>().GetById(row.Id.Value).Content);
        }

        [Fact]
        public void The_comments_of_an_association_are_listed_without_a_posting_right()
        {
            var container = _backEnd.Container;
            var controller = PersonalSpaceControllersTests.NewController<CommonUserCommentsController>(container, PersonalSpaceControllersTests.SignedInAdmin(container));

            // Only an association id is given. RightPost false means the comments are listed while
            // posting is refused.
            var model = Assert.IsType<UserCommentsListViewModel>(Assert.IsType<JsonResult>(controller.GetComments(null, associationId: 1, 0, 10, null, false)).Value);

            Assert.False(model.RightPost);
        }

        [Fact]
        public void The_management_grid_lists_comments_when_one_is_on_an_association()
        {
            var container = _backEnd.Container;
            // First throws when the seed has no association that is not deleted.
            var association = container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>().GetAll().First(a => !a.IsDeleted);
            var metadataId = UserCommentsTestData.AnyMetadataInstance(container);
            var navigation = PersonalSpaceControllersTests.SignedInAdmin(container, container.Resolve<IMetadataInstanceService>().GetById(metadataId).GetDomainId());
            // The comment is tied to an association and to no metadata instance, and its tracking
            // properties are stamped with the admin's id before the save.
            var comment = new CalreVik.BLL.Core.Entities.UserComments.UserComment(container.Resolve<IMetadataTypeService>(), container.Resolve<IMetadataInstanceService>()) { AssociationId = association.Id, Content = "On the link" };
            comment.ManageTrackingProperties(navigation.UserId);
            container.Resolve<IUserCommentService>().Save(comment);

            var grid = PersonalSpaceControllersTests.NewController<OrganizationUserCommentsController>(container, navigation).GetComments(new DataSourceRequest());

            // The only check is that the grid still answers with a DataSourceResult once such a
            // comment exists.
            Assert.IsType<DataSourceResult>(Assert.IsType<JsonResult>(grid).Value);
        }

        [Fact]
        public void A_comment_of_markup_only_is_refused_and_not_saved()
        {
            var container = _backEnd.Container;
            var metadataId = UserCommentsTestData.AnyMetadataInstance(container);
            var navigation = PersonalSpaceControllersTests.SignedInAdmin(container, container.Resolve<IMetadataInstanceService>().GetById(metadataId).GetDomainId());
            // The count is taken before the post, to prove afterwards that nothing was stored.
            var before = container.Resolve<IUserCommentService>().GetAll().Count();

            var posted = Posted(PersonalSpaceControllersTests.NewController<CommonUserCommentsController>(container, navigation)
                .SaveComment(new UserCommentPostViewModel { MetadataInstanceId = metadataId, Content = "<p> </p>" }));

            Assert.Equal("error", posted.Type);
            Assert.Equal(before, container.Resolve<IUserCommentService>().GetAll().Count());
        }
    }
}
