namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using CalreVik.BLL.Core.Entities.Common;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups;
    using CalreVik.Framework.Extensions;
    using CalreVik.BLL.Core.Entities.Globalization;
    using Microsoft.AspNetCore.Html;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9455810b81c4ed66c74c98c7a4df57309a71e1f4", @"/Areas/Administration/Views/DomainInDomainGroups/_AddDomainsInDomainGroups.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_DomainInDomainGroups__AddDomainsInDomainGroups : Microsoft.AspNetCore.Mvc.Razor.RazorPage<DomainGroupsWindowViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #region Hidden context & parameter definitions
        Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        string __tagHelperStringValueBuffer;
        Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #endregion
#line hidden
        #pragma warning disable 1998
        public async override Task ExecuteAsync()
        {
            BeginContext(267, 2072, true);
            WriteLiteral(@"
<style>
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
        var multiSelectItems = $('#selectedDomains').data('kendoMultiSelect');
        var count = multiSelectItems.value().length;
        if (count <= 0)
        {
            $('#AddDomainInDomainGroups').prop(""disabled"", true);
        }
        else
        {
            $('#AddDomainInDomainGroups').prop(""disabled"", false);
        }

    }

    //function ShowSelection()
    //{
    //    var selection = $(""#selectItemsContainer #selectedDomains"").data(""kendoMultiSelect"").value();
    //    console.log(selection);

    //    $('#sel");
            WriteLiteral("ectItemsContainer span#selectionSummary\').html(\"Selected groups : \" + selection);\r\n    //}\r\n\r\n    function ScrollBottom(multiselect)\r\n    {\r\n        // Scroll to bottom of div containing the multiselect\r\n        var objDiv = $(multiselect.sender.wrapper);\r\n        objDiv.scrollTop(objDiv.prop(\'scrollHeight\'));\r\n    }\r\n\r\n    function GetParams(val)\r\n    {\r\n        //console.log(\"Text : \" + val.filter.filters[0]);\r\n        //console.log(\"Type : \" + $(\'#elementType\').val());\r\n\r\n        var type = $(\'#selectItemsContainer #elementType\').val();\r\n\r\n        var filter = \"\";\r\n        //if (typeof val.filter.filters[0] !== \"undefined\")\r\n        if (typeof val.filter !== \"undefined\" && typeof val.filter.filters[0] !== \"undefined\" && typeof val.filter.filters[0].value !== \"undefined\")\r\n        {\r\n            filter = val.filter.filters[0].value;\r\n        }\r\n\r\n        return {\r\n            \"type\": type,\r\n            \"text\": filter\r\n        };\r\n    }\r\n</script>\r\n\r\n\r\n<div id=\"selectItemsContainer\">\r\n\r\n    <h3 class=\"font-w");
            WriteLiteral("eight-normal\">\r\n        ");
            EndContext();
            BeginContext(2340, 150, false);
   Write(TranslationProvider.GetLabelFormat("UI.Administration.DomainGroupAction", "titleAddDomains", new object[]{Model.DomainGroupLabel}));

            EndContext();
            BeginContext(2490, 36, true);
            WriteLiteral("\r\n    </h3>\r\n    <br />\r\n    <label>");
            EndContext();
            BeginContext(2527, 85, false);
   Write(Html.TranslationString("Generic.Labels", "domains"));

            EndContext();
            BeginContext(2612, 16, true);
            WriteLiteral("</label>\r\n\r\n    ");
            EndContext();
            BeginContext(2630, 1189, false);
    Write(Html.Kendo().MultiSelect()
                .Name("selectedDomains")
                .DataTextField("DomainLabel")
                .DataValueField("Id")
                .Placeholder(TranslationProvider.GetLabel("UI.Administration.DomainGroupAction", "labelSelectDomainMultiSelect"))
                .Height(200)
                .Popup(c => c.Position("bottom left").Origin("top left"))
                .Events(c => c.Change("Change"))
                .EnforceMinLength(false)
                .DataSource(source =>
                {
                    source
                        .Read(read =>
                        {
                            read
                                .Action("GetDomains", "DomainInDomainGroups", new { Id = Model.DomainGroupId })
                                .Data("GetParams")
                                .Type(HttpVerbs.Post);
                        });
                })
        );

            EndContext();
            BeginContext(3820, 315, true);
            WriteLiteral(@"

    <br />
    <span id=""selectionSummary""></span>
    <br /><br /><br /><br /><br /><br /><br /><br /><br /><br /><br />

    <div class=""modal-footer"">
        <button type=""submit"" id=""AddDomainInDomainGroups"" class=""bt"" disabled=""disabled"">
            <i class=""fas fa-check""></i>
            <span>");
            EndContext();
            BeginContext(4135, 112, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9455810b81c4ed66c74c98c7a4df57309a71e1f410752", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(4247, 178, true);
            WriteLiteral("</span>\r\n        </button>\r\n        <button type=\"submit\" id=\"CancelDomainInDomainGroups\" class=\"bt bt-cancel\">\r\n            <i class=\"fas fa-arrow-left\"></i>\r\n            <span>");
            EndContext();
            BeginContext(4425, 113, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9455810b81c4ed66c74c98c7a4df57309a71e1f412980", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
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
            BeginContext(4538, 568, true);
            WriteLiteral(@"</span>
        </button>
    </div>
</div>

<script>

    $(document)
        .ready(function ()
        {


            var windowsAddDomainsWindow = $('#AddDomainsWindow').data(""kendoWindow"");
            var multiSelectDomains = $(""#selectedDomains"").data(""kendoMultiSelect"");
            var domainInDomainGroupsGrid = $(""#DomainInDomainGroupsGrid"").data(""kendoGrid"");

            $(""#AddDomainInDomainGroups"")
                .on(""click"",
                    function()
                    {
                        var currentDomainGroup = ");
            EndContext();
            BeginContext(5107, 37, false);
                                         Write(Model.DomainGroupId.GetValueOrThrow());

            EndContext();
            BeginContext(5144, 314, true);
            WriteLiteral(@";

                        var newDomainInDomainGroupModel =
                            { ""currentDomainGroupId"": currentDomainGroup, ""selectedDomainsIds"": multiSelectDomains.value() };
                            $.ajax({
                                type: ""POST"",
                                url: """);
            EndContext();
            BeginContext(5459, 95, false);
                     Write(Url.Action("SaveDomainInDomainGroups", "DomainInDomainGroups", new {area = "Administration"}));

            EndContext();
            BeginContext(5554, 2157, true);
            WriteLiteral(@""",
                                data: newDomainInDomainGroupModel,
                                dataType: ""json"",
                                success: function(result)
                                {
                                    window.loadNotification(result);
                                    multiSelectDomains.value(""""); // remove selected values from multielect
                                    multiSelectDomains.trigger(""change""); // clean the multiselect componenet
                                    multiSelectDomains.dataSource.read();
                                    windowsAddDomainsWindow.close();
                                    domainInDomainGroupsGrid.clearSelection(); // call delete selection the grid
                                    domainInDomainGroupsGrid.dataSource.read(); // call read to refresh the grid
                                },
                                error: function(result, status, error)
                                {
     ");
            WriteLiteral(@"                               window.loadNotification(result);
                                    multiSelectDomains.value(""""); // remove selected values from multielect
                                    multiSelectDomains.trigger(""change"");// clean the multiselect componenet
                                    windowsAddDomainsWindow.close();
                                    domainInDomainGroupsGrid.clearSelection(); // call delete selection the grid
                                    domainInDomainGroupsGrid.dataSource.read(); // call read to refresh the grid
                                }
                            });
                    });

            $(""#CancelDomainInDomainGroups"")
                .on(""click"",
                    function()
                    {
                        var multiSelectDomains = $(""#selectedDomains"").data(""kendoMultiSelect"");
                        multiSelectDomains.value("""");
                        multiSelectDomains.trigger(""change"");
                        windowsAddDomainsWindow.close();
                    });
        });
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<DomainGroupsWindowViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
