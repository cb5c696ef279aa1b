#nullable restore
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Shared__HelpPanel), "mvc.1.0.view", "/Views/Shared/_HelpPanel.cshtml")]
namespace AspNetCoreGeneratedDocument
{
#nullable restore
#line 2 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"

#line default
#line hidden
#nullable disable

#nullable restore
#line 3 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable

#nullable restore
#line 4 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable

#nullable restore
#line 5 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable

#nullable restore
#line 6 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
using CalreVik.Front.UI.Models.Shared;

#line default
#line hidden
#nullable disable

#nullable restore
#line 7 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable

#nullable restore
#line 2 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#nullable disable

#nullable restore
#line 3 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
using Microsoft.AspNetCore.Routing;

#line default
#line hidden
#nullable disable

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/_HelpPanel.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Shared__HelpPanel : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<PanelBarViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/lib/kendo-ui/js/kendo.expansionpanel.min.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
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
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"
<style>
    .panel-title {
        position: relative;
    }

    .cardShadow {
        box-shadow: 0 0.125rem 0.25rem rgba(0, 0, 0, 0.2) !important
    }
    .collapser {
        position: absolute;
        right: 15px;
        top: 15px;
    }

    .panel-heading-full.panel-heading {
        padding: 0;
    }

    .panel-heading-full .panel-title {
        padding: 10px 15px;
    }

        .panel-heading-full .panel-title::after {
            top: 10px;
            right: 15px;
        }

    .k-window div.k-window-content {
        overflow-y: overlay;
    }

    .k-window
     {
        border-radius: 4px;
    }
    .k-window-titlebar{
        border-bottom-left-radius: 0px;
        border-bottom-right-radius: 0px;
        border-top-left-radius: 4px;
        border-top-right-radius: 4px;
    }

    .accordionScroll {
        overflow-y: overlay;
    }

    .tooltipLeft {
        width: 120px !important;
        white-space: pre-line !important;
        top: 0px !important;
        left: -125px !important;
    }

        .tooltipLeft:before {
            top: 10px !important;
            left: 118px !important;
        }
</style>
<div id=""accordion"">
");
#nullable restore
#line 89 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
      
