#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Views/_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#line 2 "/Views/_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#line 3 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#line 4 "/Views/_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
#line 5 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#line 6 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers;

#line default
#line hidden
#line 7 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.PowerBI;

#line default
#line hidden
#line 8 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.ImpactAnalysis;

#line default
#line hidden
#line 9 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.CommonConfiguration;

#line default
#line hidden
#line 10 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.MetadataImportExport;

#line default
#line hidden
#line 11 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.Report;

#line default
#line hidden
#line 12 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.DataQuality;

#line default
#line hidden
#line 13 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Controllers.AdvancedModule;

#line default
#line hidden
#line 14 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Controllers.Common;

#line default
#line hidden
#line 15 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Razor;

#line default
#line hidden
#line 16 "/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Controllers;

#line default
#line hidden
#line 17 "/Views/_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 18 "/Views/_ViewImports.cshtml"
using CalreVik.Framework.Core;

#line default
#line hidden
#line 19 "/Views/_ViewImports.cshtml"
using CalreVik.Front.BLL.Domain.Filter;

#line default
#line hidden
#line 1 "/Views/Shared/_Resources.cshtml"
using CalreVik.BLL.Services.Advanced;

#line default
#line hidden
#line 2 "/Views/Shared/_Resources.cshtml"
using CalreVik.BLL.Services.Administration;

#line default
#line hidden
#line 3 "/Views/Shared/_Resources.cshtml"
using CalreVik.BLL.Services.AssociationS;

#line default
#line hidden
#line 4 "/Views/Shared/_Resources.cshtml"
using CalreVik.BLL.Services.Globalization;

#line default
#line hidden
#line 5 "/Views/Shared/_Resources.cshtml"
using CalreVik.BLL.Services.Modeling;

#line default
#line hidden
#line 6 "/Views/Shared/_Resources.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#line 7 "/Views/Shared/_Resources.cshtml"
using CalreVik.Framework;

#line default
#line hidden
#line 8 "/Views/Shared/_Resources.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 9 "/Views/Shared/_Resources.cshtml"
using Kendo.Mvc;

