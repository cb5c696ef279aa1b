/*
 * Renders an administration panel for adding users and user groups as children of the current
 * group, as HTML, an inline script and two Kendo widgets. ExecuteAsync writes fixed markup in a
 * set order and interleaves values from the model and helpers: the current group id, the POST URL,
 * translated placeholder texts, a type drop-down and a multiselect. The multiselect loads its
 * candidates from GetAllUserGroupsAndUsers, and the script functions GetParamsChild, Change and
 * FilterDataSource are wired to it by name. The save and cancel button labels come from two
 * Translation tag helper blocks, which share one execution context field and one lazily built
 * scope manager, so each Begin must be paired with an End.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    #line 1 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI;

    #line default
    #line hidden
    #line 2 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.Administration;

    #line default
    #line hidden
    #line 3 "/Areas/Administration/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    /// <summary>
    /// Each attribute pairs a view path with a SHA1 checksum of that source, one for the view and
    /// one for its imports file.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"47fba8f9435a1d1df4619901c13c98d3dd657ecb", @"/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_UserGroupInUserGroups__ActionChildUserGroupInUserGroups : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups.UserGroupInUserGroupsActionViewModel>
    {
        /// <summary>
        /// Holds the tag helper context in progress and is replaced at each Begin and End, so it is
        /// only meaningful between those two calls.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Static and shared by every render, it supplies the itemKey "validButton" that labels the
        /// save button.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton"
#nullable restore
#line 102 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
                                                      , global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes

#line default
#line hidden
#nullable disable
            );
        /// <summary>
        /// Static and shared by every render, it supplies the itemKey "cancelButton" that labels
        /// the cancel button.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton"
#nullable restore
#line 108 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
                                                       , global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes

#line default
#line hidden
#nullable disable
            );
        #line hidden
        #pragma warning disable 0169
        /// <summary>
        /// Carries the captured groupKey text from EndWriteTagHelperAttribute to the tag helper
        /// property on the next statement.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Built on first use and then reused, and it is handed the page's own start and end
        /// writing-scope callbacks so tag helper content is captured into the page's buffers.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// One field serves both Translation blocks, and each block overwrites it with a fresh
        /// instance before use.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page top to bottom, and every write is bracketed by BeginContext and
        /// EndContext, which take a source offset, a length and whether the chunk is literal text.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(123, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(242, 35, true);
            // Opens the script and leaves "var currentGroup = " waiting for the model value, so
            // with an id of 42 the output reads var currentGroup = 42; once the next literal adds
            // the semicolon.
            WriteLiteral("\r\n<script>\r\n    var currentGroup = ");
            EndContext();
            BeginContext(279, 20, false);
#nullable restore
#line 10 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
                    Write(Model.CurrentGroupId);

#line default
#line hidden
#nullable disable
            EndContext();
            // The script uses currentGroup in two places: as the read parameter of the multiselect
            // and as the owner in the POST body.
            BeginContext(300, 2396, true);
            // Change keeps the save button disabled until at least one value is picked: a count of
            // 0 disables it and a count of 1 or more enables it. GetParamsChild takes the first
            // filter's value as the search text, or "" when any part of it is missing, so typing
            // "adm" sends {id: currentGroup, text: "adm"}. FilterDataSource hides whole list
            // entries by the item's CSS class, and any type other than groups or users shows both
            // kinds.
            WriteLiteral(@";
    var selectFilter = $(""#selectTypeAddUserGroupInUserGroups"");
    var gridChild = $(""#gridMember"").data(""kendoGrid"");

    function Change()
    {
        //verifiy multiselect value and activate or not a button's save
        var multiSelectItems = $('#selectUserGroupInUserGroupsChild').data('kendoMultiSelect');
        var count = multiSelectItems.value().length;
        if (count <= 0)
        {
            $('#addUserGroupInUserGroupsChild').prop(""disabled"", true);
        }
        else
        {
            $('#addUserGroupInUserGroupsChild').prop(""disabled"", false);
        }

    }

    function GetParamsChild(val)
    {
        var filter = """";
        if (val !== undefined && typeof val.filter !== ""undefined"" && typeof val.filter.filters[0] !== ""undefined"" && typeof val.filter.filters[0].value !== ""undefined"")
        {
            filter = val.filter.filters[0].value;
        }

        return {
            ""id"": currentGroup,
            ""text"": filter
        };
    }

    /**
     * Hide/Show user or/and userGroups depends on type selected (users/groups/all)
     */
    function FilterDataSource()
    {
        if ($(""#selectTypeAddUserGroupInUserGroups"").val() === ""groups"")
        {
            $("".userItem"").parent().hide();
            $("".userGroupItem"").parent().show();
        }
        else if ($(""#selectTypeAddUserGroupInUserGroups"").val() === ""users"")
        {
            $("".userItem"").parent().show();
            $("".userGroupItem"").parent().hide();
        }
        else
        {
            $("".userItem"").parent().show();
            $("".userGroupItem"").parent().show();
        }
    }

    $(document)
        .ready(function ()
        {
            var windowsAddUserGroupInUserGroups = $('#windowAddUserGroupInUserGroupsChild').data(""kendoWindow"");
            var multiSelectData = $(""#selectUserGroupInUserGroupsChild"").data(""kendoMultiSelect"");

            $(""#addUserGroupInUserGroupsChild"")
                .on(""click"",
                    function()
                    {
                        var requestUserGroupInUserGroup =
                            { ""currentGroup"": currentGroup, ""children"": multiSelectData.value(),""users"":""test"" };
                        $.ajax({
                            type: ""POST"",
                            url: """);
            EndContext();
            BeginContext(2697, 83, false);
#nullable restore
#line 96 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
                              // The POST target is resolved on the server from the ActionChild
                              // action in the Administration area and lands inside the script's
                              // quoted url string.
                              Write(Url.Action("ActionChild", "UserGroupInUserGroups", new { Area = "Administration" }));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(2780, 1325, true);
            // On success the script shows the notification, closes the window and rereads the
            // member grid. On error it shows the notification and closes the window, but the grid
            // is left as it was. A change of type first sets the placeholder for the new choice
            // and then calls FilterDataSource again so the loaded list matches that choice.
            WriteLiteral(@""",
                            data: requestUserGroupInUserGroup,
                            dataType: ""json"",
                            success: function(result)
                            {
                                loadNotification(result);
                                windowsAddUserGroupInUserGroups.close();
                                gridChild.dataSource.read();
                            },
                            error: function(result, status, error)
                            {
                                loadNotification(result);
                                windowsAddUserGroupInUserGroups.close();
                            }
                        });
                    });

            $(""#cancelUserGroupInUserGroupsChild"")
                .on(""click"",
                    function()
                    {
                        windowsAddUserGroupInUserGroups.close();
                    });
            selectFilter
                .on('change',
                    function()
                    {
                        var placeholder = """";
                        var selectChoose = selectFilter.val();
                        if (selectChoose === ""groups"")
                        {
                             placeholder = """);
            EndContext();
            BeginContext(4106, 141, false);
#nullable restore
#line 136 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
                                           // The "groups" branch takes its placeholder from the
                                           // translation key placeHolderSelectGroup, written
                                           // unencoded into the quoted script string.
                                           Write(Html.Raw(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectGroup")));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(4247, 160, true);
            WriteLiteral(@""";
                        }
                        else if (selectChoose === ""all"")
                        {
                             placeholder = """);
            EndContext();
            BeginContext(4408, 139, false);
#nullable restore
#line 140 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
                                           // The "all" branch uses placeHolderSelectAll, the same
                                           // key the multiselect uses as its initial placeholder.
                                           Write(Html.Raw(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectAll")));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(4547, 132, true);
            WriteLiteral(@""";
                        }
                        else
                        {
                             placeholder = """);
            EndContext();
            BeginContext(4680, 140, false);
#nullable restore
#line 144 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
                                           // The final else branch, reached by "users", uses
                                           // placeHolderSelectUser.
                                           Write(Html.Raw(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectUser")));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(4820, 309, true);
            WriteLiteral(@""";
                        }
                        multiSelectData.setOptions({ placeholder: placeholder });
                        FilterDataSource();
                    });
        });
</script>
<!-- #region selected all/userGroup/user -->
<div class=""row"">
    <div class=""col mb-2"">
        ");
            EndContext();
            BeginContext(5131, 964, false);
#nullable restore
#line 154 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
   // The id attribute stands apart from the widget Name because the script looks the drop-down up
   // by #selectTypeAddUserGroupInUserGroups. Its values all, groups and users must match the
   // strings the script compares, since any other value falls through to "show both" or to the
   // user placeholder.
   Write(Html.Kendo().DropDownList()
            .Name("addUserGroupInUserGroups")
            .HtmlAttributes(new { id = "selectTypeAddUserGroupInUserGroups" })
            .BindTo(new List<SelectListItem>
            {
                new SelectListItem
                {
                    // "all" is listed first, which matches the all placeholder the multiselect
                    // starts with.
                    Text = Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "chooseAddAll"),
                    Value = "all"
                },
                new SelectListItem
                {
                    Text = Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "chooseAddGroup"),
                    Value = "groups"
                },
                new SelectListItem
                {
                    Text = Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "chooseAddUser"),
                    Value = "users"
                }
            })
        );

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(6096, 126, true);
            WriteLiteral("\r\n    </div>\r\n</div>\r\n<!-- #endregion -->\r\n<!-- #region multiSelected-->\r\n<div class=\"row\">\r\n    <div class=\"col\">\r\n\r\n        ");
            EndContext();
            BeginContext(6224, 888, false);
#nullable restore
#line 181 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
   // Each item is keyed by ItemId, which is the value that Change counts and that is posted as
   // children, and ItemName is shown as its label. Each row is drawn through the script function
   // userAndUserGroupsTemplate.
   Write(Html.Kendo().MultiSelect()
            .Name("selectUserGroupInUserGroupsChild")
            .DataTextField("ItemName")
            .DataValueField("ItemId")
            .Placeholder(Html.TranslationString("UI.Administration.UserGroupInUserGroupsAction", "placeHolderSelectAll"))
            .AutoWidth(true)
            .ItemTemplate("#=userAndUserGroupsTemplate(data)#")
            .Popup(c =>
            {
                // Opens the popup from the top-left corner of the widget.
                c.Origin("top left");
            })
            .Filter(FilterType.Contains)
            .Events(c =>
            {
                // Event handlers are bound by JavaScript function name, so renaming Change or
                // FilterDataSource in the script above breaks them without any server error.
                c.Change("Change");
                // Running FilterDataSource after every data load applies the current type
                // selection to rows that were just fetched, which would otherwise all be visible.
                c.DataBound("FilterDataSource");
            })
            .DataSource(source =>
            {
                source.Read(read =>
                {
                    // Each read calls GetParamsChild, which adds the group id and the typed text
                    // to the request.
                    read.Action("GetAllUserGroupsAndUsers", "UserGroupInUserGroups").Data("GetParamsChild");
                });
            })
        );

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(7113, 253, true);
            // The save button starts disabled and is enabled only by Change, once at least one
            // item is selected.
            WriteLiteral("\r\n\r\n\r\n    </div>\r\n</div>\r\n<!-- #endregion -->\r\n<!-- #region button action -->\r\n<div class=\"modal-footer\">\r\n    <button class=\"bt\" id=\"addUserGroupInUserGroupsChild\" disabled=\"disabled\">\r\n        <i class=\"fas fa-check\"></i>\r\n        <span>\r\n            ");
            EndContext();
            BeginContext(7366, 112, false);
            // Opens a scope for a Translation element that has empty child content, and the last
            // argument is an identifier for this element instance.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "47fba8f9435a1d1df4619901c13c98d3dd657ecb15527", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The literal that follows is written into a capture scope rather than the page, and
            // it becomes the groupKey value.
            BeginWriteTagHelperAttribute();
#nullable restore
#line 103 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // Sets the group key and also records it as an attribute so the tag helper output can
            // see it.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The item key comes from the static attribute, so this block translates "validButton"
            // under "Generic.Labels".
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the helper sets no content itself, the empty child content is used as a
            // fallback.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End gives back the enclosing context, which ends the scope that Begin opened above.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(7478, 178, true);
            WriteLiteral("\r\n        </span>\r\n    </button>\r\n    <button class=\"bt bt-cancel\" id=\"cancelUserGroupInUserGroupsChild\">\r\n        <i class=\"fas fa-arrow-left\"></i>\r\n        <span>\r\n            ");
            EndContext();
            BeginContext(7656, 113, false);
            // Follows the same sequence as the save label but with cancelButton, and it must also
            // finish with End.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "47fba8f9435a1d1df4619901c13c98d3dd657ecb17760", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 109 "/Areas/Administration/Views/UserGroupInUserGroups/_ActionChildUserGroupInUserGroups.cshtml"
WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Reads the cancel key from the second static attribute.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(7769, 404, true);
            // Fixes the multiselect at 450px tall with vertical scrolling, and stacks the selected
            // tags one per line instead of floating them.
            WriteLiteral(@"
        </span>
    </button>
</div>
<!-- #endregion -->
<style>
    .k-multiselect {
        max-height: 450px;
        min-height: 450px;
        overflow-y: overlay;
    }

    .k-multiselect-wrap li {
        float: none;
        display: block;
        text-align: left;
    }

        .k-multiselect-wrap li > span.k-select {
            text-align: left;
        }
</style>
");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled in by injection before rendering: Url builds the POST
        /// target, and Html drives the translations and the Kendo widgets.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups.UserGroupInUserGroupsActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