    foreach (var helpVM in Model.HelpViewModels)
    {
        if (helpVM.IsEditable)
        {
            if (Model.UserCanEditComplement || !string.IsNullOrEmpty(helpVM.Content))
            {

                var currentContent = helpVM.Content;



#line default
#line hidden
#nullable disable

            WriteLiteral("                <div id=\"accordionHelpComplement\">\r\n                    <div class=\"card cardShadow\">\r\n                        <div class=\"card-header helperHeader\" id=\"headingOne\" data-toggle=\"collapse\" data-target=\"#collapseOne\" aria-expanded=\"true\" aria-controls=\"collapseOne\" onclick=\"expandCollapsePanel(\'stateCollapseOne\')\">\r\n                            <h3 class=\"mb-0 panel-title font-weight-normal\">\r\n                                ");
#nullable restore
#line 103 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                           Write(Html.Translation("Generic.Labels", "complement"));

#line default
#line hidden
#nullable disable

            WriteLiteral(@"
                            </h3>


                            <i id=""stateCollapseOne"" class=""collapser fas fa-angle-up"">
                            </i>
                        </div>

                        <div id=""collapseOne"" class=""collapse show accordionScroll"" aria-labelledby=""headingOne"" data-parent=""#accordionHelpComplement"">
                            <div class=""card-body"">
                                <div id=""readerDiv"">
");
#nullable restore
#line 115 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                                     if (Model.UserCanEditComplement)
                                    {

#line default
#line hidden
#nullable disable

            WriteLiteral(@"                                        <div class=""buttons-action"">
                                            <div class=""wrapperBtn"" id=""mybutton"">
                                                <div class=""iconBtn-green"">
                                                    <div class=""tooltipText tooltipLeft"">");
#nullable restore
#line 119 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                                                                                    Write(Html.Translation("Generic.Labels", "editButton"));

#line default
#line hidden
#nullable disable

            WriteLiteral(@"</div>
                                                    <span><i class=""fas fa-edit""></i></span>
                                                </div>
                                            </div>
                                        </div>
");
#nullable restore
#line 124 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                                    }

#line default
#line hidden
#nullable disable

            WriteLiteral("                                    <div id=\"complementContent\">\r\n                                        ");
#nullable restore
#line 126 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                                   Write(Html.Raw(currentContent));

#line default
#line hidden
#nullable disable

            WriteLiteral(@"
                                    </div>
                                </div>

                                <div id=""editorDiv"" style=""display: none;"">
                                    <div class=""buttons-action"">
                                        <div class=""wrapperBtn"" id=""saveHelpComplement"">
                                            <div class=""iconBtn-green"">
                                                <div class=""tooltipText"">");
#nullable restore
#line 134 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                                                                    Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable

            WriteLiteral(@"</div>
                                                <span><i class=""fas fa-save""></i></span>
                                            </div>
                                        </div>
                                        <div class=""wrapperBtn"" id=""closeHelpComplement"">
                                            <div class=""iconBtn-red"">
                                                <div class=""tooltipText"">");
#nullable restore
#line 140 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                                                                    Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
#nullable disable

            WriteLiteral("</div>\r\n                                                <span><i class=\"fas fa-times\"></i></span>\r\n                                            </div>\r\n                                        </div>\r\n                                    </div>\r\n                                    ");
#nullable restore
#line 145 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                               Write(Html.Kendo().Editor()
                                          .Name("complementEditor")
                                          .Value(currentContent)
                                          .Tools(tools => tools
                                          .Clear()
                                          .Bold().Italic().Underline().Strikethrough()
                                          .JustifyLeft().JustifyCenter().JustifyRight().JustifyFull()
                                          .FontName().FontSize()
                                          .CleanFormatting().FormatPainter()
                                          .InsertUnorderedList().InsertOrderedList()
                                          .Outdent().Indent()
                                          .CreateLink().Unlink()
                                          .CustomButton(x => x.Name("insertImage").Exec(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) => {
                                              PushWriter(__razor_template_writer);
                                              WriteLiteral("\r\n                                                                                              function(e) {\r\n                                                                                              e.stopImmediatePropagation();\r\n                                                                                              var uploadInput = $(\"<input type='file'/>\");\r\n                                                                                              uploadInput.click();\r\n                                                                                              uploadInput.on(\"change\", uploadInputChange);\r\n                                                                                              }\r\n                                                                                           ");
                                              PopWriter();
                                          })))
                                          .TableEditing())
                                          );

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n");
#nullable restore
#line 172 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(helpVM.Content))
            {


#line default
#line hidden
#nullable disable

            WriteLiteral("                <br>\r\n                <div id=\"accordionHelp\"");
            BeginWriteAttribute("class", " class=\"", 8277, "\"", 8285, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                    <div class=\"card cardShadow\">\r\n                        <div class=\"card-header helperHeader\" id=\"headingTwo\" data-toggle=\"collapse\" data-target=\"#collapseTwo\" aria-expanded=\"true\" aria-controls=\"collapseTwo\" onclick=\"expandCollapsePanel(\'stateCollapseTwo\')\">\r\n                            <h3 class=\"mb-0 panel-title font-weight-normal\">\r\n                                ");
#nullable restore
#line 178 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                           Write(Html.Translation("Generic.Labels", "help"));

#line default
#line hidden
#nullable disable

            WriteLiteral(@"
                            </h3>
                            <i id=""stateCollapseTwo"" class=""collapser fas fa-angle-up"">
                            </i>
                        </div>

                        <div id=""collapseTwo"" class=""collapse show accordionScroll"" aria-labelledby=""headingTwo"" data-parent=""#accordionHelp"">
                            <div class=""card-body"">
                                <div id=""helpContent"">
                                    ");
#nullable restore
#line 189 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                               Write(Html.Raw(helpVM.Content));

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n");
#nullable restore
#line 195 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
            }
        }
    }
    

#line default
#line hidden
#nullable disable

            WriteLiteral("</div>\r\n\r\n");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "2a2af35ec79a65202190bed3fc1d0520324b41c040d06bc53199692bac06687117791", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
<script type=""text/javascript"">

    var timeOutFunctionId;

    function workAfterExpand() {
        avoidOverflow($('#helpWindow'));
    }

    $('#collapseOne').on('show.bs.collapse', function (e) {
        clearTimeout(timeOutFunctionId);
        timeOutFunctionId = setTimeout(workAfterExpand, 500);
    });

    $('#collapseTwo').on('show.bs.collapse', function (e) {
        clearTimeout(timeOutFunctionId);
        timeOutFunctionId = setTimeout(workAfterExpand, 500);
    });

        function uploadInputChange(ev) {
            if (this.files && this.files[0]) {
                var reader = new FileReader();

                reader.onload = imageIsLoaded;
                reader.readAsDataURL(this.files[0]);
                window.UPLOAD_TO_DESTROY = this;
            }
        }

        function imageIsLoaded(ev) {
            var editor = $(""#complementEditor"").data(""kendoEditor"");
            var base64Src = ev.target.result;
            var img = $(""<img src='"" + base64Src + ""' />"")[0];

            editor.paste(img.outerHTML);
            img.remove();

            if (UPLOAD_TO_DESTROY) {
                $(UPLOAD_TO_DESTROY).off(""change"");
                $(UPLOAD_TO_DESTROY).remove();
                delete UPLOAD_TO_DESTROY;
            }
        }

        $(document).ready(function () {
            $('#helpWindow').attr('data-info', 'help_' +  ");
#nullable restore
#line 230 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                                                            Write(Model.HelpId);

#line default
#line hidden
#nullable disable

            WriteLiteral(@");
        });


        $(function () {
            $(""#mybutton, #closeHelpComplement"").click(function () {
                $(""#editorDiv"").toggle();
                $(""#readerDiv"").toggle();
            });
        });

        $(function () {
            $(""#saveHelpComplement"").click(function () {
                var url = '");
#nullable restore
#line 243 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                     Write(Url.Action("SaveHelpComplement", "Help", new { Area = "Common" }));

#line default
#line hidden
#nullable disable

            WriteLiteral(@"';
                var userEditorText = $(""#complementEditor"").data(""kendoEditor"").value();
                var data = { helpId: ");
#nullable restore
#line 245 "B:\websites\CalreVik\CalreVik.Front.UI\Views\Shared\_HelpPanel.cshtml"
                                Write(Model.HelpId);

#line default
#line hidden
#nullable disable

            WriteLiteral(@", helpComplementText: userEditorText };
                $.ajax({
                    method: ""POST"",
                    url: url,
                    data: data,
                    dataType: ""json"",
                    beforeSend: function () {
                        showSpinner();
                    },
                    success: function (result)
                    {
                        hideSpinner();
                        $(""#complementContent"").html(userEditorText);
                        loadNotification(result);
                        $(""#editorDiv"").toggle();
                        $(""#readerDiv"").toggle();

                        makeResponsiveContent(""complementContent"");
                    },

                    error: function (result) {
                        hideSpinner();
                        loadNotification(result);
                    }
                });
            });
        });
</script>
");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<PanelBarViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
