/*
 * Tests that drive the administration controllers in-process against the seeded back end, then
 * check what they saved through the container's services or what their JSON and view answers
 * contain. Every controller comes from NewController, which makes the "Admin" login the acting
 * user before AdministrationRequest builds the controller; Dispose clears that user after each
 * test. The database and container are shared by the whole "BackEnd" collection, so each test
 * makes its own types, categories and workflows under labels no seeded row uses and finds them
 * again by those labels. Some tests also render the real list view to check the script that reads
 * the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Areas.Administration.Controllers.Associations;
using CalreVik.Front.UI.Areas.Administration.Controllers.FieldCategories;
using CalreVik.Front.UI.Areas.Administration.Models.FieldCategories;
using CalreVik.Front.UI.Areas.Administration.Controllers.Workflows;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
using CalreVik.Front.UI.Models.Shared.Metadata;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// Metadata types and workflows made from their administration pages by the signed-in admin, on the seeded back end.
    /// </summary>
    [Collection("BackEnd")]
    public class StructureControllersTests : IDisposable
    {
        /// <summary>
        /// Shared by every test class in the "BackEnd" collection, so rows saved here remain
        /// visible to later tests.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        /// <summary>
        /// xUnit passes in the collection's single fixture instance rather than building a new one
        /// for each test.
        /// </summary>
        public StructureControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// xUnit calls this after each test. The explicit user lives on a container-wide manager,
        /// so without this reset the next test would start already acting as Admin.
        /// </summary>
        public void Dispose() => _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(null);

        // The mappers stamp the tracking columns with the acting user, who is the signed-in admin.
        private T NewController<T>(params object[] arguments) where T : Controller
        {
            // The user is set on the shared manager, not on the controller, so every controller a
            // test makes acts as Admin until Dispose runs.
            _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(_backEnd.Container.Resolve<IUserService>().GetByLogin("Admin"));
            // Extra arguments, such as a url helper, are passed on to AdministrationRequest for
            // the controller's constructor.
            return AdministrationRequest.NewController<T>(_backEnd, arguments);
        }

        [Fact]
        public void A_metadata_type_made_on_its_page_takes_a_field()
        {
            var container = _backEnd.Container;
            // A view model without an id makes MetadataDetails create the type and redirect to it.
            // Requiring a RedirectToActionResult fails the test if the action returns its form
            // instead. Any existing metadata category will do, so the first one is taken.
            var saved = Assert.IsType<RedirectToActionResult>(NewController<MetadataStructureController>().MetadataDetails(new MetadataStructureViewModel
            {
                MetadataType = new MetadataTypeViewModel
                {
                    InternalName = "h25 suppliers",
                    InternalDescription = "h25 suppliers",
                    IsVisible = true,
                    MetadataCategoryId = container.Resolve<IMetadataCategoryService>().GetAll().First().Id.Value
                }
            }));
            // The id comes back boxed in the route values, and the cast only succeeds if it is
            // boxed as a long.
            var typeId = (long)saved.RouteValues["id"];

            // CreateField answers JSON rather than a redirect, so its outcome is read from the
            // value's "message" member.
            var created = Assert.IsType<JsonResult>(NewController<FieldController>().CreateField(new FieldActionViewModel
            {
                Label = "h25 amount",
                MetadataTypeId = typeId,
                DataTypeId = container.Resolve<IDataTypeService>().GetAllForFieldsOrdered().First(d => d.InternalName == "String").Id.Value,
                FieldCategoryId = container.Resolve<IFieldCategoryService>().GetByName("General").Id.Value,
                IsEditable = true
            }));

            // The value is an anonymous object, so its "message" property is read through
            // reflection.
            Assert.Equal("AddSuccess", created.Value.GetType().GetProperty("message").GetValue(created.Value));
            // The answer alone proves nothing about storage, so the field is also looked up among
            // the saved fields of the new type.
            Assert.Contains(container.Resolve<IFieldService>().GetAllForMetadataTypeId(typeId), f => f.GetLabel() == "h25 amount");
        }

        [Fact]
        public void The_first_field_made_in_an_empty_category_of_a_type_is_ordered_first_and_the_next_one_after_it()
        {
            var container = _backEnd.Container;
            // With no Id, the category is created. The action's answer is ignored, and the new
            // category is found by its label below.
            NewController<FieldCategoriesController>(AdministrationRequest.UrlHelper()).CreateOrUpdateFieldCategory(
                new FieldCategoryGridViewModel { Label = "j62 terms", Description = "j62 terms", IsVisible = true, UserUpdatable = true, UserDeletable = true });
            // Looking the category up by name only works because its label is not used by any
            // other category in the shared database.
            var categoryId = container.Resolve<IFieldCategoryService>().GetByName("j62 terms").Id.Value;
            var saved = Assert.IsType<RedirectToActionResult>(NewController<MetadataStructureController>().MetadataDetails(new MetadataStructureViewModel
            {
                MetadataType = new MetadataTypeViewModel { InternalName = "j62 contracts", InternalDescription = "j62 contracts", IsVisible = true, MetadataCategoryId = container.Resolve<IMetadataCategoryService>().GetAll().First().Id.Value }
            }));
            // "id" is lower-case here, while WorkflowAction's redirect below uses "Id".
            var typeId = (long)saved.RouteValues["id"];
            var stringTypeId = container.Resolve<IDataTypeService>().GetAllForFieldsOrdered().First(d => d.InternalName == "String").Id.Value;

            // The fields are made one after another in the same category, so "j62 term" gets order
            // 1 and "j62 notice" gets order 2.
            foreach (var label in new[] { "j62 term", "j62 notice" })
            {
                NewController<FieldController>().CreateField(new FieldActionViewModel
                {
                    Label = label, MetadataTypeId = typeId, DataTypeId = stringTypeId, FieldCategoryId = categoryId, IsEditable = true
                });
            }

            var fields = container.Resolve<IFieldService>().GetAllForMetadataTypeId(typeId);
            // The category was new and empty for this type, so the first field's order starts at 1
            // instead of following the orders of fields in other categories.
            Assert.Equal(1, fields.Single(f => f.GetLabel() == "j62 term").DisplayOrder);
            Assert.Equal(2, fields.Single(f => f.GetLabel() == "j62 notice").DisplayOrder);
        }

        [Fact]
        public void Items_sorted_by_a_decimal_field_of_their_type_come_in_the_order_of_its_values()
        {
            var container = _backEnd.Container;
            var saved = Assert.IsType<RedirectToActionResult>(NewController<MetadataStructureController>().MetadataDetails(new MetadataStructureViewModel
            {
                MetadataType = new MetadataTypeViewModel { InternalName = "j62 parcels", InternalDescription = "j62 parcels", IsVisible = true, MetadataCategoryId = container.Resolve<IMetadataCategoryService>().GetAll().First().Id.Value }
            }));
            var typeId = (long)saved.RouteValues["id"];
            // A Decimal field is chosen so that the sort has to compare numbers, not text.
            NewController<FieldController>().CreateField(new FieldActionViewModel
            {
                Label = "j62 weight", MetadataTypeId = typeId, FieldCategoryId = container.Resolve<IFieldCategoryService>().GetByName("General").Id.Value, IsEditable = true,
                DataTypeId = container.Resolve<IDataTypeService>().GetAllForFieldsOrdered().First(d => d.InternalName == "Decimal").Id.Value
            });
            var fieldService = container.Resolve<IFieldService>();
            var weight = fieldService.GetAllForMetadataTypeId(typeId).Single(f => f.GetLabel() == "j62 weight");
            // The factory is built directly around the field service rather than resolved.
            // SetContext gets a null first argument and the Admin user.
            var values = new CalreVik.BLL.Core.Factories.Meta.FieldValueFactory(fieldService);
            values.SetContext(null, container.Resolve<IUserService>().GetByLogin("Admin"));
            // The root node holds no instance of its own. Only its subnodes are sorted and
            // checked.
            var root = new MetadataInstanceHierarchyNode<SimplifyAssociationInstance>();
            // Compared as text, these values would come out as "10", "2.5", "9.75". Only a numeric
            // sort gives 2.5, 9.75, 10, which is the order the assert expects.
            foreach (var value in new[] { 10m, 2.5m, 9.75m })
            {
                // These instances are never saved. They exist only in memory, each holding one
                // weight value.
                var item = new MetadataInstance(container.Resolve<ITranslationContext>(), fieldService, container.Resolve<IMetadataTypeService>(), container.Resolve<IStateService>(), container.Resolve<IDomainService>()) { MetadataTypeId = typeId };
                item.FieldValues.AddOrUpdate(values.Create(item, weight, value));
                root.Subnodes.Add(new MetadataInstanceHierarchyNode<SimplifyAssociationInstance> { MetadataInstance = item, Parent = root });
            }

            // The nodes are sorted by the values of the weight field.
            root.SortRecursively(weight, 0);

            // The active values come back as strings, so the expected values also pin their
            // format: "10" and "2.5", with no padded decimals.
            Assert.Equal(new[] { "2.5", "9.75", "10" }, root.Subnodes.Select(n => n.MetadataInstance.FieldValues.GetActiveFieldValue(weight).Value));
        }

        [Fact]
        public void A_workflow_made_on_its_page_takes_a_state_and_a_transition()
        {
            // With no id, WorkflowAction creates the workflow. Its redirect carries the new id
            // under "Id".
            var saved = Assert.IsType<RedirectToActionResult>(NewController<WorkflowsController>()
                .WorkflowAction(new WorkflowActionViewModel { InternalName = "h25 workflow", InternalDescription = "h25 workflow", Enabled = true }));
            var workflowId = (long)saved.RouteValues["Id"];

            // StateAction answers a list holding one notification, which the Notification helper
            // unwraps.
            var stateAdded = Notification(NewController<StatesController>()
                .StateAction(new StateActionViewModel { WorkflowId = workflowId, Label = "h25 review", Color = "#3366ff" }));
            // The states are read after the new one is added. Single(s => s.IsStart) requires the
            // workflow to have exactly one start state by then.
            var states = _backEnd.Container.Resolve<IStateService>().GetByWorkflowId(workflowId).ToList();
            // StatesJson is a JSON array of departure state ids. For example, a start state with
            // id 41 gives "[41]", and the transition leads from it to "h25 review". An empty
            // RolesIdJson limits the transition to no roles.
            var transitionAdded = Notification(NewController<TransitionController>().TransitionAction(new TransitionActionViewModel
            {
                WorkflowId = workflowId,
                Label = "h25 submit",
                StatesJson = $"[{states.Single(s => s.IsStart).Id}]",
                ArrivalStateId = states.Single(s => s.GetLabel() == "h25 review").Id,
                RolesIdJson = "[]"
            }));

            Assert.Equal("success", stateAdded.Type);
            Assert.Equal("success", transitionAdded.Type);
        }

        [Fact]
        public void A_new_state_is_given_its_visibility_on_creation_and_a_new_final_state_replaces_the_workflow_final_one()
        {
            var saved = Assert.IsType<RedirectToActionResult>(NewController<WorkflowsController>()
                .WorkflowAction(new WorkflowActionViewModel { InternalName = "h38 workflow", InternalDescription = "h38 workflow", Enabled = true }));
            var workflowId = (long)saved.RouteValues["Id"];

            // StateCreate answers a partial view whose model is the prefilled form, including the
            // visibility options. The test fills in that same form instead of building a new one.
            var form = Assert.IsType<StateActionViewModel>(Assert.IsType<PartialViewResult>(NewController<StatesController>().StateCreate(workflowId)).Model);
            Assert.NotEmpty(form.VisibilityOptions);
            form.Label = "h38 published";
            form.Color = "#339933";
            form.IsFinal = true;
            // Exactly one option is ticked, which is why exactly one visibility row is expected
            // for the state at the end.
            form.VisibilityOptions[0].IsChecked = true;
            var added = Notification(NewController<StatesController>().StateAction(form));

            Assert.Equal("success", added.Type);
            var states = _backEnd.Container.Resolve<IStateService>().GetByWorkflowId(workflowId).ToList();
            // Only one state may be final after the save, and it has to be the new one. The
            // workflow's previous final state has therefore lost that flag.
            var published = Assert.Single(states, s => s.IsFinal);
            Assert.Equal("h38 published", published.GetLabel());
            Assert.Single(_backEnd.Container.Resolve<IStatesMetadataVisibilityOptionService>().GetByStateId(published.Id.Value));
        }

        [Fact]
        public void The_new_workflow_page_lists_every_event_trigger_unchecked()
        {
            // Id 0 stands for a workflow that has not been saved yet, as on the new workflow page.
            var result = Assert.IsType<JsonResult>(NewController<EventsController>().GetEventsTrigger(0, new DataSourceRequest()));

            // The grid data is a list of groups, each holding the triggers of one origin and
            // operation. All groups are flattened so that every trigger is checked.
            var groups = Assert.IsAssignableFrom<IEnumerable<OriginByOperationViewModel>>(((DataSourceResult)result.Value).Data).ToList();
            Assert.NotEmpty(groups);
            Assert.All(groups.SelectMany(g => g.EventsTrigger), trigger => Assert.False(trigger.IsChecked));
        }

        [Fact]
        public async Task Hiding_a_field_category_in_use_answers_the_key_by_which_the_list_script_opens_the_pop_in_of_its_fields()
        {
            var container = _backEnd.Container;
            NewController<FieldCategoriesController>(AdministrationRequest.UrlHelper()).CreateOrUpdateFieldCategory(
                new FieldCategoryGridViewModel { Label = "h61 codes", Description = "h61 codes", IsVisible = true, UserUpdatable = true, UserDeletable = true });
            var category = container.Resolve<IFieldCategoryService>().GetByName("h61 codes");
            var saved = Assert.IsType<RedirectToActionResult>(NewController<MetadataStructureController>().MetadataDetails(new MetadataStructureViewModel
            {
                MetadataType = new MetadataTypeViewModel { InternalName = "h61 suppliers", InternalDescription = "h61 suppliers", IsVisible = true, MetadataCategoryId = container.Resolve<IMetadataCategoryService>().GetAll().First().Id.Value }
            }));
            // An identification field keeps its category from being hidden.
            NewController<FieldController>().CreateField(new FieldActionViewModel
            {
                Label = "h61 supplier code",
                MetadataTypeId = (long)saved.RouteValues["id"],
                DataTypeId = container.Resolve<IDataTypeService>().GetAllForFieldsOrdered().First(d => d.InternalName == "String").Id.Value,
                FieldCategoryId = category.Id.Value,
                IsEditable = true,
                IsPartOfCompositeKey = true
            });
            // The pop-in's links are made by a url helper that has routes (none here).
            var routeData = new Microsoft.AspNetCore.Routing.RouteData();
            // The collection has no routes, so links in the pop-in cannot be resolved to a route,
            // yet the helper can still be called.
            routeData.Routers.Add(new Microsoft.AspNetCore.Routing.RouteCollection());
            // AddRouting supplies the services UrlHelper looks up from the request.
            var request = new Microsoft.AspNetCore.Http.DefaultHttpContext { RequestServices = new ServiceCollection().AddRouting().BuildServiceProvider() };
            var controller = NewController<FieldCategoriesController>(new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(request, routeData, new Microsoft.AspNetCore.Mvc.Abstractions.ActionDescriptor())));

            // The save tries to hide the category while a composite-key field still uses it.
            // Instead of a plain success, the answer carries the Key used to open the pop-in.
            var answer = Assert.IsType<JsonResult>(controller.CreateOrUpdateFieldCategory(
                new FieldCategoryGridViewModel { Id = category.Id, Label = "h61 codes", Description = "h61 codes", IsVisible = false, UserUpdatable = true, UserDeletable = true })).Value;

            // The grid's RequestEnd loads the pop-in of e.response.Key into the row it puts back in edit mode.
            var popIn = Assert.IsType<PartialViewResult>(controller.GetFieldCategoriesAttachment(PersonalSpace.PersonalSpaceControllersTests.Member<string>(answer, "Key")));
            // The pop-in lists one category holding one entity, the new type, with its single
            // field.
            var attached = Assert.Single(((FieldCategoriesReferencesViewModel)popIn.Model).FieldCategories);
            Assert.Equal("h61 supplier code", Assert.Single(Assert.Single(attached.Entities).Fields).FieldLabel);
            // The category is still visible in the database, so the hide was refused and not just
            // reported.
            Assert.True(container.Resolve<IFieldCategoryService>().GetById(category.Id.Value).IsVisible);
            // A second, fully signed-in request is used to render the real list view with its
            // scripts.
            var httpContext = Views.ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _);
            var page = ActivatorUtilities.CreateInstance<FieldCategoriesController>(httpContext.RequestServices, AdministrationRequest.UrlHelper());
            page.ControllerContext = new ControllerContext { HttpContext = httpContext };
            var list = Assert.IsType<ViewResult>(page.FieldCategoriesList());
            // The rendered HTML is searched for the script lines that read e.response.Key and
            // remember the row being edited.
            var html = await Views.ViewRenderingTests.Render(httpContext, "Administration", "FieldCategories", list.ViewName, list.Model);
            Assert.Contains("indexOfEditedFieldCategory = dataSource.indexOf(e.model);", html);
            Assert.Contains("if (e.response.Key != undefined) {", html);
        }

        [Fact]
        public void The_pop_in_of_a_field_category_in_use_links_the_type_and_the_association_definition_by_the_id_their_actions_read()
        {
            var container = _backEnd.Container;
            NewController<FieldCategoriesController>(AdministrationRequest.UrlHelper()).CreateOrUpdateFieldCategory(
                new FieldCategoryGridViewModel { Label = "i60 specs", Description = "i60 specs", IsVisible = true, UserUpdatable = true, UserDeletable = true });
            var category = container.Resolve<IFieldCategoryService>().GetByName("i60 specs");
            // The pop-in's links (and the saved association's answer) are made by the web app's conventional route, whose {id} binds the actions' id.
            var services = new ServiceCollection().AddLogging().AddRouting().BuildServiceProvider();
            var routeData = new Microsoft.AspNetCore.Routing.RouteData();
            var routes = new Microsoft.AspNetCore.Routing.RouteCollection();
            // The handler does nothing, because the route is only used to generate links. The
            // optional {id} segment is what puts the id at the end of each link.
            routes.Add(new Microsoft.AspNetCore.Routing.Route(new Microsoft.AspNetCore.Routing.RouteHandler(_ => Task.CompletedTask),
                "{area}/{controller=Home}/{action=Index}/{id?}", services.GetRequiredService<Microsoft.AspNetCore.Routing.IInlineConstraintResolver>()));
            // Unlike the empty collection in the previous test, this router can build real paths
            // such as "/Administration/MetadataStructure/MetadataDetails/7".
            routeData.Routers.Add(routes);
            var request = new Microsoft.AspNetCore.Http.DefaultHttpContext { RequestServices = services };
            var urlHelper = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(request, routeData, new Microsoft.AspNetCore.Mvc.Abstractions.ActionDescriptor()));
            var saved = Assert.IsType<RedirectToActionResult>(NewController<MetadataStructureController>().MetadataDetails(new MetadataStructureViewModel
            {
                MetadataType = new MetadataTypeViewModel { InternalName = "i60 servers", InternalDescription = "i60 servers", IsVisible = true, MetadataCategoryId = container.Resolve<IMetadataCategoryService>().GetAll().First().Id.Value }
            }));
            var typeId = (long)saved.RouteValues["id"];
            var stringTypeId = container.Resolve<IDataTypeService>().GetAllForFieldsOrdered().First(d => d.InternalName == "String").Id.Value;
            NewController<FieldController>().CreateField(new FieldActionViewModel
            {
                Label = "i60 server code", MetadataTypeId = typeId, DataTypeId = stringTypeId, FieldCategoryId = category.Id.Value, IsEditable = true, IsPartOfCompositeKey = true
            });
            var associations = NewController<AssociationsCommonController>();
            // This controller is not built with a url helper, so its Url property is set
            // afterwards to the routed helper.
            associations.Url = urlHelper;
            // The definition links the new type with any other visible type. Its JSON answer
            // carries the new definition's id under "id".
            var definition = Assert.IsType<JsonResult>(associations.SaveAssociationElementDefinition(new AssociationStructureSaveViewModel
            {
                AssociationLinkTypeId = container.Resolve<IAssociationLinkTypeService>().GetByName("SourceTarget").Id.Value,
                AssociationDefinitionLabelName = "i60 hosts",
                MetadataTypeIds = new List<MetadataTypeInAssociationElementDefinitionViewModel>
                {
                    new() { MetadataTypeId = typeId },
                    new() { MetadataTypeId = container.Resolve<IMetadataTypeService>().GetAll().First(m => m.IsVisible && m.Id != typeId).Id.Value }
                }
            })).Value;
            var definitionId = PersonalSpace.PersonalSpaceControllersTests.Member<long>(definition, "id");
            // A field placed on the association definition, in the same category, gives the
            // category a second entity of another kind.
            NewController<FieldController>().CreateField(new FieldActionViewModel
            {
                Label = "i60 host note", AssociationDefinitionId = definitionId, DataTypeId = stringTypeId, FieldCategoryId = category.Id.Value, IsEditable = true
            });
            // The same routed helper produces the links in the pop-in, so their paths can be
            // compared in full.
            var controller = NewController<FieldCategoriesController>(urlHelper);

            var answer = Assert.IsType<JsonResult>(controller.CreateOrUpdateFieldCategory(
                new FieldCategoryGridViewModel { Id = category.Id, Label = "i60 specs", Description = "i60 specs", IsVisible = false, UserUpdatable = true, UserDeletable = true })).Value;

            var popIn = Assert.IsType<PartialViewResult>(controller.GetFieldCategoriesAttachment(PersonalSpace.PersonalSpaceControllersTests.Member<string>(answer, "Key")));
            var entities = Assert.Single(((FieldCategoriesReferencesViewModel)popIn.Model).FieldCategories).Entities;
            // Each link must end with the id segment that the target action binds. For example,
            // type 7 gives ".../MetadataDetails/7".
            Assert.Equal($"/Administration/MetadataStructure/MetadataDetails/{typeId}", Assert.Single(entities, e => e.Type == "MetadataType").Link);
            Assert.Equal($"/Administration/AssociationDefinitions/MetadataAssociationDetails/{definitionId}", Assert.Single(entities, e => e.Type == "AssociationDefinition").Link);
        }

        // The pop-ins' actions answer the notification of the save, alone in a list.
        private static UserNotification Notification(IActionResult result) =>
            Assert.Single(Assert.IsType<List<UserNotification>>(Assert.IsType<JsonResult>(result).Value));

        [Fact]
        public void The_associations_list_delete_answers_its_notifications_by_the_names_the_list_script_reads()
        {
            // A seeded definition that users may not delete is picked, so the delete below has to
            // be refused. First throws if the seed has no such definition.
            var definition = _backEnd.Container.Resolve<IAssociationDefinitionService>().GetAll().First(d => !d.UserDeletable && !d.IsDeleted);

            var answer = Assert.IsType<JsonResult>(NewController<AssociationDefinitionsController>().AssociationDefinitionsListDelete(new List<long> { definition.Id.Value }, new DataSourceRequest())).Value;

            // The list's script reads result.notifications and result.needPortalRefresh; a seeded definition stays.
            var notification = Assert.Single(PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(answer, "notifications"));
            // The refusal comes as a single "info" notification rather than an error.
            Assert.Equal("info", notification.Type);
            // needPortalRefresh follows whether the definition is a self-association, even though
            // nothing was deleted.
            Assert.Equal(definition.IsSelfAssociation, PersonalSpace.PersonalSpaceControllersTests.Member<bool>(answer, "needPortalRefresh"));
            Assert.False(_backEnd.Container.Resolve<IAssociationDefinitionService>().GetById(definition.Id.Value).IsDeleted);
        }

        [Fact]
        public void The_associations_list_hide_and_delete_with_nothing_ticked_answer_their_messages_by_the_names_the_list_script_reads()
        {
            // The expected messages are the translated labels, so the assert holds whatever the
            // current language is.
            var translations = _backEnd.Container.Resolve<IUITranslationProvider>();
            // An empty id list stands for a list action with no row ticked.
            var hide = NewController<AssociationDefinitionsController>().AssociationDefinitionsListHide(new List<long>(), new DataSourceRequest());
            var delete = NewController<AssociationDefinitionsController>().AssociationDefinitionsListDelete(new List<long>(), new DataSourceRequest());

            // The list's script reads result.notifications (a list its loadNotification loops over) and result.needPortalRefresh.
            foreach (var (result, key) in new[] { (hide, "noSelectedAssociationToHide"), (delete, "noSelectedAssociationToDelete") })
            {
                var answer = Assert.IsType<JsonResult>(result).Value;
                var notification = Assert.Single(PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(answer, "notifications"));
                // The type and the message are compared together as a pair, so one failure shows
                // both.
                Assert.Equal(("info", translations.GetLabel("UI.Administration.AssociationDefinitionAction", key)), (notification.Type, notification.Message));
                Assert.False(PersonalSpace.PersonalSpaceControllersTests.Member<bool>(answer, "needPortalRefresh"));
            }
        }
    }
}
