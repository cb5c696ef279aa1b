#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
    using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
    using Microsoft.AspNetCore.Html;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    #line 1 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI;

#line default
#line hidden
    #line 2 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.Administration;

#line default
#line hidden
    #line 3 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.Administration.Controllers;

#line default
#line hidden
    #line 4 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.Administration.Models;

#line default
#line hidden
    #line 5 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Controllers;

#line default
#line hidden
    #line 6 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Models;

#line default
#line hidden
    #line 7 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.BLL.Common.Extensions;

#line default
#line hidden
    #line 8 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Kendo.Mvc.UI;
#line 2 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d72f97f00b46e316048c7b9002e869b73c71a75b", @"/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_ListsOfValues_ValueListChoicesOrder : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.ValueListChoicesOrderModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-area", "Administration", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "ListsOfValues", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "ListOfValuesDetails", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(254, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(308, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 3 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
  
    ViewBag.ActiveMenuPath = "Administration_Custom_ListsOfValues";
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
            BeginContext(422, 269, true);
            WriteLiteral(@"
<style>

    #pages {
        margin: 30px auto;
        width: 400px;
        background-color: #f3f5f7;
        border-radius: 4px;
        border: 1px solid rgba(0,0,0,.1);
           }

    #pages-title {
        height: 60px;
        background: url(");
            EndContext();
            BeginContext(692, 55, false);
#line 23 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                 Write(Url.Content("~/shared/web/sortable/handlers-title.png"));

#line default
#line hidden
            EndContext();
            BeginContext(747, 1529, true);
            WriteLiteral(@") no-repeat 50% 15px;
                 }

    #pages-title span {
        display: none;
                      }

    .item {
        margin: 15px;
        padding: 0 10px 0 0;
        min-width: 200px;
        background-color: #fff;
        border: 1px solid rgba(0,0,0,.1);
        border-radius: 3px;
        line-height: 2.5em;
          }

    .handler {
        display: inline-block;
        width: 30px;
        margin-right: 10px;
        border-radius: 3px 0 0 3px;
        background: no-repeat 50% 50% #ccc;
        background-image: url('/media/portalCustom/handle.png');
             }

    .handler:hover {
        background-color: #2db245;
                   }

    .placeholder {
        width: 298px;
        border: 1px solid #2db245;
                 }

    .hint {
        border: 2px solid #2db245;
        border-radius: 6px;
          }

    .hint .handler {
        background-color: #2db245;
                   }
</style>
<div class=""row d-flex justify-content-center"">
    <div class=""col-11 px-0"" id=""valueListChoicesOrderContainer"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 d-flex flex-row px-0"">
                    <div class=""col-6 d-flex align-items-center pl-0"">
                        <div class=""breadcrumbs""></div>
                        <h1>
                            <i class=""fas fa-list""></i>
                            ");
            EndContext();
            BeginContext(2277, 165, false);
#line 81 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                       Write(TranslationProvider.GetLabelFormat("UI.Administration.ListsOfValuesAction", "titleCustomValueListChoiceOrder", Model.ValueListLabel));

#line default
#line hidden
            EndContext();
            BeginContext(2442, 351, true);
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <div class=""buttons-action pr-0"">


                            <div class=""wrapperBtn save"">
                                <div class=""iconBtn-green"">
                                    <div class=""tooltipText"">");
            EndContext();
            BeginContext(2794, 82, false);
#line 93 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
            EndContext();
            BeginContext(2876, 192, true);
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-save\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            ");
            EndContext();
            BeginContext(3068, 516, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d72f97f00b46e316048c7b9002e869b73c71a75b10598", async() => {
                BeginContext(3214, 127, true);
                WriteLiteral("\r\n                                <div class=\"iconBtn-red mr-0\">\r\n                                    <div class=\"tooltipText\">");
                EndContext();
                BeginContext(3342, 83, false);
#line 98 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
                EndContext();
                BeginContext(3425, 155, true);
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-times\"></i></span>\r\n                                </div>\r\n                            ");
                EndContext();
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
            {
                throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-id", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
            }
            BeginWriteTagHelperAttribute();
#line 88 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                                                                                                                                     WriteLiteral(Model.ValueListId);

