/*
 * Renders the editable field-values section of a metadata instance. It writes a style rule in some
 * modes, then a wrapper div and table. A disabled domain dropdown row is added when the user may
 * both read and edit. The field editors themselves come from the shared _FieldValuesEditor
 * partial, which gets the same model. A closing script defines addNewValueListChoice, which posts
 * a new choice name to the server, adds the returned choice to a Kendo multiselect and shows any
 * notifications.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_Metadata__MetadataFieldValuesEditor), "mvc.1.0.view", "/Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml")]
namespace AspNetCore
{
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5ba196b0d0f53eb09787fa10223a240b8480785b", @"/Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_Metadata__MetadataFieldValuesEditor : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output is written strictly top to bottom, so conditions that wrap markup must open and
        /// close around exactly the literals they guard.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(302, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
#line 3 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
     // The style block is written in every consultation mode except Gathering. It forces Kendo
     // editor tables to full width.
     if (Model.ConsultationMode != CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Gathering)
    {

#line default
#line hidden
            BeginContext(383, 105, true);
            WriteLiteral("    <style>\r\n        table.k-editor {\r\n            min-width: 100% !important;\r\n        }\r\n    </style>\r\n");
            EndContext();
#line 10 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
    }

#line default
#line hidden
            BeginContext(491, 70, true);
            WriteLiteral("\r\n<div class=\"fieldValuesEditor\" id=\"fieldValuesEditorId\">\r\n    <table");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 561, "\"", 625, 3);
            WriteAttributeValue("", 569, "tableEdit", 569, 9, true);
            WriteAttributeValue(" ", 578, "fieldValues", 579, 12, true);
#line 13 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
// mt-0 is added to the table's classes only when ToDuplicate is true; otherwise the value is an
// empty string.
WriteAttributeValue(" ", 590, Model.ToDuplicate ? "mt-0" : "", 591, 34, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(626, 5, true);
            WriteLiteral(">\r\n\r\n");
            EndContext();
#line 15 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
         // Both rights are required, so a user with read right alone gets no domain row here. The
         // inner test hides the row only for a new instance in Metadata mode. For example, IsNew
         // true in Gathering mode still shows it, as does any existing instance.
         if (Model.Rights.HaveReadRight && Model.Rights.HaveEditionRight)
        {
            if (!Model.IsNew || Model.ConsultationMode != CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Metadata)
            {

#line default
#line hidden
            BeginContext(834, 67, true);
            WriteLiteral("                <tr class=\"trLine col-12\">\r\n                    <td");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 901, "\"", 1042, 2);
            WriteAttributeValue("", 909, "formLabel", 909, 9, true);
            // Widths follow FieldValuesInfoEntity. Gathering gives col-3 for the label and col-9
            // for the value, any other entity col-2 and col-10, so the two cells always fill 12
            // grid columns.
            WriteAttributeValue(" ", 918, Model.FieldValuesInfos.FieldValuesInfoEntity == CalreVik.Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Gathering ? "col-3" : "col-2", 919, 123, false);
            EndWriteAttribute();
            BeginContext(1043, 52, true);
            WriteLiteral(">\r\n                        <label class=\"formLabel\">");
            EndContext();
            BeginContext(1096, 90, false);
#line 29 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
                                            Write(TranslationProvider.GetLabel("Generic.Labels", "domain"));

#line default
#line hidden
            EndContext();
            BeginContext(1186, 60, true);
            WriteLiteral("</label>\r\n                    </td>\r\n                    <td");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 1246, "\"", 1378, 1);
#line 31 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
WriteAttributeValue("", 1254, Model.FieldValuesInfos.FieldValuesInfoEntity == CalreVik.Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Gathering ? "col-9" : "col-10", 1254, 124, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1379, 27, true);
            WriteLiteral(">\r\n                        ");
            EndContext();
            BeginContext(1408, 699, false);
#line 32 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
                   // The dropdown is bound to DomainId and disabled, so it only displays the
                   // current domain. AutoBind(true) makes it read GetDomains at once, which lets
                   // the stored EntityId resolve to its EntityLabelName text.
                   Write(Html.Kendo().DropDownListFor(m => m.DomainId)
                                    .AutoBind(true)
                                    .Enable(false)
                                    .DataTextField("EntityLabelName")
                                    .DataValueField("EntityId")
                                    .Filter(FilterType.Contains)
                                    .DataSource(dataSource => dataSource.Read(read => read.Action("GetDomains", "ValueList", new { area = "Common" }).ServerFiltering(true)))
                                    .HtmlAttributes(new { style = "height: 290" })
                    );

#line default
#line hidden
            EndContext();
            BeginContext(2108, 52, true);
            WriteLiteral("\r\n                    </td>\r\n                </tr>\r\n");
            EndContext();
#line 41 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
            }
        }

#line default
#line hidden
            BeginContext(2188, 20, true);
            WriteLiteral("    </table>\r\n\r\n    ");
            EndContext();
            BeginContext(2209, 92, false);
#line 44 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
// The shared partial receives this view's model unchanged and renders the field value editors
// inside the same wrapper div, below the domain table.
Write(await Html.PartialAsync("~/Areas/Common/Views/FieldValues/_FieldValuesEditor.cshtml", Model));

#line default
#line hidden
            EndContext();
            BeginContext(2301, 213, true);
            // addNewValueListChoice sends valueListId and the typed text as choiceName. widgetId
            // must be the element id of a Kendo multiselect, because the success handler looks the
            // widget up by that id.
            WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n    //Add new value list choice\r\n    function addNewValueListChoice(widgetId, value, valueListId)\r\n    {\r\n        var data = { valueListId: valueListId, choiceName: value };\r\n        $.post(\"");
            EndContext();
            BeginContext(2515, 73, false);
#line 50 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
           // The post URL is resolved on the server to the AddNewValueListChoice action of the
           // ValueList controller in the Common area.
           Write(Url.Action("AddNewValueListChoice", "ValueList", new { area = "Common" }));

#line default
#line hidden
            EndContext();
            BeginContext(2588, 982, true);
            // A choice is added only when the result carries a non-null valueChoiceId. It is
            // pushed into the data source marked Selected, and the id is appended with concat so
            // earlier selections stay. Notifications are shown for any non-null result, even one
            // without an id.
            WriteLiteral(@""", data)
            .done(function(result)
            {
                if (result != null)
                {
                    if (result.valueChoiceId != null)
                    {
                        var widget = $(""#"" + widgetId).getKendoMultiSelect();
                        var dataSource = widget.dataSource;

                        dataSource.add({
                            ValueListChoiceId: result.valueChoiceId,
                            ValueListChoiceLabel: value,
                            Selected: true
                        });

                        widget.value(widget.value().concat([result.valueChoiceId]));
                    }
                    // Notify user
                    loadNotification(result.notifications);
                }
            })
            .fail(function(error)
            {
                var userNotification = {
                    NameEntity: """",
                    Message: """);
            EndContext();
            BeginContext(3571, 108, false);
#line 84 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesEditor.cshtml"
                         // On a failed request one error notification is built from the translated
                         // errorInRequest label. It is passed as a one-element array, the same
                         // shape as result.notifications.
                         Write(Html.Raw(TranslationProvider.GetLabel("Generic.Errors", "errorInRequest")));

#line default
#line hidden
            EndContext();
            BeginContext(3679, 150, true);
            WriteLiteral(@""",
                    Type: ""error""
                }
                loadNotification([userNotification]);
            });
    }

</script>
");
            EndContext();
        }
        #pragma warning restore 1998

        /// <summary>
        /// These properties are filled in before ExecuteAsync runs. TranslationProvider supplies
        /// labels, Url builds the post address, and Html renders the Kendo dropdown and the
        /// partial.
        /// </summary>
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
