/*
 * Renders the metadata-type part of a CSV import parameter form from an IParameterFileViewModel.
 * It shows either two editable Kendo drop-down lists or, when DisableAllElements is set, read-only
 * text backed by hidden inputs. ExecuteAsync writes markup in document order: an inline script,
 * the metadata type row, the ancestry row, and a trailing hidden field that appears only in the
 * disabled state. In the editable state the two lists are linked on the client: the ancestry list
 * reads its options from the GetHierarchies action of MetadataTypeHierarchy, sending the type
 * chosen in the first list, and changing that type re-reads and re-selects the ancestry. Labels
 * come from the injected TranslationProvider, and the model-typed Html helper builds the labels,
 * hidden fields and widgets.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
            using System.Linq;
            using System.Threading.Tasks;
            using Kendo.Mvc.UI;
            using Microsoft.AspNetCore.Html;
            using Microsoft.AspNetCore.Http;
            using Microsoft.AspNetCore.Mvc;
            using Microsoft.AspNetCore.Mvc.Rendering;
            using Microsoft.AspNetCore.Mvc.ViewFeatures;
            using Microsoft.AspNetCore.Mvc.TagHelpers;
            using Microsoft.AspNetCore.Mvc.ViewComponents;
            using CalreVik.Web;
            using CalreVik.Web.Models;
            using CalreVik.Web.Models.AccountViewModels;
            using CalreVik.Web.Models.ManageViewModels;
            using CalreVik.Web.ViewModels.ManageViewModels;
            using CalreVik.Web.ViewModels.ProjectViewModels;
            using CalreVik.Web.ViewModels.ContextViewModels;
            using CalreVik.Web.ViewModels.PublicationViewModels;
            using CalreVik.Web.ViewModels.SetViewModels;
            using CalreVik.Web.ViewModels.DashboardViewModels;
            using CalreVik.Web.ViewModels.OccurrenceViewModels;
            using CalreVik.Web.ViewModels.ImportViewModels;
            using CalreVik.Web.ViewModels.AdminViewModels;
            using CalreVik.Web.ViewModels.PublicAccessViewModels;
            using CalreVik.Web.ViewModels.ValueViewModels;
            using CalreVik.Web.ViewModels.MetadataTypeViewModels;
            using CalreVik.Web.ViewModels.ReportViewModels;
            using CalreVik.Web.ViewModels.OrganizationViewModels;
            using CalreVik.Web.ViewModels.PasswordsAndTokensViewModels;
            using Common = CalreVik.BLL.Core.Services.TranslationService.Common;
            using CommonForObjects = CalreVik.BLL.Core.Services.TranslationService.CommonForObjects;
            using CommonForObjectValues = CalreVik.BLL.Core.Services.TranslationService.CommonForObjectValues;
            using Import = CalreVik.BLL.Core.Services.TranslationService.Import;
            using ImportActionModal = CalreVik.BLL.Core.Services.TranslationService.ImportActionModal;
            using ImportConfiguration = CalreVik.BLL.Core.Services.TranslationService.ImportConfiguration;
            using ImportWizardStep1 = CalreVik.BLL.Core.Services.TranslationService.ImportWizardStep1;
            using ImportWizardStep3 = CalreVik.BLL.Core.Services.TranslationService.ImportWizardStep3;
            using MetadataTypes = CalreVik.BLL.Core.Services.TranslationService.MetadataTypes;
            using AttributeNames = CalreVik.BLL.Core.Services.TranslationService.AttributeNames;
            using ValidationMessages = CalreVik.BLL.Core.Services.TranslationService.ValidationMessages;
            using NotificationMessages = CalreVik.BLL.Core.Services.TranslationService.NotificationMessages;
            using ConfirmationMessages = CalreVik.BLL.Core.Services.TranslationService.ConfirmationMessages;
            using DashboardIndex = CalreVik.BLL.Core.Services.TranslationService.DashboardIndex;
            using Dashboard = CalreVik.BLL.Core.Services.TranslationService.Dashboard;
            using MetadataTypesIndex = CalreVik.BLL.Core.Services.TranslationService.MetadataTypesIndex;
            using MetadataTypesForm = CalreVik.BLL.Core.Services.TranslationService.MetadataTypesForm;
            using SetsIndex = CalreVik.BLL.Core.Services.TranslationService.SetsIndex;
            using SetsForm = CalreVik.BLL.Core.Services.TranslationService.SetsForm;
            using ValuesIndex = CalreVik.BLL.Core.Services.TranslationService.ValuesIndex;
            using ValuesForm = CalreVik.BLL.Core.Services.TranslationService.ValuesForm;
            using PropertiesIndex = CalreVik.BLL.Core.Services.TranslationService.PropertiesIndex;
            using PropertiesForm = CalreVik.BLL.Core.Services.TranslationService.PropertiesForm;
            using FieldsForm = CalreVik.BLL.Core.Services.TranslationService.FieldsForm;
            using OccurrencesIndex = CalreVik.BLL.Core.Services.TranslationService.OccurrencesIndex;
            using MetadataFilters = CalreVik.BLL.Core.Services.TranslationService.MetadataFilters;
            using ProjectsIndex = CalreVik.BLL.Core.Services.TranslationService.ProjectsIndex;
            using ProjectsForm = CalreVik.BLL.Core.Services.TranslationService.ProjectsForm;
            using ProjectContextsIndex = CalreVik.BLL.Core.Services.TranslationService.ProjectContextsIndex;
            using ProjectContextsForm = CalreVik.BLL.Core.Services.TranslationService.ProjectContextsForm;
            using ReportsList = CalreVik.BLL.Core.Services.TranslationService.ReportsList;
            using ReportsGeneration = CalreVik.BLL.Core.Services.TranslationService.ReportsGeneration;
            using ReportsEdit = CalreVik.BLL.Core.Services.TranslationService.ReportsEdit;
            using ContextVariableFieldsForm = CalreVik.BLL.Core.Services.TranslationService.ContextVariableFieldsForm;
            using ContextVariableValuesForm = CalreVik.BLL.Core.Services.TranslationService.ContextVariableValuesForm;
            using ContextVariableValuesTotalsForm = CalreVik.BLL.Core.Services.TranslationService.ContextVariableValuesTotalsForm;
            using PublicationsIndex = CalreVik.BLL.Core.Services.TranslationService.PublicationsIndex;
            using PublicationsForm = CalreVik.BLL.Core.Services.TranslationService.PublicationsForm;
            using OccurrencesForm = CalreVik.BLL.Core.Services.TranslationService.OccurrencesForm;
            using OrganizationsIndex = CalreVik.BLL.Core.Services.TranslationService.OrganizationsIndex;
            using OrganizationsForm = CalreVik.BLL.Core.Services.TranslationService.OrganizationsForm;
            using Account = CalreVik.BLL.Core.Services.TranslationService.Account;
            using Manage = CalreVik.BLL.Core.Services.TranslationService.Manage;
            using PublicAccess = CalreVik.BLL.Core.Services.TranslationService.PublicAccess;
            using Admin = CalreVik.BLL.Core.Services.TranslationService.Admin;
            using PowerBiReportsList = CalreVik.BLL.Core.Services.TranslationService.PowerBiReportsList;
            using PowerBiReportsForm = CalreVik.BLL.Core.Services.TranslationService.PowerBiReportsForm;
            using UserGroupsIndex = CalreVik.BLL.Core.Services.TranslationService.UserGroupsIndex;
            using UserGroupsForm = CalreVik.BLL.Core.Services.TranslationService.UserGroupsForm;
            using UserGroupsUsersForm = CalreVik.BLL.Core.Services.TranslationService.UserGroupsUsersForm;
            using Roles = CalreVik.BLL.Core.Services.TranslationService.Roles;
            using Users = CalreVik.BLL.Core.Services.TranslationService.Users;
            
            #line default
            #line hidden
            #line 10 "/Areas/Import/Views/Import/_ViewImports.cshtml"
            using CalreVik.BLL.Core.Constants;
            
            #line default
            #line hidden
            #line 11 "/Areas/Import/Views/Import/_ViewImports.cshtml"
            using CalreVik.BLL.Core.Entities.Metadata;
            
            #line default
            #line hidden
            #line 12 "/Areas/Import/Views/Import/_ViewImports.cshtml"
            using CalreVik.BLL.Core.Entities.Metadata.Builders;
            
            #line default
            #line hidden
            #line 13 "/Areas/Import/Views/Import/_ViewImports.cshtml"
            using CalreVik.BLL.Core.Entities.Metadata.Attributes;
            
            #line default
            #line hidden
    /// <summary>
    /// The two attributes tie this page to its .cshtml source and its _ViewImports file by SHA1
    /// checksum; the hash strings are used as they stand.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1045e34f787b072acfd64e30bc64df89ed4d1fbe", @"/Areas/Import/Views/Import/_FieldsFormCsv.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_Import__FieldsFormCsv : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.ImportCsvModelService.IParameterFileViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole fragment synchronously through Write and WriteLiteral; nothing is
        /// awaited, which is why warning 1998 is disabled around the method. Each
        /// BeginContext/EndContext pair brackets one chunk of output, either literal markup or an
        /// evaluated expression.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(143, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(197, 814, true);
            // The script defines two global functions that the Kendo widgets below refer to by
            // name. getSelectedMetadataType returns the current value of the #MetadataTypeId list
            // as { metadataTypeId: value }, which becomes extra request data for the ancestry
            // read. OnMetadataTypeChange re-reads the ancestry list's data source and, once it
            // loads, selects the first item whose Selected field is true; if no item has that
            // flag, indexOf returns -1 and that value is passed to select. Both functions look up
            // widgets that exist only when the editable branch was rendered.
            WriteLiteral(@"
<script>
    function getSelectedMetadataType() {
        var dropdown = $(""#MetadataTypeId"").data(""kendoDropDownList"");
        var value = dropdown.value();
        return { metadataTypeId: value };
    }

    function OnMetadataTypeChange() {
        var dropdown = $(""#MetadataTypeAncestrySelected"").data(""kendoDropDownList"");
        dropdown.dataSource.read().then(
            function () {
                var dataSource = dropdown.dataSource.data();
                var elementSelected = dataSource.filter(function (e) {
                    return e.Selected === true;
                })[0];
                dropdown.select(dataSource.indexOf(elementSelected));
            });
    }
</script>

<div class=""row"">
    <div class=""col-12 col-md-6 text-right col-form-label"">
        ");
            EndContext();
            BeginContext(1012, 153, false);
#line 26 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
   // The label text comes from the translation provider under key "metadataType" in the
   // "Generic.Labels" group and is attached to the MetadataTypeId property.
   Write(Html.LabelFor(m => m.MetadataTypeId, TranslationProvider.GetLabel("Generic.Labels", "metadataType")));

#line default
#line hidden
            EndContext();
            BeginContext(1165, 49, true);
            WriteLiteral("\r\n    </div>\r\n    <div class=\"col-12 col-md-6\">\r\n");
            EndContext();
#line 29 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
         // In the disabled state the type cannot be changed. The selected type's display name is
         // written as plain text, and the id travels in a hidden input so MetadataTypeId is still
         // part of the posted form.
         if (Model.DisableAllElements)
        {

#line default
#line hidden
            BeginContext(1284, 31, false);
#line 31 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
       Write(Model.LabelMetadataTypeSelected);

#line default
#line hidden
            EndContext();
            BeginContext(1337, 60, false);
#line 32 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
       // Hidden input named after MetadataTypeId and holding the model's current value, so a post
       // back rebinds the same type even though no list is shown.
       Write(Html.HiddenFor(m => m.MetadataTypeId, Model.MetadataTypeId));

#line default
#line hidden
            EndContext();
#line 33 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
        }
        else
        {

#line default
#line hidden
            BeginContext(1449, 620, false);
#line 36 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
       // Editable list for MetadataTypeId, bound server-side to Model.MetadataTypes through each
       // item's Text and Value fields, with contains-style filtering and the model's id as its
       // initial value. Its Change event calls OnMetadataTypeChange to refresh the ancestry list,
       // and its element id MetadataTypeId is what getSelectedMetadataType looks up. The item
       // template wraps text in limitTextSize, while the selected value uses a plain div.
       Write((Html.Kendo().DropDownListFor(m => m.MetadataTypeId)
                          .DataTextField("Text")
                          .DataValueField("Value")
                          .Filter(FilterType.Contains)
                          .Value(Model.MetadataTypeId.ToString())
                          .BindTo(Model.MetadataTypes)
                          .Template("<div class='limitTextSize'>#:data.Text#</div>")
                          .ValueTemplate("<div>#:data.Text#</div>"))
                          .HtmlAttributes(new { @class = "w-100"})
                          .Enable(!Model.DisableAllElements)
                          .Events(events => events.Change("OnMetadataTypeChange")));

#line default
#line hidden
            EndContext();
#line 47 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
        }

#line default
#line hidden
            BeginContext(2083, 136, true);
            // Ancestry row; the wrapper id metadataTypeAncestry lets client code address the whole
            // row.
            WriteLiteral("    </div>\r\n</div>\r\n\r\n<div class=\"row\" id=\"metadataTypeAncestry\">\r\n    <div class=\"col-12 col-md-6 text-right col-form-label\">\r\n        ");
            EndContext();
            BeginContext(2220, 159, false);
#line 53 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
   // Label text comes from key "metadataAncestry" in "Generic.Import"; like the label above, it is
   // built for the MetadataTypeId property.
   Write(Html.LabelFor(m => m.MetadataTypeId, TranslationProvider.GetLabel("Generic.Import", "metadataAncestry")));

#line default
#line hidden
            EndContext();
            BeginContext(2379, 49, true);
            WriteLiteral("\r\n    </div>\r\n    <div class=\"col-12 col-md-6\">\r\n");
            EndContext();
#line 56 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
         // Same disabled/editable split as for the type: either read-only text plus a hidden
         // input, or an editable list. Here the hidden input is written before the text.
         if (Model.DisableAllElements)
        {

#line default
#line hidden
            BeginContext(2492, 88, false);
#line 58 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
       // Keeps MetadataTypeAncestrySelected in the posted form when no list is shown; the text
       // written beside it comes from MetadataTypeAncestryLabelSelected.
       Write(Html.HiddenFor(m => m.MetadataTypeAncestrySelected, Model.MetadataTypeAncestrySelected));

#line default
#line hidden
            EndContext();
            BeginContext(2601, 39, false);
#line 59 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
       Write(Model.MetadataTypeAncestryLabelSelected);

#line default
#line hidden
            EndContext();
#line 60 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
        }
        else
        {

#line default
#line hidden
            BeginContext(2699, 579, false);
#line 63 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
       // Ancestry list for MetadataTypeAncestrySelected, with options loaded remotely rather than
       // bound from the model. The initial value falls back to the metadata type id when no
       // ancestry is selected. For example, with MetadataTypeId 5 and MetadataTypeAncestrySelected
       // null or "", the list starts at "5"; with "12", it starts at "12". AutoBind(true) makes
       // the list read its data source as soon as it is created instead of waiting to be opened.
       Write((Html.Kendo().DropDownListFor(m => m.MetadataTypeAncestrySelected)
                          .DataTextField("Text")
                          .DataValueField("Value")
                          .Value(string.IsNullOrEmpty(Model.MetadataTypeAncestrySelected) ? Model.MetadataTypeId.ToString() : Model.MetadataTypeAncestrySelected)
                          .Filter(FilterType.Contains)
                          .DataSource(source =>
                              {
                                  // Each read calls GetHierarchies on MetadataTypeHierarchy with
                                  // scope "Common". Data("getSelectedMetadataType") adds
                                  // metadataTypeId from the first list to every request, so the
                                  // options depend on the type currently chosen there. That
                                  // function is defined in the script written at the top of the
                                  // fragment.
                                  source.Read(r => r.Action("GetHierarchies", "MetadataTypeHierarchy", new { scope = "Common" }).Data("getSelectedMetadataType"));
                              }))
                          .HtmlAttributes(new { @class = "w-100"})
                          .AutoBind(true)
                          .Enable(!Model.DisableAllElements));

#line default
#line hidden
            EndContext();
#line 74 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
        }

#line default
#line hidden
            BeginContext(3292, 22, true);
            WriteLiteral("    </div>\r\n</div>\r\n\r\n");
            EndContext();
#line 77 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
 // CreateParentMetadataOption is written only in the disabled state, as a hidden input carrying
 // the model's value; in the editable state this fragment writes nothing for it.
 if (Model.DisableAllElements)
{
#line default
#line hidden
            BeginContext(3354, 84, false);
#line 78 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
   Write(Html.HiddenFor(m => m.CreateParentMetadataOption, Model.CreateParentMetadataOption));

#line default
#line hidden
            EndContext();
#line 79 "/Areas/Import/Views/Import/_FieldsFormCsv.cshtml"
}

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled by the framework from dependency injection when
        /// the page is activated; TranslationProvider supplies the label texts used in
        /// ExecuteAsync.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to IParameterFileViewModel, so the m =&gt; m.Property lambdas above
        /// resolve names and values against that model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.ImportCsvModelService.IParameterFileViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
