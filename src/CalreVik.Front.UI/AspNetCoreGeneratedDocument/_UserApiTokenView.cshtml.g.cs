#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_ProfileUserMenu_UserApiToken__UserApiTokenView), "mvc.1.0.view", "/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Collections.Generic;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;

    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_ProfileUserMenu_UserApiToken__UserApiTokenView : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu.UserApiTokenViewModel>
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning disable 0169
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "generateApiTokenButtonLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "swaggerDocButtonLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning restore 0169
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n<div class=\"col-12 h-100 page-content-container\">\r\n    <div id=\"user-api-token-header\" class=\"row page-content-row  d-flex align-items-center\">\r\n        <div class=\"col  d-flex justify-content-start\">\r\n            <h1>\r\n                <i class=\"fa-regular fa-key mr-3\"></i>\r\n                ");
#nullable restore
#line 9 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
           Write(Html.Translation("UIUserContextualApiToken", "headerPage"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </h1>\r\n        </div>\r\n        <div class=\"col-auto d-flex justify-content-end\">\r\n            <a class=\"wrapperBtn\" id=\"close-user-api-token\">\r\n                <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 14 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                                                                              Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                    <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-times""></i></span>
                </div>
            </a>
        </div>
    </div>
    <div id=""user-api-token-content"" class=""mt-3"">
        <script>

            function attributesHandlerActive(data) {
                return { revokable: data.Active }
            }

            $(document).ready(function () {
                defineGridHeightSpecific();
                $(window)
                    .resize(function () {
                        defineGridHeightSpecific();
                            });
                
                $(""#close-user-api-token"").on(""click"", closeUserApiToken);



                $(""#generate-api-token"")
                    .on(""click"",
                        function () {
                            var tokenNameTextBox = $(""#TokenName"").data(""kendoTextBox"");
                            var tokenName = tokenNameTextBox.value();

            ");
            WriteLiteral("                var tokenType = $('#ApiTokenTypeDropDown').data(\"kendoDropDownList\").value()\r\n\r\n                            $.ajax({\r\n                                type: \"POST\",\r\n                                url:\r\n                                    \"");
#nullable restore
#line 57 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                               Write(Url.Action("GenerateApiToken", "UserApiToken", new {area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                                data: { tokenName: tokenName, tokenType: tokenType },
                                dataType: ""json"",
                                success: function (result) {
                                    loadNotification(result.Notification);

                                    if (result.Success) {

                                        tokenNameTextBox.value("""");

                                        displayApiToken(result.EncryptApiTokenModel);
                                        refreshGrid();
                                    }

                                },
                                error: function (result, status, error) {
                                }
                            });

                        });
            });

            function closeUserApiToken(){
                displayUserContextualMenuActionPage(""user-api-token-container"",""user-api-token"", false);
            }

            function onDataBoun");
            WriteLiteral(@"dTokenForUser() {
                manageNotRevokableItem();
            }

            function onChangeTokenForUser() {
                DisabledWrappedButtonGrid($(""#UserApiTokenGrid""), $(""#revoke-token-btn""));
            }

            function manageNotRevokableItem() {
                $('td[revokable=""false""] > span >input').each(
                    function () {
                        $(this).attr(""disabled"", true);
                        $(this).css(""background-color"", ""lightgrey"");
                    }
                )
                manageSelectAllCheckboxInColumnHeader();
            }

            function manageSelectAllCheckboxInColumnHeader() {
                // Select all not revokable token into current page
                var notRevokableTokenIntoCurrentPage = $('#UserApiTokenGrid  td[revokable=""false""] > span > input');
                var existNotRevokableTokenIntoCurrentPage = notRevokableTokenIntoCurrentPage.length > 0
                // If exist not revokabl");
            WriteLiteral(@"e token in current page, we disable the select all button
                $('#UserApiTokenGrid  th[data-index=""0""] > input').attr(""disabled"", existNotRevokableTokenIntoCurrentPage);
                // Permite to reload avaibility of delete button with page context
                DisabledWrappedButtonGrid($(""#UserApiTokenGrid""), $(""#revoke-token-btn""));
            }

            function defineGridHeightSpecific() {

                var newApiSectionHeight = $('#new-api-content').outerHeight();
                var gridContent = $('.k-grid-content');
                var windowHeight = $('#user-api-token').height();

                var pageHeaderHeight = $('#user-api-token-header').outerHeight() + 25 // 25 => margin-bottom;
                var buttonsActionGridheight = $('#api-grid-action-buttons').outerHeight();
                var gridContainerParentHeight = windowHeight - (pageHeaderHeight +  newApiSectionHeight + buttonsActionGridheight);

                var gridContainerParent = $('#User");
            WriteLiteral("ApiTokenGrid\');\r\n                var gridHeaderHeight = gridContainerParent.find(\'.k-grid-header\').length > 0 ? 37 : 0; // 37 from .k-grid-header override from calrevik-theme-override.less\r\n                var gridFooterHeight = gridContainerParent.find(\'.k-grid-pager\').length > 0 ? 39 : 0; // 37 from .k-grid-pager override from calrevik-theme-override.less\r\n                var gridMaxHeight = gridContainerParentHeight - (gridHeaderHeight + gridFooterHeight + 10);\r\n\r\n                gridContent.css({\r\n                    \"max-height\": gridMaxHeight + \'px\'\r\n                });\r\n\r\n\r\n            }\r\n\r\n            function displayApiToken(apiTokenModel) {\r\n                $.ajax({\r\n                    url: \'");
#nullable restore
#line 137 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                     Write(Url.Action("DisplayApiToken", "UserApiToken", new {area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                    type: 'POST',
                    data: apiTokenModel,
                    success: function (data, status, jqXHR) {
                        if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html
                            var window = $('#ApiTokenDisplay').data(""kendoWindow"");
                            window.content(data);
                            window.open();
                        }
                    },
                    error: function (e) {
                        console.log(e);
                        hideSpinner();
                    }

                });
            }

            function refreshGrid() {

                var grid = $(""#UserApiTokenGrid"").data(""kendoGrid"");
                grid.clearSelection();
                grid.dataSource.read();
            }

            function confirmRevokeApiToken() {
                var grid = $(""#UserApiTokenGrid"").data(""kendoGrid"");
                var s");
            WriteLiteral("electedElements = grid.select();\r\n                var items = [];\r\n                for (var i = 0; i < selectedElements.length; i++) {\r\n                    var item = grid.dataItem(selectedElements[i]);\r\n                    items.push(item.TokenId);\r\n                }\r\n\r\n                var request = { ids: items };\r\n\r\n                $.ajax({\r\n                    type: \"POST\",\r\n                    url: \"");
#nullable restore
#line 186 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                    Write(Url.Action("RevokeToken", "UserApiToken", new {area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                    data: request,
                    dataType: ""json"",
                    success: function (result) {
                        loadNotification(
                            [
                                {
                                    NameEntity: """",
                                    Message: result.resultMessage,
                                    Type: result.type
                                }
                            ]
                        );

                        refreshGrid();
                    },
                    error: function (result, status, error) {
                        loadNotification(
                            [
                                {
                                    NameEntity: """",
                                    Message: result.resultMessage,
                                    Type: result.type
                                }
                            ]
                        );
        ");
            WriteLiteral(@"            }
                });
            }

        </script>

        <script id=""activeToken"" type=""text/x-kendo-template"">
            <div class=""text-center"">
                #if(data.Active){#
                    <i class=""fas fa-check text-success"" ></i>
                #}else{#
                    <i class=""fas fa-times text-danger"" ></i>
                #}#
            </div>

        </script>

        <div class=""col-12"" style=""max-height:1px;"">
            <div class=""row pb-2"" style=""overflow:hidden auto;"">
                <section id=""new-api-content"" class=""col-12 p-0 pb-2"">
                    <div class=""row mx-0"">
                        <div class=""col pl-0"">
                            ");
#nullable restore
#line 243 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                       Write(Html.Kendo().TextBox()
                                .Name("TokenName")
                                .Placeholder(TranslationProvider.GetLabel("UIUserContextualApiToken", "tokenNamePlaceHolder")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </div>\r\n                        <div class=\"col-auto\">\r\n                            ");
#nullable restore
#line 247 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                       Write(Html.Kendo().DropDownList()
                                .Name("ApiTokenTypeDropDown")
                                .DataTextField("Text")
                                .DataValueField("Value")
                                .HtmlAttributes(new{style="width:150px", @class="ml-3"})
                                .DataSource(dataSource => { dataSource.Read( read => { read.Action("GetApiTokenTypeList", "UserApiToken",new {area = "Common"}); });}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </div>\r\n                        <div class=\"col-auto pr-0\">\r\n                            <div class=\"buttons-action justify-content-end px-0 m-0\">\r\n                                <button class=\"fixed\" id=\"generate-api-token\" style=\"height:30px;\">\r\n                                    <i class=\"fas fa-plus-circle\"></i>\r\n                                    <span>\r\n                                        ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "95a3d362959fc8410f685568b7276e286bb74a19246824b89c68fe82070d1b3719595", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIUserContextualApiToken");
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
            WriteLiteral("\r\n                                    </span>\r\n                                </button>\r\n                                <button class=\"fixed ml-2\"");
            BeginWriteAttribute("onclick", " onclick=\"", 11653, "\"", 11705, 3);
            WriteAttributeValue(" ", 11663, "window.open(\'", 11664, 14, true);
#nullable restore
#line 265 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
WriteAttributeValue("", 11677, Model.SwaggerUrl, 11677, 17, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 11694, "\',\'_blank\')", 11694, 11, true);
            EndWriteAttribute();
            WriteLiteral(" style=\"height:30px;\">\r\n                                    <span>\r\n                                        ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "95a3d362959fc8410f685568b7276e286bb74a19246824b89c68fe82070d1b3722468", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIUserContextualApiToken");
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
            WriteLiteral("\r\n                                    </span>\r\n                                </button>\r\n                            </div>\r\n                        </div>\r\n\r\n                        ");
#nullable restore
#line 278 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                   Write(await Html.PartialAsync("_ApiTokenSummary.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </div>
                </section>
                <section class=""col-12 p-0"">
                    <div id=""api-grid-action-buttons"" class=""row mx-0"">
                        <div class="" col-12 buttons-action justify-content-end pl-3 pr-0"">

");
#nullable restore
#line 286 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                              
                                DialogViewModel deletePublishedDialogModel = new DialogViewModel(
                                    TranslationProvider.GetLabel("UIUserContextualApiToken", "headerConfirmRevoke"),
                                    TranslationProvider.GetLabel("UIUserContextualApiToken", "contentConfirmRevokeToken"),
                                    new List<DialogActionViewModel>() { new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmRevokeApiToken", false) },
                                    "confirmDeleteDialog",
                                    true,
                                    550,
                                    300);
                            

#line default
#line hidden
#nullable disable
#nullable restore
#line 295 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deletePublishedDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <div class=\"wrapperBtnTop disableBtn\"");
            BeginWriteAttribute("onclick", " onclick=\"", 13627, "\"", 13688, 3);
            WriteAttributeValue("", 13637, "showDialog(\'", 13637, 12, true);
#nullable restore
#line 296 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
WriteAttributeValue("", 13649, deletePublishedDialogModel.PopInName, 13649, 37, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 13686, "\')", 13686, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"revoke-token-btn\">\r\n                                    <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 297 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                                                                                  Write(Html.Translation("UIUserContextualApiToken", "revokeBtnLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                        <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-ban""></i></span>
                                    </div>
                                </div>
");
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                    <div id=\"apiGridContent\" class=\"row mx-0\" style=\"overflow-y: auto\">\r\n                        <div class=\"col-12 px-0\">\r\n\r\n                            <div>\r\n                                ");
#nullable restore
#line 309 "CalreVik/Presentation/CalreVik.Front.UI/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml"
                           Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu.UserApiTokenGridViewModel>()
                                    .Name("UserApiTokenGrid")
                                    .Scrollable(s => s.Height("auto"))
                                    .ColumnMenu(columnMenu =>
                                    {
                                        columnMenu.Messages(message => { message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")); });
                                    })
                                    .Columns(columns =>
                                    {
                                        columns.Select().Width(42).IncludeInMenu(false).HtmlAttributes("attributesHandlerActive");

                                        columns.Bound(p => p.Name)
                                            .Title(TranslationProvider.GetLabel("UIUserContextualApiToken", "headerTitleGridName"));
                                        columns.Bound(p => p.Type).Title(TranslationProvider.GetLabel("UIUserContextualApiToken", "headerTitleGridType"));
                                        columns.Bound(p => p.FormatedCreationTime).Title(TranslationProvider.GetLabel("UIUserContextualApiToken", "headerTitleGridCreationTime"));
                                        columns.Bound(p => p.FormatedExpirationTime).Title(TranslationProvider.GetLabel("UIUserContextualApiToken", "headerTitleGridExpirationTime"));
                                        columns.Bound(p => p.Active).Filterable(true).Width(80).Title(TranslationProvider.GetLabel("UIUserContextualApiToken", "headerTitleGridActive")).ClientTemplateId("activeToken");
                                    })
                                    .Pageable(pageable =>
                                        pageable
                                            .Refresh(true)
                                            .ButtonCount(10)
                                            .PageSizes(new[] {10, 20, 50, 100})
                                            .Responsive(false))
                                    .Events(e => e.Change("onChangeTokenForUser").DataBound("onDataBoundTokenForUser")
                                        .Page("manageSelectAllCheckboxInColumnHeader")
                                            .ColumnMenuInit("removeColumnMenuOption")
                                    )
                                    .Sortable(sortable => sortable.AllowUnsort(true).SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn))
                                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                                        .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                        .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                        .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                        .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                        .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                        .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))))).Mobile().DataSource(dataSource =>
                                        dataSource.Ajax()
                                        .Filter(f => { f.Add(r => r.Active).IsEqualTo(true); })
                                        .PageSize(20)
                                        .ServerOperation(true)
                                        .Events(events =>
                                            {
                                                events.Error("TelerikGridErrorHandler");
                                            })
                                        .Read(read =>  read.Action("GetAllUserApiToken", "UserApiToken", new {area = "Common"})))
                                    .Resizable(resize => resize.Columns(true))
                                    .Reorderable(reorder => reorder.Columns(true)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </section>\r\n            </div>\r\n        </div>\r\n\r\n    </div>\r\n</div>\r\n");
        }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu.UserApiTokenViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
