#pragma checksum "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "749d9555690fc7645b017a2045c36003e4628e9f"
namespace AspNetCore {
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 2 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#line 3 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 4 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#line 5 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Helpers;

#line default
#line hidden
#line 6 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Helpers.Environment.Configurations;

#line default
#line hidden
#line 7 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#line 8 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers;

#line default
#line hidden
#line 9 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.Enum;

#line default
#line hidden
#line 10 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers.TagHelpers.ItemTemplateHelpers;

#line default
#line hidden
#line 11 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Account;

#line default
#line hidden
#line 13 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Shared.Dialogs;

#line default
#line hidden
#line 14 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Shared.Notifications;

#line default
#line hidden
#line 15 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Shared.Tooltip;

#line default
#line hidden
using CalreVik.Front.BLL.MVC.HtmlHelpers;
using Kendo.Mvc.UI;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"749d9555690fc7645b017a2045c36003e4628e9f", @"/Views/Tag/TaggedMetadataList.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c0daf3e1ec9e02e4ea6a0703b782024ce2fc0fd", @"/Views/_ViewImports.cshtml")]
    public class Views_Tag_TaggedMetadataList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Tag.TaggedMetadataListViewModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 1 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
   
    if (string.IsNullOrEmpty(Model.Breadcrumb))
    {
        ViewBag.ActiveMenuPath = "Portal";
    }
    else
    {
        ViewBag.ActiveMenuBreadcrumb = Model.Breadcrumb;
    }
    Layout = "_LayoutAuthenticated";
    ViewBag.Title = Html.PageTitle("TaggedMetadataList", Model.TagLabel);

#line default
#line hidden
            BeginContext(360, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 18 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
 
    var tooltipModel = new TooltipViewModel()
    {
        Text = Model.TagDescription,
        Id = "TagDescription",
        Position = Kendo.Mvc.UI.TooltipPosition.Top
    };

    var deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerConfirmationDelete"),
        TranslationProvider.GetLabel("UI.Administration.TagsList", "deleteTagAssignmentsMessage"),
        new List<DialogActionViewModel>
        {
            new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteTagAssignment", false)
        });

