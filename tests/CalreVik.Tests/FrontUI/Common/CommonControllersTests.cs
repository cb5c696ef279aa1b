/*
 * Drives common-area controllers in-process on the shared seeded back end. It covers value list
 * choices added through the controller and the services behind it, the help window, removing
 * favorites, metadata autocomplete with and without full-text search, and the naming of stored
 * attachments. Controllers are either built by hand from container services or made through
 * helpers of other test classes that give them a signed-in admin context. Tests that change shared
 * state use random suffixes so their names stay new, and restore a setting or the acting user in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.AutoComplete;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.Common
{
    /// <summary>
    /// Common-area controllers called in-process on the seeded back end (they sit behind the licence filter).
    /// </summary>
    [Collection("BackEnd")]
    public class CommonControllersTests
    {
        private readonly BackEndFixture _backEnd;

        public CommonControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// Returns a new controller on every call; the clash test builds two, so the second add
        /// cannot lean on anything held by the first instance.
        /// </summary>
        private ValueListController NewValueListController()
        {
            var container = _backEnd.Container;
            return new ValueListController(container.Resolve<IValueListChoicesManagementService>(),
                container.Resolve<IFieldDomainPropertiesService>(), container.Resolve<IValueListChoiceService>());
        }

        /// <summary>
        /// Reads a property of an anonymous JSON payload by reflection; a wrong name makes
        /// GetProperty return null and the call throw NullReferenceException, and a wrong T throws
        /// InvalidCastException.
        /// </summary>
        private static T Member<T>(object value, string name) => (T)value.GetType().GetProperty(name).GetValue(value);

        [Fact]
        public void Adding_a_choice_to_a_value_list_saves_it_and_a_second_time_reports_the_clash()
        {
            // Takes the first value list not marked protected; First throws if the seed has none.
            var valueList = _backEnd.Container.Resolve<IValueListService>().GetAll().First(v => !v.IsProtected);
            // An eight-character random suffix keeps the choice name unused by other tests, so the
            // first add meets no clash.
            var name = "h5 choice " + Guid.NewGuid().ToString("N").Substring(0, 8);

            var added = Assert.IsType<JsonResult>(NewValueListController().AddNewValueListChoice(valueList.Id, name)).Value;
            var again = Assert.IsType<JsonResult>(NewValueListController().AddNewValueListChoice(valueList.Id, name)).Value;

            // The success payload carries the new choice id; the clash payload carries null there
            // and a single error notification.
            var choiceId = Member<long?>(added, "valueListChoiceId");
            Assert.NotNull(choiceId);
            Assert.Equal("success", Assert.Single(Member<List<UserNotification>>(added, "notifications")).Type);
            // The choice is checked through the choice service as well, not only through the
            // controller's answer.
            Assert.Contains(_backEnd.Container.Resolve<IValueListChoiceService>().GetAllByValueListId(valueList.Id.Value), c => c.Id == choiceId);
            Assert.Null(Member<long?>(again, "valueListChoiceId"));
            Assert.Equal("error", Assert.Single(Member<List<UserNotification>>(again, "notifications")).Type);
        }

        [Fact]
        public void A_value_list_keeps_its_internal_name_and_its_choices_keep_theirs_from_one_save_to_the_next()
        {
            var container = _backEnd.Container;
            var actingUser = container.Resolve<CalreVik.BLL.Core.Authentication.IActingUserManager>();
            var admin = container.Resolve<CalreVik.BLL.Core.Services.Abstractions.IUserService>().GetByLogin("Admin");
            // The saves below run as the seeded Admin; the explicit user is cleared in finally so
            // later tests on the shared container do not inherit it.
            actingUser.SetExplicitUser(admin);
            try
            {
                var lists = container.Resolve<CalreVik.BLL.Services.ValueLists.IValueListsManagementService>();
                var internalName = "h65_list_" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var created = lists.Save(new CalreVik.BLL.Services.ValueLists.ValueListsEntry { InternalName = internalName, Name = "h65 list label", Description = "h65" });
                // A second save with the same internal name but another label must come back as
                // AlreadyExist, so the first list keeps its name.
                var again = lists.Save(new CalreVik.BLL.Services.ValueLists.ValueListsEntry { InternalName = internalName, Name = "h65 other label", Description = "h65" });
                var listId = created.ValueList.Id.Value;
                var choices = new List<ListChoice> { new ListChoice { InternalName = "h65_low", Name = "h65 Low" } };
                var choicesManagement = container.Resolve<IValueListChoicesManagementService>();
                // The same one-choice list is saved twice; the assertions below expect the second
                // save to leave a single choice with the id it got the first time.
                choicesManagement.SaveList(choices, listId, admin);
                var firstId = Assert.Single(container.Resolve<IValueListChoiceService>().GetAllByValueListId(listId)).Id;
                choicesManagement.SaveList(choices, listId, admin);

                Assert.Equal(internalName, created.ValueList.InternalName);
                Assert.Equal(CalreVik.BLL.Services.ValueLists.ValueListsResultEnum.AlreadyExist, again.ValueListsResultEnum);
                Assert.Equal(firstId, Assert.Single(container.Resolve<IValueListChoiceService>().GetAllByValueListId(listId)).Id);
            }
            finally
            {
                actingUser.SetExplicitUser(null);
            }
        }

        [Fact]
        public void The_help_window_gets_the_seeded_help_of_the_page_it_names()
        {
            var container = _backEnd.Container;
            // NewController and SignedInAdmin come from the personal space tests and give the
            // controller a signed-in admin context.
            var controller = PersonalSpace.PersonalSpaceControllersTests.NewController<HelpController>(container, PersonalSpace.PersonalSpaceControllersTests.SignedInAdmin(container));

            // The route values the layout's help window (Views/Shared/_HelpWindow) loads it with.
            var help = Assert.IsType<PartialViewResult>(controller.GetHelp(controllerName: "Dashboard", actionName: "Index", areaName: "Dashboard"));

            Assert.NotNull(help.Model);
            // A page without help gets an empty window, not an error.
            Assert.IsType<EmptyResult>(controller.GetHelp(controllerName: "NoSuchPage", actionName: "Index", areaName: "Dashboard"));
        }

        [Fact]
        public void Removing_an_item_twice_from_the_favorites_reports_an_error_the_second_time()
        {
            var container = _backEnd.Container;
            var metadataId = PersonalSpace.UserCommentsTestData.AnyMetadataInstance(container);
            var navigation = PersonalSpace.PersonalSpaceControllersTests.SignedInAdmin(container);
            // The first removal's answer is not checked, so the item need not start out as a
            // favorite; after this call it is not one.
            PersonalSpace.PersonalSpaceControllersTests.NewController<FavoriteController>(container, navigation).RemoveMetadataFromFavorites(metadataId);

            var again = PersonalSpace.PersonalSpaceControllersTests.NewController<FavoriteController>(container, navigation).RemoveMetadataFromFavorites(metadataId);

            // The JSON value is a list of notifications that holds exactly one, of type error.
            Assert.Equal("error", Assert.Single(Assert.IsAssignableFrom<IList<UserNotification>>(Assert.IsType<JsonResult>(again).Value)).Type);
        }

        [Fact]
        public void Adding_a_choice_without_a_value_list_saves_nothing()
        {
            // With no value list id the action answers with an empty JSON value instead of
            // notifications.
            var json = Assert.IsType<JsonResult>(NewValueListController().AddNewValueListChoice(null, "h5 orphan choice"));

            Assert.Null(json.Value);
        }

        [Fact]
        public void Three_letters_of_an_items_name_suggest_it_with_its_id()
        {
            // Built through the search result view tests' helper; its two out values are not
            // needed here.
            var controller = Views.SearchResultViewsTests.NewController<AutoCompleteController>(_backEnd, out _, out _);

            // Three letters are enough for the plain search to match the start of the seeded name
            // Cotisation.
            var json = Assert.IsType<JsonResult>(controller.AutoCompleteMetadata("Cot"));

            // The seeded example item, under the names the search bar's suggestions read (Label, Id).
            var suggestion = Assert.Single(Assert.IsType<List<AutoCompleteSuggestionModel>>(json.Value), s => s.Label == "Cotisation");
            // Id must equal MetadataInstance.Id, since the suggestions are read by Label and Id.
            Assert.Equal(suggestion.MetadataInstance.Id, suggestion.Id);
        }

        [Fact]
        public void With_the_full_text_search_set_on_as_a_boolean_the_start_of_any_word_of_a_name_suggests_it()
        {
            var settings = _backEnd.Container.Resolve<IApplicationSettingService>();
            // The current value is kept so the finally block can restore it for other tests on the
            // shared back end.
            var before = settings.GetSettingValue("Technical_FullTextSearch");
            // true.ToString() writes "True", the boolean form of the setting this test relies on.
            settings.UpdateSettingValue("Technical_FullTextSearch", true.ToString());
            try
            {
                var controller = Views.SearchResultViewsTests.NewController<AutoCompleteController>(_backEnd, out _, out _);

                var json = Assert.IsType<JsonResult>(controller.AutoCompleteMetadata("pro"));

                // The full-text search matches the start of the name's third word, where the plain search wants its start.
                Assert.Contains(Assert.IsType<List<AutoCompleteSuggestionModel>>(json.Value), s => s.Label == "Coloris du produit");
            }
            finally
            {
                settings.UpdateSettingValue("Technical_FullTextSearch", before);
            }
        }

        [Fact]
        public void A_search_of_only_brackets_and_spaces_suggests_no_metadata_without_searching()
        {
            // No service is given: the text is emptied before any search.
            var controller = new AutoCompleteController(null, null, null, null, null, null, null, null, null, null, null, null);

            var json = Assert.IsType<JsonResult>(controller.AutoCompleteMetadata("[  ]"));

            Assert.Empty(Assert.IsType<List<AutoCompleteSuggestionModel>>(json.Value));
        }

        [Fact]
        public void Two_attachments_of_one_name_sent_within_a_second_are_both_kept()
        {
            // A fresh temporary directory serves as web root; WebRoot comes from the account
            // controller tests and only supplies WebRootPath.
            var webRoot = new Start.AccountControllerTests.WebRoot { WebRootPath = System.IO.Directory.CreateTempSubdirectory("attachments").FullName };
            var attachments = new CalreVik.Front.BLL.FileAttachment.MetadataFileAttachmentUpdateService(new CalreVik.Framework.FileSystem.FileManager(),
                new CalreVik.Front.BLL.MVC.WebsiteHostingHelper(webRoot), new CalreVik.Framework.FileSystem.DirectoryManager());
            // The local helper always names the file notes.txt, so both uploads share one name and
            // differ only in content.
            CalreVik.Framework.FileSystem.Types.MemoryFile Notes(string text) =>
                new("notes.txt", "text/plain", new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(text)));
            // Both are sent early in the same second.
            while (DateTime.Now.Millisecond > 500)
                System.Threading.Thread.Sleep(10);

            var first = attachments.UpdateMetadataFileAttachment(Notes("first"));
            var second = attachments.UpdateMetadataFileAttachment(Notes("second"));

            // Different physical names, and each stored file holding its own text, show the second
            // upload did not overwrite the first.
            Assert.NotEqual(first.PhysicalFileName, second.PhysicalFileName);
            Assert.Equal("first", System.IO.File.ReadAllText(attachments.GetAttachedFile(first.PhysicalFileName).FullName));
            Assert.Equal("second", System.IO.File.ReadAllText(attachments.GetAttachedFile(second.PhysicalFileName).FullName));
        }
    }
}
