/*
 * Renders the popup form that adds one user to one or more user groups. ExecuteAsync writes the
 * markup in a fixed order: styles and helper scripts, a translated heading with the user's full
 * name, a Kendo MultiSelect that loads groups from the server as the user types, two buttons
 * labelled by a translation tag helper, and a document-ready script that wires those buttons.
 * Saving posts the user id and the selected group ids, shows the returned notification, clears the
 * selection, closes the window and re-reads the grid. Tag helper state is held in instance fields
 * that each tag's begin/end sequence replaces and restores.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 15 "/Areas/Administration/Views/_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#line 2 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 4 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
using CalreVik.Framework.Extensions;

#line default
#line hidden
    /// <summary>
    /// Pairs the view template and its imports file, each by path, with a SHA1 checksum of its
    /// contents.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a3b01436ddb942bd03a4ff7ff09f3709c877163d", @"/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_UserInUserGroups__AddUserIntoUserGroupsPopup : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups.AddUserInUserGroupsViewModel>
    {
        /// <summary>
        /// Context of the tag helper being rendered; the scope manager's Begin replaces it and End
        /// restores the enclosing one, so each Begin must be matched by an End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Holds an attribute value captured as text between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, until it is copied into the helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Executes every helper added to a context; one runner serves both Translation tags.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily on first access and then kept, so both Translation tags share one scope
        /// manager bound to this page's writing-scope methods.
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
        /// Reassigned by CreateTagHelper for each Translation tag, so it refers only to the helper
        /// most recently created.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #line hidden
        /// <summary>
        /// Static and read-only, so one attribute instance is shared by every render; its Value is
        /// cast to string to set the save button's ItemKey.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Same pattern as the save button attribute, supplying the ItemKey for the cancel button
        /// label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole popup in document order; literal markup is split around each dynamic
        /// value, so moving a Write changes where that value lands in the HTML or script. Each
        /// BeginContext/EndContext pair brackets one chunk with its offset and length in the
        /// template and whether it is literal.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(264, 2052, true);
            // The inline Change handler enables the save button only when the MultiSelect holds at
            // least one value, e.g. zero selected keeps it disabled and one selected enables it.
            // GetParams sends the #elementType value and the first filter value, falling back to
            // an empty text when the filter or its value is undefined.
            WriteLiteral(@"<style>
    .k-multiselect {
        max-height: 200px;
        min-height: 200px;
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

<script>

    function Change(e)
    {
        //verifiy multiselect value and activate or not a button's save
        var multiSelectItems = $('#selectedUserGroups').data('kendoMultiSelect');
        var count = multiSelectItems.value().length;
        if (count <= 0)
        {
            $('#addUserInUserGroups').prop(""disabled"", true);
        }
        else
        {
            $('#addUserInUserGroups').prop(""disabled"", false);
        }
    }

    function ShowSelection()
    {
        var selection = $(""#selectItemsContainer #selectedUserGroups"").data(""kendoMultiSelect"").value();
        console.log(selection);

        $('#selectItemsContaine");
            // Continues the same script literal; the split is only a break in the written text,
            // and the two parts join into one script block.
            WriteLiteral(@"r span#selectionSummary').html(""Selected groups : "" + selection);
    }

    function ScrollBottom(multiselect)
    {
        // Scroll to bottom of div containing the multiselect
        var objDiv = $(multiselect.sender.wrapper);
        objDiv.scrollTop(objDiv.prop('scrollHeight'));
    }

    function GetParams(val)
    {
        //console.log(""Text : "" + val.filter.filters[0]);
        //console.log(""Type : "" + $('#elementType').val());

        var type = $('#selectItemsContainer #elementType').val();

        var filter = """";
        //if (typeof val.filter.filters[0] !== ""undefined"")
        if (typeof val.filter !== ""undefined"" && typeof val.filter.filters[0] !== ""undefined"" && typeof val.filter.filters[0].value !== ""undefined"")
        {
            filter = val.filter.filters[0].value;
        }

        return {
            ""type"": type,
            ""text"": filter
        };
    }
</script>

<div id=""selectItemsContainer"">

    <h3 class=""font-weight-normal"">
    ");
            WriteLiteral("    ");
            EndContext();
            BeginContext(2317, 144, false);
#line 105 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
// The heading label is formatted by the translation provider with the user's full name as its
// single argument.
Write(TranslationProvider.GetLabelFormat("UI.Administration.UsersAction", "labelAddUserInUserGroups", new object[] {Model.FullName}));

#line default
#line hidden
            EndContext();
            BeginContext(2461, 36, true);
            WriteLiteral("\r\n    </h3>\r\n    <br />\r\n    <label>");
            EndContext();
            BeginContext(2498, 88, false);
#line 109 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
      // TranslationString comes from the HtmlHelpers namespace imported above and takes a group
      // key followed by an item key.
      Write(Html.TranslationString("Generic.Labels", "userGroups"));

#line default
#line hidden
            EndContext();
            BeginContext(2586, 16, true);
            WriteLiteral("</label>\r\n\r\n    ");
            EndContext();
            BeginContext(2604, 1685, false);
#line 111 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
// The name "selectedUserGroups" becomes the element id that every script here uses to find the
// widget. With AutoBind(false) nothing loads until the user types, and MinLength(2) with
// EnforceMinLength(true) means filtering starts only at two characters, e.g. typing "ad" triggers
// one server read with text "ad". Each change calls the Change function above, which toggles the
// save button.
Write(Html.Kendo().MultiSelect()
        .Name("selectedUserGroups")
        .DataTextField("UserGroupLabel")
        .DataValueField("UserGroupId")
        .Placeholder(Html.TranslationString("UI.Administration.UsersAction", "labelSelectUserGroup"))
        .AutoBind(false)
        .Height(200)
        .Popup(c => c.Position("bottom left").Origin("top left"))
        .Events(c => c.Change("Change"))
        .MinLength(2)
        .EnforceMinLength(true)
        .DataSource(source =>
        {
            source.Read(read =>
            {
                // The read request carries the user id as a route value, and Data("GetParams")
                // adds type and text to it; ServerFiltering(true) makes each typed filter go back
                // to the server instead of filtering loaded items.
                read.Action("GetUserGroups", "UserInUserGroups", new { userId = Model.UserId }).Data("GetParams");
            })
            .ServerFiltering(true);
        })
);

#line default
#line hidden
            EndContext();
            BeginContext(4290, 329, true);
            WriteLiteral(@"

    <br />
    <span id=""selectionSummary""></span>
    <br /><br /><br /><br /><br /><br /><br /><br /><br /><br /><br />

    <div class=""modal-footer"">
        <button type=""submit"" id=""addUserInUserGroups"" class=""bt"" disabled=""disabled"">
            <i class=""fas fa-check""></i>
            <span>
                ");
            EndContext();
            BeginContext(4619, 112, false);
            // Opens a scope for the save button's Translation tag with an empty body; the unique
            // id string keeps this tag's cached child content separate from the cancel tag's.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a3b01436ddb942bd03a4ff7ff09f3709c877163d11210", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            // GroupKey is captured through the attribute buffer and also added to the context as
            // an attribute, so it appears in the tag's attribute list as well as on the helper.
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // The helper runs only after both keys are set; setting them after RunAsync would
            // leave the label unresolved.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the helper leaves the content unmodified, the tag's own (empty) body is
            // rendered as its content.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closing the scope restores the enclosing context before the next literal is written.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(4731, 206, true);
            WriteLiteral("\r\n            </span>\r\n        </button>\r\n        <button type=\"submit\" id=\"cancelUserInUserGroups\" class=\"bt bt-cancel\">\r\n            <i class=\"fas fa-arrow-left\"></i>\r\n            <span>\r\n                ");
            EndContext();
            BeginContext(4937, 113, false);
            // Repeats the save button sequence for the cancel button's label, differing only in
            // its unique id and its ItemKey attribute.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a3b01436ddb942bd03a4ff7ff09f3709c877163d13466", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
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
            BeginContext(5050, 574, true);
            // The ready handler looks up the Kendo window, MultiSelect and grid once; the window
            // and grid ids are not in this markup, so they must already exist on the page that
            // hosts this popup.
            WriteLiteral(@"
            </span>
        </button>
    </div>
</div>

<script>
    $(document)
        .ready(function ()
        {
            var windowsAddUserIntoUserGroups = $('#UserInUserGroupsWindow').data(""kendoWindow"");
            var multiSelectUserGroups = $(""#selectedUserGroups"").data(""kendoMultiSelect"");
            var userInUserGroupsGrid = $(""#UserInUserGroupsGrid"").data(""kendoGrid"");

            $(""#addUserInUserGroups"")
                .on(""click"",
                    function()
                    {
                        var currentUser = ");
            EndContext();
            BeginContext(5625, 30, false);
#line 195 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
                            // Writes the user id unquoted, so it becomes a bare value assigned to
                            // the script's currentUser; the read action above receives
                            // Model.UserId without the GetValueOrThrow call.
                            Write(Model.UserId.GetValueOrThrow());

#line default
#line hidden
            EndContext();
            BeginContext(5655, 491, true);
            // The payload pairs the user id with the array of selected group ids; the POST is sent
            // only when that array is defined and non-empty, otherwise an info notification is
            // shown.
            WriteLiteral(@";

                        var newUserInUserGroupModel =
                            { ""currentUser"": currentUser, ""selectedGroupsIds"": multiSelectUserGroups.value() };

                        if (typeof multiSelectUserGroups.value() !== 'undefined' && multiSelectUserGroups.value().length > 0)

                        {
                            $.ajax({
                                type: ""POST"",
                                url:
                                    """);
            EndContext();
            BeginContext(6147, 87, false);
#line 205 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
                                // The save URL is resolved in the Administration area and placed
                                // inside a double-quoted script string.
                                Write(Url.Action("SaveUserInUserGroups", "UserInUserGroups", new {area = "Administration"}));

#line default
#line hidden
            EndContext();
            BeginContext(6234, 1789, true);
            // Success and error run the same steps: show the result, clear the MultiSelect,
            // trigger change so the save button disables again, close the window, then clear the
            // grid selection and re-read its data.
            WriteLiteral(@""",
                            data: newUserInUserGroupModel,
                            dataType: ""json"",
                            success: function(result)
                            {
                                window.loadNotification(result);
                                multiSelectUserGroups.value(""""); // remove selected values from multiselect
                                multiSelectUserGroups.trigger(""change""); // clean the multiselect component
                                windowsAddUserIntoUserGroups.close();
                                userInUserGroupsGrid.clearSelection(); // call delete selection the grid
                                userInUserGroupsGrid.dataSource.read(); // call read to refresh the grid
                            },
                            error: function(result, status, error)
                            {
                                window.loadNotification(result);
                                multiSelectUserGroups.value(""""");
            WriteLiteral(@"); // remove selected values from multielect
                                multiSelectUserGroups.trigger(""change"");// clean the multiselect component
                                windowsAddUserIntoUserGroups.close();
                                userInUserGroupsGrid.clearSelection(); // call delete selection the grid
                                userInUserGroupsGrid.dataSource.read(); // call read to refresh the grid
                            }
                            });
                        }
                        else
                        {
                            window.loadNotification(
                                [
                                    {
                                        NameEntity: '");
            EndContext();
            BeginContext(8024, 14, false);
#line 237 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
                                                 // The user's full name is placed inside a
                                                 // single-quoted script string as the notification's
                                                 // entity name.
                                                 Write(Model.FullName);

#line default
#line hidden
            EndContext();
            BeginContext(8038, 54, true);
            WriteLiteral("\',\r\n                                        Message: \'");
            EndContext();
            BeginContext(8093, 103, false);
#line 238 "/Areas/Administration/Views/UserInUserGroups/_AddUserIntoUserGroupsPopup.cshtml"
                                             // The info message text comes from the
                                             // Generic.Notifications translation group.
                                             Write(Html.TranslationString("Generic.Notifications", "noSelectedElements"));

#line default
#line hidden
            EndContext();
            BeginContext(8196, 713, true);
            // Cancel resets the MultiSelect and triggers change before closing, so reopening the
            // window starts empty with the save button disabled.
            WriteLiteral(@"',
                                        Type: ""info""
                                    }
                                ]);
                        }
                    });

            $(""#cancelUserInUserGroups"")
                .on(""click"",
                    function()
                    {
                        // Reinitialize the multiselect after closing the window
                        var multiSelect = $(""#selectedUserGroups"").data(""kendoMultiSelect"");

                        multiSelect.value("""");
                        multiSelect.trigger(""change"");
                        windowsAddUserIntoUserGroups.close();
                    });
        });
</script>


");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the Razor page activator before rendering; the heading depends on it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Used to build the save endpoint URL.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page's view model; it supplies TranslationString and the Kendo builder used
        /// above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups.AddUserInUserGroupsViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
