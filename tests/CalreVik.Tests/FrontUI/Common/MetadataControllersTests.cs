/*
 * Drives the Common area's metadata type list, type hierarchy, tag and export controllers, plus
 * the advanced module's metadata create action, against the shared seeded back end. Each test
 * builds fresh controllers through NewController, which signs the admin in and gives every
 * controller its own in-memory session. JSON answers built as anonymous objects are read back by
 * property name through Member. Dispose runs after every test and clears the explicit acting user
 * on the shared container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Tests.Database;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Tests.FrontUI.PersonalSpace;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Session;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;
using AdvancedMetadataController = CalreVik.Front.UI.Areas.AdvancedModule.Controllers.MetadataController;

namespace CalreVik.Tests.FrontUI.Common
{
    /// <summary>
    /// The Common area's metadata controllers (and the advanced module's metadata action) called in-process on the
    /// seeded back end, as the signed-in admin (they sit behind the licence filter).
    /// </summary>
    [Collection("BackEnd")]
    public class MetadataControllersTests : IDisposable
    {
        private readonly BackEndFixture _backEnd;

        public MetadataControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// xUnit makes a new instance and calls Dispose for each test, so the acting user is reset
        /// before the next test of the collection reuses the container.
        /// </summary>
        public void Dispose() => _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(null);

        private T NewController<T>() where T : Controller
        {
            // Each call gives the new controller a new in-memory cache and session, so two
            // controllers in one test share no session state; whatever the second one sees comes
            // from the database.
            var controller = PersonalSpaceControllersTests.NewController<T>(_backEnd.Container, PersonalSpaceControllersTests.SignedInAdmin(_backEnd.Container));
            // The view models and the error redirections keep their state in the session.
            controller.HttpContext.Features.Set<ISessionFeature>(new SessionFeature
            {
                Session = new DistributedSession(new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions())),
                    "metadata-test", TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(1), () => true, NullLoggerFactory.Instance, true)
            });
            return controller;
        }

        /// <summary>
        /// Reads a public property of the boxed JSON value by reflection. A missing name makes
        /// GetProperty return null and the call throw, and the cast must match the property's type,
        /// such as long? for TagId.
        /// </summary>
        private static T Member<T>(object value, string name) => (T)value.GetType().GetProperty(name).GetValue(value);

        [Fact]
        public void The_metadata_action_refuses_a_type_outside_the_admins_rights()
        {
            var controller = NewController<AdvancedMetadataController>();

            // The id long.MaxValue is beyond what the seed holds, and any answer other than the
            // create view passes.
            Assert.IsNotType<ViewResult>(controller.MetadataInstanceCreate(long.MaxValue));
        }

        [Fact]
        public void The_metadata_type_list_holds_the_readable_types_filtered_by_text()
        {
            var controller = NewController<MetadataTypeListController>();
            var all = controller.GetMetadataTypeListForRead(null);
            Assert.NotEmpty(all);

            var first = all.First();
            // Filtering on the first type's own label must keep that type and can only shrink the
            // list, however many other labels also match.
            var filtered = NewController<MetadataTypeListController>().GetMetadataTypeListForRead(first.MetadataTypeLabel);

            Assert.Contains(filtered, t => t.MetadataTypeId == first.MetadataTypeId);
            Assert.True(filtered.Count <= all.Count);
        }

        [Fact]
        public void The_hierarchy_of_a_type_is_answered_as_json()
        {
            var typeId = _backEnd.Container.Resolve<IMetadataTypeService>().GetAll().First().Id.Value;

            var json = NewController<MetadataTypeHierarchyController>().GetHierarchies(typeId, null);

            Assert.NotNull(json.Value);
        }

        [Fact]
        public void A_new_tag_is_saved_and_the_same_name_again_is_refused()
        {
            // A GUID in the N format has 32 hex digits; keeping 8 of them makes the name unique
            // across runs on the shared database, so the first call really adds a new tag.
            var name = "h23tag" + Guid.NewGuid().ToString("N").Substring(0, 8);

            var added = Assert.IsType<JsonResult>(NewController<TagController>().AddNewTag(name)).Value;
            // The second controller has a fresh session, so the refusal of the repeated name rests
            // on the tag stored by the first call.
            var again = Assert.IsType<JsonResult>(NewController<TagController>().AddNewTag(name)).Value;

            var tagId = Member<long?>(added, "TagId");
            Assert.NotNull(tagId);
            Assert.Equal("success", Assert.Single(Member<List<UserNotification>>(added, "Notifications")).Type);
            Assert.Equal(name, _backEnd.Container.Resolve<ITagService>().GetById(tagId.Value).InternalName);
            Assert.Equal("error", Assert.Single(Member<List<UserNotification>>(again, "Notifications")).Type);
        }

        [Fact]
        public void Removing_a_tag_assignment_without_a_metadata_asks_no_portal_refresh()
        {
            // No metadata id is passed, and only the refresh flag is checked, not what became of
            // the assignment.
            var json = Assert.IsType<JsonResult>(NewController<TagController>().DeleteTagAssignment(1, null));

            Assert.False(Member<bool>(json.Value, "RequirePortalRefresh"));
        }

        [Fact]
        public void The_export_popin_carries_the_export_parameters()
        {
            // Built with new, outside the container and with no signed-in user. The arguments 12
            // and 7 are expected back as OriginEntityId and MetadataInstanceId.
            var view = Assert.IsType<PartialViewResult>(new ExportController().PopInExport(12, "text", "AdvancedModuleGrid", "MetadataList", default, 7));

            Assert.Equal("~/Areas/Common/Views/Export/_PopIn.cshtml", view.ViewName);
            var model = Assert.IsType<CalreVik.Front.UI.Areas.Common.Models.Export.ExportParameterViewModel>(view.Model);
            Assert.Equal(12, model.OriginEntityId);
            Assert.Equal(7, model.MetadataInstanceId);
        }
    }
}
