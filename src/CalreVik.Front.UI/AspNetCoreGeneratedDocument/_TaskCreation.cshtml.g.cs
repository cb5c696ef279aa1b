#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

#nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Tasks/_TaskCreation.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_Tasks__TaskCreation : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "isMandatory", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center mt-2\">\r\n    <div class=\"col-11 mb-2\">\r\n        <div class=\"row d-flex justify-content-end\">\r\n            <div class=\"col-auto mb-2\">\r\n                <a id=\"showTaskCreationSection\" onclick=\"showTaskCreationSection()\" class=\"main-theme-bg-action-button text-light\">\r\n                    <i class=\"fas fa-plus mr-2\"></i>\r\n                    <span>\r\n                        ");
            Write(
Html.Translation("TasksFeatureLabels", "newTask")
            );
WriteLiteral(@"
                    </span>
                </a>
            </div>
        </div>
        <div id=""taskCreationSection"" class="" w-100"" style=""display: none"">
            <div class=""buttons-action pr-0"">
                <div class=""wrapperBtnTop"" id=""btnAddTask"" onclick=""createNewTask()"">
                    <div class=""iconBtn-green"">
                        <div class=""tooltipText tooltipTop"">");
            Write(
Html.Translation("Generic.Labels", "saveButton")
            );
WriteLiteral(@"</div>
                        <span><i class=""fas fa-save""></i></span>
                    </div>
                </div>

                <div class=""wrapperBtnTop"" id=""btnHideAddTask"" onclick=""cancelCreationTask()"">
                    <div class=""iconBtn-orange"">
                        <div class=""tooltipText tooltipTop"">");
            Write(
Html.Translation("Generic.Labels", "cancelButton")
            );
WriteLiteral(@"</div>
                        <span><i class=""fa fa-undo""></i></span>
                    </div>
                </div>
            </div>
            <table class=""tableEdit item-list-separator mt-1"">
                <tbody>

                    <tr class=""trLine"">
                        <td class=""formLabel"">
                            <label>
                                ");
            Write(
Html.Translation("TasksFeatureLabels", "taskSubject")
            );
WriteLiteral("\r\n                            </label>\r\n\r\n                        </td>\r\n                        <td class=\"hiddenEdit\">\r\n                            <input type=\"text\" id=\"txtTaskName\" style=\"border: 2px solid red;\"");
BeginWriteAttribute("placeholder", "  placeholder=\"", 2366, "\"", 2470, 1);
WriteAttributeValue("", 2381, Html.Translation("Generic.Labels", " namePlaceHolder"), 2381, 89, false);
EndWriteAttribute();
WriteLiteral(" required />\r\n\r\n                            <span class=\"text-danger\">\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "372003a0f62c6b3cb05b7939ceb41194e1b56b5f48c2206dec63b6f73ea1d81c9034", async() => {
                WriteLiteral("\r\n                                ");
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.Administration.MetadataTypeAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                            </span>
                        </td>
                    </tr>

                    <tr class=""trLine"">

                        <td class=""formLabel"">
                            <label>
                                ");
            Write(
Html.Translation("Generic.Labels", "descriptionPlaceHolder")
            );
WriteLiteral("\r\n                            </label>\r\n\r\n                        </td>\r\n                        <td class=\"hiddenEdit\">\r\n                            <textarea type=\"text\" id=\"txtDescription\"");
BeginWriteAttribute("placeholder", " placeholder=\"", 3333, "\"", 3443, 1);
WriteAttributeValue("", 3347, Html.Translation("Generic.Labels", " descriptionPlaceHolder"), 3347, 96, false);
EndWriteAttribute();
WriteLiteral("> </textarea>\r\n                        </td>\r\n                    </tr>\r\n\r\n\r\n                    <tr class=\"trLine\">\r\n                        <td class=\"formLabel\">\r\n                            <label>\r\n                                ");
            Write(
Html.Translation("TasksFeatureLabels", "roleOrUserLabel")
            );
WriteLiteral("\r\n                            </label>\r\n                        </td>\r\n                        <td class=\"hiddenEdit\">\r\n\r\n                            ");
            Write(
Html.Kendo().DropDownList()
                                .Name("usersAndRoles")
                                .HtmlAttributes(new { @class = "mr-2" })
                                .DataTextField("ItemName")
                                .DataValueField("ItemId")
                                .Filter(FilterType.Contains)
                                .OptionLabel(Html.TranslationString("TasksFeatureLabels", "multiSelectPlaceHolderLabel"))
                                .HtmlAttributes(new { required = "required", style = "border: 2px solid red; width: 350px;" })
                          .DataSource(source =>
                          {
                              source.Read(read =>
                              {
                                  read.Action("GetAllRolesAndUsers", "MetadataTasks").Data("GetParamsChild");
                              })
                              .ServerFiltering(true);
                          })
            );
WriteLiteral("\r\n                            <span class=\"text-danger\">\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "372003a0f62c6b3cb05b7939ceb41194e1b56b5f48c2206dec63b6f73ea1d81c14776", async() => {
                WriteLiteral("\r\n                                ");
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.Administration.MetadataTypeAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                            </span>
                        </td>
                    </tr>

                    <tr class=""trLine"">
                        <td class=""formLabel"">
                            <label>
                                ");
            Write(
Html.Translation("TasksFeatureLabels", "deadLineLabel")
            );
WriteLiteral(@"
                            </label>
                        </td>
                        <td class=""hiddenEdit"">
                            ");
            Write(
Html.Kendo().DatePicker()
            .Name("datepickerForDeadLine")
            .Min(DateTime.UtcNow.ToString())
            .HtmlAttributes(new { required = "required", style = "border: 2px solid red; width: 350px;" })
            );
WriteLiteral("\r\n                            <span class=\"text-danger\">\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "372003a0f62c6b3cb05b7939ceb41194e1b56b5f48c2206dec63b6f73ea1d81c18241", async() => {
                WriteLiteral("\r\n                                ");
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.Administration.MetadataTypeAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                            </span>
                        </td>

                    </tr>
                </tbody>
            </table>

        </div>
        <hr />
    </div>
</div>

<script>
    function resetCreationSection() {
        $('#txtTaskName').val("""");
        $('#txtDescription').val("""");
        $('#usersAndRoles').data(""kendoDropDownList"").value("""");
        $('#datepickerForDeadLine').data(""kendoDatePicker"").value("""");
    }

    function cancelCreationTask() {
        resetCreationSection();
        hideTaskCreationSection();
    }

    $(document).ready(function () {
        //remove the double border
        $(""#datepickerForDeadLine"").css(""border"", """");
    });
</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