#line default
#line hidden
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-id", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(3584, 312, true);
            WriteLiteral(@"
                        </div>
                    </div>

                </div>
            </div>
            </div>

            <section class=""fullHeightTabstrip gridContainer"" id=""valueListChoicesOrderContent"">
                <div id=""pages"">
                    <div id=""sortable-handlers"">
");
            EndContext();
#line 111 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                        var num = 0;
                        foreach (var pageItem in Model.ValueListChoicesModel)
                        {
                            num += 1;

#line default
#line hidden
            BeginContext(4074, 58, true);
            WriteLiteral("                            <div class=\"item\" data-index=\"");
            EndContext();
            BeginContext(4134, 1, false);
#line 115 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                                                       Write(num);

#line default
#line hidden
            EndContext();
            BeginContext(4136, 124, true);
            WriteLiteral("\">\r\n                                <span class=\"handler\">&nbsp;</span>\r\n                                <span class=\"text\">");
            EndContext();
            BeginContext(4261, 14, false);
#line 118 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                                 Write(pageItem.LabelName);

#line default
#line hidden
            EndContext();
            BeginContext(4275, 74, true);
            WriteLiteral("</span>\r\n                                <span class=\"id\" hidden=\"hidden\">");
            EndContext();
            BeginContext(4350, 7, false);
#line 120 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                                                             Write(pageItem.Id);

#line default
#line hidden
            EndContext();
            BeginContext(4357, 84, true);
            WriteLiteral("</span>\r\n                                <span class=\"InternalName\" hidden=\"hidden\">");
            EndContext();
            BeginContext(4442, 17, false);
#line 122 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                               Write(pageItem.InternalName);

#line default
#line hidden
            EndContext();
            BeginContext(4459, 81, true);
            WriteLiteral("</span>\r\n                                <span class=\"MainLabel\" hidden=\"hidden\">");
            EndContext();
            BeginContext(4541, 14, false);
#line 124 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                                                                     Write(pageItem.LabelName);

#line default
#line hidden
            EndContext();
            BeginContext(4555, 45, true);
            WriteLiteral("</span>\r\n                            </div>\r\n");
            EndContext();
#line 126 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                        }

#line default
#line hidden
            BeginContext(4629, 90, true);
            WriteLiteral("                    </div>\r\n                </div>\r\n            </section>\r\n\r\n            ");
            EndContext();
            BeginContext(4721, 153, false);
#line 130 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
       Write(Html.Kendo().Sortable()
        .For("#sortable-handlers")
        .Handler(".handler")
        .Events(ev => ev.Change("onChange"))
        .HintHandler("hint")
        );

#line default
#line hidden
            EndContext();
            BeginContext(4875, 1829, true);
            WriteLiteral(@"
        </div>
</div>

<script>
    $(document).ready(function () {
        $(window).resize(function () {
            DefineHeightContent('#valueListChoicesOrderContainer', '#valueListChoicesOrderContent');
        })
        DefineHeightContent('#valueListChoicesOrderContainer', '#valueListChoicesOrderContent');
    })
    function onChange(e)
    {
        var oldIndex = e.oldIndex,
            newIndex = e.newIndex;


        // Shift the order of the records.
        if (oldIndex < newIndex)
        {
            for (var i = oldIndex + 1; i <= newIndex; i++)
            {
                var element2 = $(""div[data-index= "" + (i+1) + ""]"");
                element2.attr(""data-index"", i );
            }

            $(e.item).attr(""data-index"", e.newIndex + 1);
        }
        else
        {
            for (var i = oldIndex ; i > newIndex; i--)
            {
                var element = $(""div[data-index= "" + i + ""]"");
                element.attr(""data-index"", i + 1);
            }

            $(e.item).attr(""data-index"", e.newIndex + 1);
        }
    }

    function hint(element)
    {
        return element.clone().addClass(""hint"");
    }

    $(document).on(""click"", "".save"", function (e)
    {
            let updatedModels = [];
            $("".item"").map(function(e, ev, idx)
            {

                updatedModels.push({
                    DisplayOrder: $(this).attr(""data-index""),
                    Id: $(ev).find("".id"").text(),
                    InternalName: $(ev).find("".InternalName"").text(),
                    MainLabel: $(ev).find("".MainLabel"").text()
                });
            });

            $.post({
                contentType: ""application/json"",
                type: ""post"",
                url: '");
            EndContext();
            BeginContext(6705, 63, false);
#line 206 "C:/git/gra/Web/CalreVik.Front.UI/Areas/Administration/Views/ListsOfValues/ValueListChoicesOrder.cshtml"
                 Write(Url.Action("SaveValueListChoiceOrder", "ValueListChoicesOrder"));

#line default
#line hidden
            EndContext();
            BeginContext(6768, 235, true);
            WriteLiteral("',\r\n                data: JSON.stringify(updatedModels),\r\n                success: function(response)\r\n                {\r\n                    loadNotification(response);\r\n                }\r\n            });\r\n\r\n        });\r\n</script>\r\n\r\n");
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
        public IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.ValueListChoicesOrderModel> Html { get; private set; }
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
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
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning restore 0169
    }
}
#pragma warning restore 1591