#line default
#line hidden
#line 10 "/Views/Shared/_Resources.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#line 11 "/Views/Shared/_Resources.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5f07f99a2196c2806f28a06906a09ce7a83b7c7b", @"/Views/Shared/_Resources.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c0daf3e1ec9e02e4ea6a0703b782024ce2fc0fd", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared__Resources : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(305, 76, true);
            WriteLiteral("    var errorMessages =\r\n    {\r\n        SummaryPopinLoadingError:\r\n        \"");
            EndContext();
            BeginContext(382, 103, false);
            Write(TranslationProvider.GetLabel("Generic.Errors", "errorInPopinLoading", (ILanguage) null));
            EndContext();
            BeginContext(485, 43, true);
            WriteLiteral("\",\r\n        InvalidEmailAddress:\r\n        \"");
            EndContext();
            BeginContext(529, 96, false);
            Write(TranslationProvider.GetLabel("Generic.Errors", "InvalidEmail", (ILanguage) null));
            EndContext();
            BeginContext(625, 84, true);
            WriteLiteral("\"\r\n        }\r\n\r\n        var actionUrls =\r\n        {\r\n        GetPortalMenuContent: \"");
            EndContext();
            BeginContext(710, 42, false);
            Write(Url.Action("GetPortalMenuContent", "Menu"));
            EndContext();
            BeginContext(752, 34, true);
            WriteLiteral("\",\r\n        GetMetadataInstance: \"");
            EndContext();
            BeginContext(787, 81, false);
            Write(Url.Action("MetadataInstanceAction", "Metadata", new { moduleName="AdvancedModule"}));
            EndContext();
            BeginContext(868, 101, true);
            WriteLiteral("\"\r\n        }\r\n\r\n        var fieldsAction =\r\n        {\r\n        errorDescriptionNotDefined:\r\n        \"");
            EndContext();
            BeginContext(970, 150, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "errorFieldEmptyInternalDescription", (ILanguage) null)));
            EndContext();
            BeginContext(1120, 43, true);
            WriteLiteral("\",\r\n        errorNameNotDefined:\r\n        \"");
            EndContext();
            BeginContext(1164, 143, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "errorFieldEmptyInternalName", (ILanguage) null)));
            EndContext();
            BeginContext(1307, 45, true);
            WriteLiteral("\",\r\n        errorNameAlreadyExist:\r\n        \"");
            EndContext();
            BeginContext(1353, 138, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "errorFieldAlreadyExist", (ILanguage) null)));
            EndContext();
            BeginContext(1491, 36, true);
            WriteLiteral("\",\r\n\r\n        titlePopUp:\r\n        \"");
            EndContext();
            BeginContext(1528, 138, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "headerDetailFieldPopin", (ILanguage) null)));
            EndContext();
            BeginContext(1666, 44, true);
            WriteLiteral("\",\r\n        editFieldTitlePopup :\r\n        \"");
            EndContext();
            BeginContext(1711, 136, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "headerEditFieldPopup", (ILanguage) null)));
            EndContext();
            BeginContext(1847, 46, true);
            WriteLiteral("\",\r\n        createFieldTitlePopup :\r\n        \"");
            EndContext();
            BeginContext(1894, 138, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "headerCreateFieldPopin", (ILanguage) null)));
            EndContext();
            BeginContext(2032, 75, true);
            WriteLiteral("\"\r\n        }\r\n\r\n        var telerikFilterOperator = {\r\n        contains : \'");
            EndContext();
            BeginContext(2108, 33, false);
            Write(FilterOperator.Contains);
            EndContext();
            BeginContext(2141, 30, true);
            WriteLiteral("\',\r\n        doesNotContain : \'");
            EndContext();
            BeginContext(2172, 39, false);
            Write(FilterOperator.DoesNotContain);
            EndContext();
            BeginContext(2211, 24, true);
            WriteLiteral("\',\r\n        endsWith : \'");
            EndContext();
            BeginContext(2236, 33, false);
            Write(FilterOperator.EndsWith);
            EndContext();
            BeginContext(2269, 29, true);
            WriteLiteral("\',\r\n        isContainedIn : \'");
            EndContext();
            BeginContext(2299, 38, false);
            Write(FilterOperator.IsContainedIn);
            EndContext();
            BeginContext(2337, 23, true);
            WriteLiteral("\',\r\n        isEmpty : \'");
            EndContext();
            BeginContext(2361, 32, false);
            Write(FilterOperator.IsEmpty);
            EndContext();
            BeginContext(2393, 25, true);
            WriteLiteral("\',\r\n        isEqualTo : \'");
            EndContext();
            BeginContext(2419, 34, false);
            Write(FilterOperator.IsEqualTo);
            EndContext();
            BeginContext(2453, 29, true);
            WriteLiteral("\',\r\n        isGreaterThan : \'");
            EndContext();
            BeginContext(2483, 38, false);
            Write(FilterOperator.IsGreaterThan);
            EndContext();
            BeginContext(2521, 36, true);
            WriteLiteral("\',\r\n        isGreaterThanOrEqual : \'");
            EndContext();
            BeginContext(2558, 47, false);
            Write(FilterOperator.IsGreaterThanOrEqualTo);
            EndContext();
            BeginContext(2605, 26, true);
            WriteLiteral("\',\r\n        isLessThan : \'");
            EndContext();
            BeginContext(2632, 35, false);
            Write(FilterOperator.IsLessThan);
            EndContext();
            BeginContext(2667, 33, true);
            WriteLiteral("\',\r\n        isLessThanOrEqual : \'");
            EndContext();
            BeginContext(2701, 44, false);
            Write(FilterOperator.IsLessThanOrEqualTo);
            EndContext();
            BeginContext(2745, 26, true);
            WriteLiteral("\',\r\n        isNotEmpty : \'");
            EndContext();
            BeginContext(2772, 35, false);
            Write(FilterOperator.IsNotEmpty);
            EndContext();
            BeginContext(2807, 28, true);
            WriteLiteral("\',\r\n        isNotEqualTo : \'");
            EndContext();
            BeginContext(2836, 37, false);
            Write(FilterOperator.IsNotEqualTo);
            EndContext();
            BeginContext(2873, 25, true);
            WriteLiteral("\',\r\n        isNotNull : \'");
            EndContext();
            BeginContext(2899, 34, false);
            Write(FilterOperator.IsNotNull);
            EndContext();
            BeginContext(2933, 32, true);
            WriteLiteral("\',\r\n        isNotNullOrEmpty : \'");
            EndContext();
            BeginContext(2966, 41, false);
            Write(FilterOperator.IsNotNullOrEmpty);
            EndContext();
            BeginContext(3007, 22, true);
            WriteLiteral("\',\r\n        isNull : \'");
            EndContext();
            BeginContext(3030, 31, false);
            Write(FilterOperator.IsNull);
            EndContext();
            BeginContext(3061, 29, true);
            WriteLiteral("\',\r\n        isNullOrEmpty : \'");
            EndContext();
            BeginContext(3091, 38, false);
            Write(FilterOperator.IsNullOrEmpty);
            EndContext();
            BeginContext(3129, 26, true);
            WriteLiteral("\',\r\n        startsWith : \'");
            EndContext();
            BeginContext(3156, 35, false);
            Write(FilterOperator.StartsWith);
            EndContext();
            BeginContext(3191, 79, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var telerikFilterOperatorLabel = {\r\n        contains: \"");
            EndContext();
            BeginContext(3271, 93, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "Contains", (ILanguage) null));
            EndContext();
            BeginContext(3364, 29, true);
            WriteLiteral("\",\r\n        doesnotcontain: \"");
            EndContext();
            BeginContext(3394, 96, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "NotContains", (ILanguage) null));
            EndContext();
            BeginContext(3490, 17, true);
            WriteLiteral("\",\r\n        eq: \"");
            EndContext();
            BeginContext(3508, 96, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "Is equal to", (ILanguage) null));
            EndContext();
            BeginContext(3604, 18, true);
            WriteLiteral("\",\r\n        neq: \"");
            EndContext();
            BeginContext(3623, 100, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to", (ILanguage) null));
            EndContext();
            BeginContext(3723, 25, true);
            WriteLiteral("\",\r\n        startswith: \"");
            EndContext();
            BeginContext(3749, 96, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "Starts with", (ILanguage) null));
            EndContext();
            BeginContext(3845, 23, true);
            WriteLiteral("\",\r\n        endswith: \"");
            EndContext();
            BeginContext(3869, 93, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "End with", (ILanguage) null));
            EndContext();
            BeginContext(3962, 22, true);
            WriteLiteral("\",\r\n        isempty: \"");
            EndContext();
            BeginContext(3985, 96, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty", (ILanguage) null));
            EndContext();
            BeginContext(4081, 25, true);
            WriteLiteral("\",\r\n        isnotempty: \"");
            EndContext();
            BeginContext(4107, 99, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty", (ILanguage) null));
            EndContext();
            BeginContext(4206, 64, true);
            WriteLiteral("\"\r\n        }\r\n\r\n        var dataTypeKeys = {\r\n        boolean: \'");
            EndContext();
            BeginContext(4271, 20, false);
            Write("Boolean");
            EndContext();
            BeginContext(4291, 29, true);
            WriteLiteral("\',\r\n        predefinedList: \'");
            EndContext();
            BeginContext(4321, 27, false);
            Write("PredefinedList");
            EndContext();
            BeginContext(4348, 23, true);
            WriteLiteral("\',\r\n        dateTime: \'");
            EndContext();
            BeginContext(4372, 21, false);
            Write("DateTime");
            EndContext();
            BeginContext(4393, 19, true);
            WriteLiteral("\',\r\n        date: \'");
            EndContext();
            BeginContext(4413, 17, false);
            Write("Date");
            EndContext();
            BeginContext(4430, 71, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var userProfileUrls = {\r\n        getProfile : \"");
            EndContext();
            BeginContext(4502, 64, false);
            Write(Url.Action("GetProfile", "ProfileUser", new { moduleName = "Common" }));
            EndContext();
            BeginContext(4566, 37, true);
            WriteLiteral("\",\r\n        loadAccessibleDomains : \"");
            EndContext();
            BeginContext(4604, 49, false);
            Write(Url.Action("LoadAccessibleDomains", "Navigation"));
            EndContext();
            BeginContext(4653, 87, true);
            WriteLiteral("\"\r\n        }\r\n\r\n\r\n        var dynamicGrid = {\r\n        filterGridBoolTranslationTrue: \"");
            EndContext();
            BeginContext(4741, 98, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "true", (ILanguage) null)));
            EndContext();
            BeginContext(4839, 45, true);
            WriteLiteral("\",\r\n        filterGridBoolTranslationFalse: \"");
            EndContext();
            BeginContext(4885, 99, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "false", (ILanguage) null)));
            EndContext();
            BeginContext(4984, 20, true);
            WriteLiteral("\",\r\n        filter:\"");
            EndContext();
            BeginContext(5005, 100, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "Filter", (ILanguage) null)));
            EndContext();
            BeginContext(5105, 33, true);
            WriteLiteral("\",\r\n        workflowColumnLabel:\"");
            EndContext();
            BeginContext(5139, 136, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "workflowColumnLabel", (ILanguage) null)));
            EndContext();
            BeginContext(5275, 35, true);
            WriteLiteral("\",\r\n        createUserColumnLabel:\"");
            EndContext();
            BeginContext(5311, 138, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "createUserColumnLabel", (ILanguage) null)));
            EndContext();
            BeginContext(5449, 39, true);
            WriteLiteral("\",\r\n        createDateTimeColumnLabel:\"");
            EndContext();
            BeginContext(5489, 142, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "createDateTimeColumnLabel", (ILanguage) null)));
            EndContext();
            BeginContext(5631, 36, true);
            WriteLiteral("\",\r\n        updateUserColumnLabel: \"");
            EndContext();
            BeginContext(5668, 138, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "updateUserColumnLabel", (ILanguage) null)));
            EndContext();
            BeginContext(5806, 40, true);
            WriteLiteral("\",\r\n        updateDateTimeColumnLabel: \"");
            EndContext();
            BeginContext(5847, 142, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "updateDateTimeColumnLabel", (ILanguage) null)));
            EndContext();
            BeginContext(5989, 41, true);
            WriteLiteral("\",\r\n        isReferenceDataColumnLabel: \"");
            EndContext();
            BeginContext(6031, 107, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "referenceData", (ILanguage) null)));
            EndContext();
            BeginContext(6138, 36, true);
            WriteLiteral("\",\r\n        restrictedFieldAccess: \"");
            EndContext();
            BeginContext(6175, 111, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Dashboard", "restrictedFieldAccess", (ILanguage) null)));
            EndContext();
            BeginContext(6286, 63, true);
            WriteLiteral("\"\r\n        }\r\n\r\n        var fieldKeys = {\r\n        domainId : \'");
            EndContext();
            BeginContext(6350, 19, false);
            Write("DomainId");
            EndContext();
            BeginContext(6369, 73, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var AutoComplete =\r\n        {\r\n        metadata:\"");
            EndContext();
            BeginContext(6443, 75, false);
            Write(Url.Action("AutoCompleteMetadata", "AutoComplete", new { moduleName="Common"}));
            EndContext();
            BeginContext(6518, 19, true);
            WriteLiteral("\",\r\n        user: \"");
            EndContext();
            BeginContext(6538, 71, false);
            Write(Url.Action("AutoCompleteUser", "AutoComplete", new { moduleName="Common"}));
            EndContext();
            BeginContext(6609, 26, true);
            WriteLiteral("\",\r\n        initialValue:\"");
            EndContext();
            BeginContext(6636, 79, false);
            Write(Url.Action("AutoCompleteInitialValue", "AutoComplete", new { moduleName="Common"}));
            EndContext();
            BeginContext(6715, 64, true);
            WriteLiteral("\"\r\n        }\r\n\r\n        var TranslateBoolean = {\r\n        True:\'");
            EndContext();
            BeginContext(6780, 89, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "true", (ILanguage) null));
            EndContext();
            BeginContext(6869, 20, true);
            WriteLiteral("\',\r\n        False: \'");
            EndContext();
            BeginContext(6890, 90, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "false", (ILanguage) null));
            EndContext();
            BeginContext(6980, 184, true);
            WriteLiteral("\'\r\n        };\r\n        // TODO : also define variables for translations, urls...\r\n\r\n        var metadataInstanceActionValidation =\r\n        {\r\n        requiredFieldValidationMessage: \"");
            EndContext();
            BeginContext(7165, 145, false);
            Write(TranslationProvider.GetLabel("UI.Administration.AssociationDefinitionAction", "validationMessageMandatoryField", (ILanguage) null));
            EndContext();
            BeginContext(7310, 45, true);
            WriteLiteral("\",\r\n        fieldMustBeValidDateTimeFormat: \"");
            EndContext();
            BeginContext(7356, 99, false);
            Write(TranslationProvider.GetLabel("Generic.Errors", "invalidDateTime", (ILanguage) null));
            EndContext();
            BeginContext(7455, 41, true);
            WriteLiteral("\",\r\n        fieldMustBeValidDateFormat: \"");
            EndContext();
            BeginContext(7497, 95, false);
            Write(TranslationProvider.GetLabel("Generic.Errors", "invalidDate", (ILanguage) null));
            EndContext();
            BeginContext(7592, 137, true);
            WriteLiteral("\"\r\n\r\n        }\r\n\r\n        function getFontAwesomeOfOperation(operation)\r\n        {\r\n        switch (operation)\r\n        {\r\n        case \'");
            EndContext();
            BeginContext(7730, 29, false);
            Write("Create");
            EndContext();
            BeginContext(7759, 52, true);
            WriteLiteral("\':\r\n        return \"fa-plus-circle\";\r\n        case \'");
            EndContext();
            BeginContext(7812, 29, false);
            Write("Update");
            EndContext();
            BeginContext(7841, 45, true);
            WriteLiteral("\':\r\n        return \"fa-edit\";\r\n        case \'");
            EndContext();
            BeginContext(7887, 29, false);
            Write("Delete");
            EndContext();
            BeginContext(7916, 142, true);
            WriteLiteral("\':\r\n        return \"fa-trash-alt\";\r\n        default:\r\n        return \"\";\r\n        }\r\n        }\r\n        var scheduler = {noConnectivityFound:\"");
            EndContext();
            BeginContext(8059, 93, false);
            Write(Html.Translation("SchedulerCommon", "NoConnectivityFound"));
            EndContext();
            BeginContext(8152, 31, true);
            WriteLiteral("\"};\r\n\r\n        var noResult = \"");
            EndContext();
            BeginContext(8184, 103, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Errors", "noResult", (ILanguage) null)));
            EndContext();
            BeginContext(8287, 69, true);
            WriteLiteral("\";\r\n\r\n        var impactAnalysisLabel = {\r\n        GetLegendTitle : \'");
            EndContext();
            BeginContext(8357, 111, false);
            Write(Html.Raw(Html.TranslationString("UI.Administration.SecurityOverview", "key")));
            EndContext();
            BeginContext(8468, 37, true);
            WriteLiteral("\',\r\n        GetLegendPersonalData : \'");
            EndContext();
            BeginContext(8506, 125, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendPersonnalData")));
            EndContext();
            BeginContext(8631, 32, true);
            WriteLiteral("\',\r\n        GetLegendKpiData : \'");
            EndContext();
            BeginContext(8664, 119, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendKpiData")));
            EndContext();
            BeginContext(8783, 38, true);
            WriteLiteral("\',\r\n        GetLegendReferenceData : \'");
            EndContext();
            BeginContext(8822, 125, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendReferenceData")));
            EndContext();
            BeginContext(8947, 44, true);
            WriteLiteral("\',\r\n        GetLegendAssociationToDisplay :\"");
            EndContext();
            BeginContext(8992, 132, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendAssociationToDisplay")));
            EndContext();
            BeginContext(9124, 43, true);
            WriteLiteral("\",\r\n        GetLegendCategoryDataQuality :\'");
            EndContext();
            BeginContext(9168, 131, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendCategoryDataQuality")));
            EndContext();
            BeginContext(9299, 36, true);
            WriteLiteral("\',\r\n        GetLegendOKDataQuality:\'");
            EndContext();
            BeginContext(9336, 125, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendOKDataQuality")));
            EndContext();
            BeginContext(9461, 38, true);
            WriteLiteral("\',\r\n        GetLegendWarnDataQuality:\'");
            EndContext();
            BeginContext(9500, 127, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendWarnDataQuality")));
            EndContext();
            BeginContext(9627, 36, true);
            WriteLiteral("\',\r\n        GetLegendKODataQuality:\'");
            EndContext();
            BeginContext(9664, 125, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendKODataQuality")));
            EndContext();
            BeginContext(9789, 44, true);
            WriteLiteral("\',\r\n        GetDeleteMessageNotification : \'");
            EndContext();
            BeginContext(9834, 129, false);
            Write(Html.Raw(Html.TranslationString("Generic.Notifications", "metadataInstancesDeleteInProgress")));
            EndContext();
            BeginContext(9963, 38, true);
            WriteLiteral("\',\r\n        GetMoreInfoLabelLegend : \"");
            EndContext();
            BeginContext(10002, 119, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendSeeMore")));
            EndContext();
            BeginContext(10121, 38, true);
            WriteLiteral("\",\r\n        GetLessInfoLabelLegend : \"");
            EndContext();
            BeginContext(10160, 119, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "legendSeeLess")));
            EndContext();
            BeginContext(10279, 37, true);
            WriteLiteral("\",\r\n        GetRetryActionMessage : \"");
            EndContext();
            BeginContext(10317, 129, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "retryActionNotification")));
            EndContext();
            BeginContext(10446, 58, true);
            WriteLiteral("\",\r\n\r\n        GetMetadataNoAccessAfterLoadNotification : \"");
            EndContext();
            BeginContext(10505, 143, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "metadataNoAccessAfterLoadNotification")));
            EndContext();
            BeginContext(10648, 55, true);
            WriteLiteral("\",\r\n        GetMetadataDeletedAfterLoadNotification : \"");
            EndContext();
            BeginContext(10704, 142, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "metadataDeletedAfterLoadNotification")));
            EndContext();
            BeginContext(10846, 58, true);
            WriteLiteral("\",\r\n        GetAssociationDeletedAfterLoadNotification : \"");
            EndContext();
            BeginContext(10905, 145, false);
            Write(Html.Raw(Html.TranslationString("UI.AdvancedModule.ImpactAnalysis", "associationDeletedAfterLoadNotification")));
            EndContext();
            BeginContext(11050, 99, true);
            WriteLiteral("\"\r\n        }\r\n\r\n        var impactAnalysisUrlAction = {\r\n        UrlActionRetrieveTypeForLegend : \'");
            EndContext();
            BeginContext(11151, 94, false);
            Write(Url.Action("GetMetadataTypeListFromLegend", "ImpactAnalysis", new {  moduleName = "ImpactAnalysis"}));
            EndContext();
            BeginContext(11246, 42, true);
            WriteLiteral("\',\r\n        UrlActionRetrieveNeighbors : \'");
            EndContext();
            BeginContext(11290, 89, false);
            Write(Url.Action("GetNodesAndLinksDataGoJS", "ImpactAnalysis", new { moduleName= "ImpactAnalysis"}));
            EndContext();
            BeginContext(11380, 58, true);
            WriteLiteral("\',\r\n        UrlActionRetrieveNeighborsInLimitChildGroup :\'");
            EndContext();
            BeginContext(11440, 92, false);
            Write(Url.Action("GetNodesAndLinksForBlocGoJS", "ImpactAnalysis", new { moduleName="ImpactAnalysis"}));
            EndContext();
            BeginContext(11533, 41, true);
            WriteLiteral("\',\r\n        UrlActionCreateAssociation :\'");
            EndContext();
            BeginContext(11576, 89, false);
            Write(Url.Action("AssociationInstanceCreate", "ImpactAnalysis", new { moduleName="ImpactAnalysis"}));
            EndContext();
            BeginContext(11666, 35, true);
            WriteLiteral("\',\r\n        UrlActionSaveDiagram :\'");
            EndContext();
            BeginContext(11703, 92, false);
            Write(Url.Action("ImpactAnalysisInstanceAction", "ImpactAnalysis", new { moduleName="ImpactAnalysis"}));
            EndContext();
            BeginContext(11796, 87, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var impactAnalysisNotificationMessage={\r\n        AddSuccess : \'");
            EndContext();
            BeginContext(11884, 107, false);
            Write(Html.Translation("UI.AdvancedModule.MetadataInstanceAction", "addSuccess"));
            EndContext();
            BeginContext(11991, 29, true);
            WriteLiteral("\',\r\n        UpdateSuccess : \'");
            EndContext();
            BeginContext(12021, 110, false);
            Write(Html.Translation("UI.AdvancedModule.MetadataInstanceAction", "updateSuccess"));
            EndContext();
            BeginContext(12131, 24, true);
            WriteLiteral("\',\r\n        AddError : \'");
            EndContext();
            BeginContext(12156, 105, false);
            Write(Html.Translation("UI.AdvancedModule.MetadataInstanceAction", "addError"));
            EndContext();
            BeginContext(12261, 27, true);
            WriteLiteral("\',\r\n        UpdateError : \'");
            EndContext();
            BeginContext(12289, 108, false);
            Write(Html.Translation("UI.AdvancedModule.MetadataInstanceAction", "updateError"));
            EndContext();
            BeginContext(12397, 27, true);
            WriteLiteral("\',\r\n        InvalidForm : \'");
            EndContext();
            BeginContext(12425, 90, false);
            Write(Html.Translation("Generic.Notifications", "invalidForm"));
            EndContext();
            BeginContext(12515, 41, true);
            WriteLiteral("\',\r\n        ErrorImpactAnalysisAction : \'");
            EndContext();
            BeginContext(12557, 94, false);
            Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "error"));
            EndContext();
            BeginContext(12651, 122, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var associationInstanceManagementUrlAction={\r\n        UrlActionCheckReferenceDataAlreadyExists : \'");
            EndContext();
            BeginContext(12774, 93, false);
            Write(Url.Action("CheckReferenceDataAlreadyExists", "Association", new { moduleName="AdvancedModule"}));
            EndContext();
            BeginContext(12867, 50, true);
            WriteLiteral("\',\r\n        UrlActionGetAssociatedMetadataType : \'");
            EndContext();
            BeginContext(12918, 87, false);
            Write(Url.Action("GetAssociatedMetadataType", "Association", new { moduleName="AdvancedModule"}));
            EndContext();
            BeginContext(13005, 90, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var metadataPreviewUrlAction = {\r\n        UrlActionLoadPreview : \'");
            EndContext();
            BeginContext(13097, 87, false);
            Write(Url.Action("MetadataInstancePreviewAction", "MetadataPreview", new { moduleName="Common"}));
            EndContext();
            BeginContext(13185, 81, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var filterMenuAction = {\r\n        UrlGetShorcutFilter : \'");
            EndContext();
            BeginContext(13267, 75, false);
            Write(Url.Action("GetSelectedFilterMenuElement", "FilterMenu", new { moduleName=""}));
            EndContext();
            BeginContext(13342, 80, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var filterMenuElementEnum = {\r\n        DomainElement : \'");
            EndContext();
            BeginContext(13423, 28, false);
            Write(CalreVik.Front.BLL.FilterMenu.FilterMenuElementEnum.Domain);
            EndContext();
            BeginContext(13451, 35, true);
            WriteLiteral("\',\r\n        MetadataTypeElement : \'");
            EndContext();
            BeginContext(13487, 34, false);
            Write(CalreVik.Front.BLL.FilterMenu.FilterMenuElementEnum.Metadata);
            EndContext();
            BeginContext(13521, 26, true);
            WriteLiteral("\',\r\n        TagElement : \'");
            EndContext();
            BeginContext(13548, 25, false);
            Write(CalreVik.Front.BLL.FilterMenu.FilterMenuElementEnum.Tag);
            EndContext();
            BeginContext(13573, 63, true);
            WriteLiteral("\'\r\n        }\r\n\r\n        var specificFields = {\r\n        kpi : \'");
            EndContext();
            BeginContext(13637, 14, false);
            Write("KPI");
            EndContext();
            BeginContext(13651, 28, true);
            WriteLiteral("\',\r\n        personalData : \'");
            EndContext();
            BeginContext(13680, 23, false);
            Write("PersonalData");
            EndContext();
            BeginContext(13703, 29, true);
            WriteLiteral("\',\r\n        referenceData : \'");
            EndContext();
            BeginContext(13733, 26, false);
            Write("IsReferenceData");
            EndContext();
            BeginContext(13759, 16, true);
            WriteLiteral("\'\r\n        }\r\n\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
