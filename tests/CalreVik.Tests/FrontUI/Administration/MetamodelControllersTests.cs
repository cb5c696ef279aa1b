/*
 * Calls the administration controllers for fields, the metadata structure and the custom interface
 * in-process on the shared seeded back end, then reads the result back through the services.
 * Controllers come from AdministrationRequest.NewController, and anonymous JSON answers are read
 * by property name through Member. The field tests build a string field on the first visible
 * metadata type, so the seed data must hold a visible type with at least one field and a data type
 * named String. The theme test works in a temporary web root that it deletes at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Models.Shared.Metadata;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using CalreVik.Front.UI.Areas.Administration.Models.MetadataStructure;
using CalreVik.Tests.Database;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// Metamodel administration (fields, metadata structure, custom interface) called in-process on the seeded back
    /// end by the signed-in admin (behind the licence filter).
    /// </summary>
    [Collection("BackEnd")]
    public class MetamodelControllersTests
    {
        private readonly BackEndFixture _backEnd;

        public MetamodelControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// Reads a property of an anonymous answer by reflection; a wrong name makes GetProperty
        /// return null and the GetValue call throw, and a wrong T makes the cast throw.
        /// </summary>
        private static T Member<T>(object value, string name) => (T)value.GetType().GetProperty(name).GetValue(value);

        /// <summary>
        /// Builds the form a new string field posts; the label also goes in as internal
        /// description, and the test further on finds the field by an internal name equal to that
        /// label.
        /// </summary>
        private FieldActionViewModel NewStringField(CalreVik.BLL.Core.Entities.Meta.MetadataType metadataType, string label)
        {
            var container = _backEnd.Container;
            return new FieldActionViewModel
            {
                MetadataTypeId = metadataType.Id,
                Label = label,
                InternalDescription = label,
                DataTypeId = container.Resolve<IDataTypeService>().GetAllForFieldsOrdered().First(d => d.InternalName == "String").Id.Value,
                FieldCategoryId = container.Resolve<IFieldService>().GetAllForMetadataType(metadataType).First().FieldCategoryId.Value,
                IsEditable = true,
                UserDeletable = true
            };
        }

        /// <summary>
        /// The first visible type in the order GetAll returns, shared by all tests that call it.
        /// </summary>
        private CalreVik.BLL.Core.Entities.Meta.MetadataType SomeMetadataType() =>
            _backEnd.Container.Resolve<IMetadataTypeService>().GetAll().First(m => m.IsVisible);

        [Fact]
        public void A_field_created_on_a_metadata_type_is_added_to_its_fields()
        {
            var metadataType = SomeMetadataType();

            var json = Assert.IsType<JsonResult>(AdministrationRequest.NewController<FieldController>(_backEnd)
                .CreateField(NewStringField(metadataType, "h25 added field")));

            Assert.Equal("AddSuccess", Member<string>(json.Value, "message"));
            Assert.Equal("success", Member<UserNotification>(json.Value, "notification").Type);
            Assert.Contains(_backEnd.Container.Resolve<IFieldService>().GetAllForMetadataTypeId(metadataType.Id.Value),
                f => f.InternalName == "h25 added field");
        }

        [Fact]
        public void A_field_under_a_label_the_type_already_has_is_refused_with_an_error()
        {
            var metadataType = SomeMetadataType();
            // Reusing an existing field's internal name as the new label is what the controller
            // refuses as AlreadyExist.
            var existing = _backEnd.Container.Resolve<IFieldService>().GetAllForMetadataType(metadataType).First();

            var json = Assert.IsType<JsonResult>(AdministrationRequest.NewController<FieldController>(_backEnd)
                .CreateField(NewStringField(metadataType, existing.InternalName)));

            Assert.Equal("AlreadyExist", Member<string>(json.Value, "message"));
            Assert.Equal("error", Member<UserNotification>(json.Value, "notification").Type);
        }

        [Fact]
        public void A_field_renamed_from_its_pop_in_answers_the_notification_the_pop_in_shows_an_error_for_a_used_name()
        {
            var metadataType = SomeMetadataType();
            // Two fields are made so the second can be renamed to the label of the first.
            foreach (var label in new[] { "h61 first field", "h61 second field" })
            {
                AdministrationRequest.NewController<FieldController>(_backEnd).CreateField(NewStringField(metadataType, label));
            }
            var fieldId = _backEnd.Container.Resolve<IFieldService>().GetAllForMetadataTypeId(metadataType.Id.Value).Single(f => f.InternalName == "h61 second field").Id.Value;

            // The pop-in (WorkFlows/_PopIn) shows result.notification, as CreateField answers, and stays open on an error.
            JsonResult Rename(string label)
            {
                // Each rename first loads the edit form through the GET UpdateField, changes only
                // its label, then posts it on a fresh controller; here "notification" is a list,
                // not the single notification CreateField answers.
                var form = (FieldActionViewModel)Assert.IsType<PartialViewResult>(AdministrationRequest.NewController<FieldController>(_backEnd).UpdateField(fieldId)).Model;
                form.Label = label;
                return Assert.IsType<JsonResult>(AdministrationRequest.NewController<FieldController>(_backEnd).UpdateField(form));
            }
            // The refused rename runs first, so the second rename starts from the field's
            // unchanged label "h61 second field".
            var refused = Assert.Single(Member<List<UserNotification>>(Rename("h61 first field").Value, "notification"));
            var renamed = Member<List<UserNotification>>(Rename("h61 renamed field").Value, "notification");

            Assert.Equal("error", refused.Type);
            Assert.Equal("success", Assert.Single(renamed).Type);
            Assert.Equal("h61 renamed field", _backEnd.Container.Resolve<IFieldService>().GetById(fieldId).GetLabel());
        }

        [Fact]
        public void A_composite_key_field_created_on_an_association_definition_recomputes_the_keys_of_its_associations()
        {
            var container = _backEnd.Container;
            var associations = container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>();
            var association = associations.GetAll().First(a => !a.IsDeleted);
            var definition = association.AssociationDefinition;
            // Read from the database so the key is the stored one, compared after the new field is
            // added.
            var keyBefore = associations.GetByIdsFromDataBase(new List<long> { association.Id.Value }).Single().CompositeKey;

            // The field is made on the association's definition instead of a metadata type, and
            // flagged as part of the composite key.
            var json = Assert.IsType<JsonResult>(AdministrationRequest.NewController<FieldController>(_backEnd).CreateField(new FieldActionViewModel
            {
                AssociationDefinitionId = definition.Id,
                Label = "Contract reference",
                InternalDescription = "Contract reference",
                DataTypeId = container.Resolve<IDataTypeService>().GetAllForFieldsOrdered().First(d => d.InternalName == "String").Id.Value,
                FieldCategoryId = container.Resolve<IFieldService>().GetAllForAssociationDefinition(definition).First().FieldCategoryId.Value,
                IsEditable = true,
                UserDeletable = true,
                IsPartOfCompositeKey = true
            }));

            Assert.Equal("AddSuccess", Member<string>(json.Value, "message"));
            // The new optional key field has no value yet: it enters each key as NULL.
            Assert.NotEqual(keyBefore, associations.GetByIdsFromDataBase(new List<long> { association.Id.Value }).Single().CompositeKey);
        }

        [Fact]
        public void The_metadata_structure_grid_lists_the_metadata_types_of_the_database()
        {
            var json = Assert.IsType<JsonResult>(AdministrationRequest.NewController<MetadataStructureController>(_backEnd)
                .GetAllMetadataType(new DataSourceRequest()));

            // Kendo's DataSourceResult holds the rows as an untyped list; the cast fails if the
            // grid returns another row type.
            var rows = ((DataSourceResult)json.Value).Data.Cast<MetadataTypeGridViewModel>().ToList();
            var types = _backEnd.Container.Resolve<CalreVik.BLL.Services.Meta.MetadataTypes.IMetadataTypeManagementService>().GetAllOrderedForLicensing(false).ToList();
            // Assert.Equal on two sequences also checks order, so the grid must list the types in
            // the order GetAllOrderedForLicensing(false) gives.
            Assert.Equal(types.Select(t => t.Id), rows.Select(r => r.Id));
        }

        [Fact]
        public void A_new_metadata_type_under_the_name_of_another_returns_the_form_with_the_error()
        {
            var metadataType = SomeMetadataType();
            // A new type whose name and category match an existing one, so saving it must fail.
            var form = new MetadataStructureViewModel();
            form.MetadataType.InternalName = metadataType.GetLabel();
            form.MetadataType.MetadataCategoryId = metadataType.MetadataCategoryId.Value;

            var view = Assert.IsType<ViewResult>(AdministrationRequest.NewController<MetadataStructureController>(_backEnd).MetadataDetails(form));

            Assert.Contains("metadataExist", view.ViewData.ModelState.Keys);
            // The form returned with the error has its category list filled again for the
            // drop-down.
            Assert.NotEmpty(form.MetadataType.MetadataCategories);
        }

        [Fact]
        public void A_saved_theme_is_written_to_the_live_theme_file_and_kept_in_the_settings()
        {
            // A fresh folder under the temp path, named with a GUID, so parallel or repeated runs
            // never share the theme file.
            var webRoot = new Start.AccountControllerTests.WebRoot { WebRootPath = Path.Combine(Path.GetTempPath(), "h25-" + Guid.NewGuid().ToString("N")) };
            var lessFile = Path.Combine(webRoot.WebRootPath, "less", "calrevikLiveTheme.less");
            Directory.CreateDirectory(Path.GetDirectoryName(lessFile));
            // Seeds the live theme file with the four variables the save is expected to rewrite.
            File.WriteAllText(lessFile, "@main-color: #000000;\n@main-color-transparent: rgba(0,0,0,0.25);\n@secondary-color: #000000;\n@font-color: #000000;\n");
            var theme = new ThemeViewModel();
            theme.MainColor.Value = "#1E90FF";
            theme.SecondaryColor.Value = "#2563EB";
            theme.FontColor.Value = "#FFFFFF";
            try
            {
                var redirect = Assert.IsType<RedirectToActionResult>(AdministrationRequest.NewController<CustomInterfaceController>(_backEnd, webRoot).SaveTheme(theme));

                Assert.Equal("IndexReload", redirect.ActionName);
                var less = File.ReadAllText(lessFile);
                // The written lines have no space after the colon, unlike the seeded ones, so each
                // match proves the file was rewritten.
                Assert.Contains("@main-color:#1E90FF;", less);
                // The transparent colour is derived from the main colour: 1E, 90 and FF in hex
                // give 30, 144 and 255, with alpha 0.25.
                Assert.Contains("@main-color-transparent:rgba(30,144,255,0.25);", less);
                Assert.Contains("@secondary-color:#2563EB;", less);
                var settings = _backEnd.Container.Resolve<IApplicationSettingService>();
                // Cleared so the values below come from the store and not from a cache filled
                // before the save.
                settings.ClearCache();
                Assert.Equal("#1E90FF", settings.GetSettingValue("UICustomization_ThemeMainColor"));
                Assert.Equal("#2563EB", settings.GetSettingValue("UICustomization_ThemeSecondaryColor"));
                Assert.Equal("#FFFFFF", settings.GetSettingValue("UICustomization_ThemeFontColor"));
            }
            finally
            {
                // Runs even when an assertion fails, removing the temporary web root with its
                // contents.
                Directory.Delete(webRoot.WebRootPath, true);
            }
        }
    }
}