#line default
#line hidden
            BeginContext(709, 1233, true);
            WriteLiteral(@"
<script id=""MetadataPictureWithStateTemplate"" type=""text/x-kendo-template"">
    <div class=""d-flex col-12"">
        <img src=""#: MetadataTypePicture #"" style=""height:auto;"" class=""metadataTypePicture metadataTypePicture liveMetadataIcon"">
        #if(StateColor != null){#
        <span class=""liveMetadataState liveMetadataStateColorPositionSmall"" style=""background-color:#: StateColor #;""></span>
        #}#
    </div>
</script>

<style>
    .warningMessage {
        border-radius: 8px;
    }

    .gridContainer {
        border: none !important;
        border-radius: 20px !important;
        padding: 15px !important;
        margin-top: 20px;
        overflow-y: overlay;
        min-height: auto;
        background-color: white;
                              }
</style>

<div class=""row d-flex justify-content-center"">


    <div id=""taggedMetadataList"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"" >
            <div id=""pageHeaderContent"" class=""w-10");
            WriteLiteral("0 my-auto\"></div>\r\n            <div class=\"col-12 d-flex flex-row px-0\">\r\n                <div class=\"col-9 pt-2 pl-0\">\r\n\t                <h1>\r\n\t\t                <i class=\"fas fa-hashtag\"></i>\r\n\t\t                ");
            EndContext();
            BeginContext(1943, 14, false);
#line 47 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
                   Write(Model.TagLabel);

#line default
#line hidden
            EndContext();
            BeginContext(1957, 117, true);
            WriteLiteral("\r\n\t                </h1>\r\n                    <div id=\"TagDescription\" class=\"infos cut-multiline-text-3 float-left\">");
            EndContext();
            BeginContext(2075, 20, false);
#line 50 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
                                                                       Write(Model.TagDescription);

#line default
#line hidden
            EndContext();
            BeginContext(2095, 8, true);
            WriteLiteral("</div>\r\n");
            EndContext();
            BeginContext(2444, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(2465, 83, false);
#line 54 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
               Write(await Html.PartialAsync("~/Views/Shared/Tooltip/_Tooltip.cshtml", tooltipModel));

#line default
#line hidden
            EndContext();
            BeginContext(2548, 125, true);
            WriteLiteral("\r\n                </div>\r\n                <div class=\"col-3 pr-0\">\r\n                    <div class=\"buttons-action pr-0\">\r\n\r\n");
            EndContext();
            BeginContext(3719, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(3744, 81, false);
#line 64 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
                   Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
            EndContext();
            BeginContext(3825, 65, true);
            WriteLiteral("\r\n\r\n                        <div class=\"wrapperBtnTop disableBtn\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 3890, "\"", 3942, 3);
            WriteAttributeValue("", 3900, "showDialog('", 3900, 12, true);
            WriteAttributeValue("", 3912, deleteDialogModel.PopInName, 3912, 28, false);
            WriteAttributeValue("", 3940, "')", 3940, 2, true);
            EndWriteAttribute();
            BeginContext(3943, 147, true);
            WriteLiteral(" id=\"DeleteTagAssignments\">\r\n                            <div class=\"iconBtn-dark mr-0\">\r\n                                <div class=\"tooltipText\">");
            EndContext();
            BeginContext(4091, 106, false);
#line 66 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
                   Write(Html.Translation("UI.Administration.TagsList", "deleteAssignmentsButton"));

#line default
#line hidden
            EndContext();
            BeginContext(4197, 507, true);
            WriteLiteral("</div>\r\n                                <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                            </div>\r\n                        </div>\r\n\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div>\r\n\t       \r\n            <div class=\"col-12 k-content k-state-active gridContainer fullHeightTabstrip\" id=\"TaggedMetadataList\">\r\n\t            <div class=\"w-100 alert alert-warning d-none warningMessage\" role=\"alert\" id=\"alertMessage\">\r\n\t\t            ");
            EndContext();
            BeginContext(4705, 99, false);
#line 79 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
           Write(Html.Translation("UI.Administration.TagsList", "restrictedAccess"));

#line default
#line hidden
            EndContext();
            BeginContext(4804, 88, true);
            WriteLiteral("\r\n\t            </div>\r\n                <div class=\"col-12 px-0\">\r\n\r\n                    ");
            EndContext();
            BeginContext(4894, 5146, false);
#line 89 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
               Write(Html.Kendo().Grid<CalreVik.Front.UI.Models.Tag.TaggedMetadataGridViewModel>()
                .Name("TaggedMetadataGrid")
                .ColumnMenu(columnMenu =>
                {
                    columnMenu.Messages(message =>
                    {
                        message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                    });
                })
                .Columns(columns =>
                {
                    columns.Bound(t => t.HasAssignmentRights).ClientTemplate("#if(HasAssignmentRights){#<input class='k-checkbox' id='#:MetadataId#' onclick='onCheckBoxChange(this)' type='checkbox'></input>#}#").Width(42).Title("<input id='allTagAssignmentsSelector' onclick='onGeneralCheckBoxChange(this)' class='k-checkbox' type='checkbox'></input>")
                        .IncludeInMenu(false).Filterable(false).Groupable(false).Sortable(false);

                    columns.Bound(t => t.MetadataTypeLabel)
                        .Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerMetadataType"))
                        .ClientTemplate(@"<div class='row d-flex justify-content-center'><div class='d-flex' style='max-width:26px; position:relative;'><img src='#: MetadataTypePicture #' style='height:auto;' class='metadataTypePicture metadataTypePicture liveMetadataIcon'>#if(StateColor != null){#<span class='liveMetadataState' style='background-color:#: StateColor #; left:15px; top:15px;'></span>#}#</div></div>")
                        .Width("15%");

                    columns.Bound(t => t.MetadataLabel)
                        .Title(TranslationProvider.GetLabel("UI.Administration.TagsList", "headerMainLabel"))
                        .ClientTemplate(@"<a href='#: RedirectUrl #'> #:MetadataLabel #</a>")
                        .Groupable(false);
                })
                .Editable(editable =>
                {
                    editable.Mode(Kendo.Mvc.UI.GridEditMode.InLine);
                })
                .Pageable(pageable => pageable
                    .Refresh(true)
                    .ButtonCount(10)
                    .PageSizes(new[] { 10, 20, 50, 100 })
                )
                .Events(e =>
                {
                    e.DataBound("DisplayWarningMessage");
                })
                .Sortable(sortable =>
                {
                    sortable.AllowUnsort(true);
                    sortable.SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn);
                    sortable.ShowIndexes(true);
                })
                .Groupable()
                .Scrollable(s => s.Height("auto"))
                .Filterable(f => f.Extra(true)
                    .Operators(o =>
                    o.ForString(s => s
                    .Clear()
                    .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                ))
                )
                .DataSource(dataSource => dataSource
                        .Ajax()
                        .Read(read => read.Action("GetMetadata", "Tag", new { tagId = Model.TagId }))
                        .PageSize(20)
                        .Group(g => g.Add(m => m.MetadataTypeLabel))
                )
                .Resizable(resize => resize.Columns(true))
                );

#line default
#line hidden
            EndContext();
            BeginContext(10041, 396, true);
            WriteLiteral("\r\n\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n    </div>\r\n</div>\r\n<script>\r\n\r\n    /**\r\n     * Display warning message when the user does not have access rights for all the tag metadata\r\n     */\r\n    function DisplayWarningMessage(e) {\r\n        var grid = $(\"#TaggedMetadataGrid\").data(\"kendoGrid\");\r\n        var dataSource = grid.dataSource;\r\n        if (dataSource.total() < ");
            EndContext();
            BeginContext(10438, 19, false);
#line 203 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
                             Write(Model.MetadataCount);

#line default
#line hidden
            EndContext();
            BeginContext(10457, 2140, true);
            WriteLiteral(")\r\n        {\r\n            $(\"#alertMessage\").removeClass(\"d-none\");\r\n        }\r\n        else\r\n        {\r\n            $(\"#alertMessage\").addClass(\"d-none\");\r\n        }\r\n        DefineTabstripWithGridHeight();\r\n    }\r\n\r\n    function DisabledDeleteButtonGrid(selectorButton) {\r\n        var checked = false;\r\n        var checkboxes = $(\"#TaggedMetadataGrid td .k-checkbox\");\r\n\r\n        for (var i = 0; i < checkboxes.length; i++)\r\n        {\r\n            if (checkboxes[i].checked)\r\n            {\r\n                checked = true;\r\n                break;\r\n            }\r\n        };\r\n\r\n        if (checked) {\r\n            selectorButton.removeClass(\"disableBtn\");\r\n        }\r\n        else {\r\n\r\n            selectorButton.addClass(\"disableBtn\");\r\n        }\r\n    }\r\n\r\n    function onGeneralCheckBoxChange(e)\r\n    {\r\n        if (e.checked)\r\n        {\r\n            $(\"#TaggedMetadataGrid .k-checkbox\").prop(\"checked\", true);\r\n        } else\r\n        {\r\n            $(\"#TaggedMetadataGrid .k-checkbox\").prop(\"checked\", false);\r\n        ");
            WriteLiteral("}\r\n        DisabledDeleteButtonGrid($(\"#DeleteTagAssignments\"));\r\n    }\r\n\r\n    function onCheckBoxChange(e)\r\n    {\r\n        if (e.checked)\r\n        {\r\n            var checked = true;\r\n            var checkboxes = $(\"#TaggedMetadataGrid td .k-checkbox\");\r\n\r\n            for (var i = 0; i < checkboxes.length; i++)\r\n            {\r\n                if (!checkboxes[i].checked)\r\n                {\r\n                    checked = false;\r\n                    break;\r\n                }\r\n            };\r\n\r\n            $(\"#allTagAssignmentsSelector\").prop(\"checked\", checked);\r\n        } else\r\n        {\r\n            $(\"#allTagAssignmentsSelector\").prop(\"checked\", false);\r\n        }\r\n        DisabledDeleteButtonGrid($(\"#DeleteTagAssignments\"));\r\n    }\r\n\r\n    function ConfirmDeleteTagAssignment()\r\n    {\r\n        var checkboxes = $(\"#TaggedMetadataGrid td .k-checkbox\");\r\n        var items = [];\r\n        for (var i = 0; i < checkboxes.length; i++)\r\n        {\r\n            if (checkboxes[i].checked)\r\n            {\r\n                i");
            WriteLiteral("tems.push(checkboxes[i].id);\r\n            }\r\n        }\r\n\r\n        var parameters = { tagId: ");
            EndContext();
            BeginContext(12598, 11, false);
#line 286 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
                            Write(Model.TagId);

#line default
#line hidden
            EndContext();
            BeginContext(12609, 89, true);
            WriteLiteral(", metadataIds : items };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: \"");
            EndContext();
            BeginContext(12699, 41, false);
#line 288 "/Users/PrireNia/Documents/Developpement/Git/MetadataPortail/CalreVik.Front.UI.Views/Views/Tag/TaggedMetadataList.cshtml"
             Write(Url.Action("DeleteTagAssignments", "Tag"));

#line default
#line hidden
            EndContext();
            BeginContext(12740, 1394, true);
            WriteLiteral(@""",
            data: parameters,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification([result.Notification]);
                var grid = $(""#TaggedMetadataGrid"").data(""kendoGrid"");
                grid.dataSource.read();
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }

    function removeColumnMenuOnSelectionColumn()
    {
        var grid = $(""#TaggedMetadataGrid"").data(""kendoGrid"");
        grid.thead.find(""[data-field=HasAssignmentRights]>.k-header-column-menu"").remove();
    }

    //WARNING : let script after body
    $(document).ready(function () {
        $(window)
            .resize(function () {
                DefineHeightContent('#taggedMetadataList', '#TaggedMetadataList')
                DefineTabstripWithGridHeight();
            });

        $(""#alertMessage"").on(""click"",
            function () {");
            WriteLiteral("\r\n                $(\"#alertMessage\").addClass(\"d-none\");\r\n                DefineTabstripWithGridHeight();\r\n            });\r\n\r\n\r\n        $(\'#TaggedMetadataList\').scroll(scrollEventAction);\r\n        DefineHeightContent(\'#taggedMetadataList\', \'#TaggedMetadataList\')\r\n        DefineTabstripWithGridHeight();\r\n\r\n        removeColumnMenuOnSelectionColumn();\r\n    });\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Tag.TaggedMetadataListViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
