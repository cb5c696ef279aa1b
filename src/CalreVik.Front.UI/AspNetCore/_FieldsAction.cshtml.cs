/*
 * Renders the administration panel for managing the fields of one element, either a metadata type
 * or an association definition, depending on which of Model.MetadataType and
 * Model.AssociationDefinition is set. ExecuteAsync writes its output in a fixed order: a script
 * include, inline styles and JavaScript, two Kendo grids with their buttons, pop-ins and row
 * sortables, and then a second script block. The JavaScript links the widgets through element ids.
 * Grid change events enable the delete buttons, edit events shape the popup editor, and the shared
 * RequestEnd handler shows notifications and re-reads both grids. Server values such as ids,
 * action URLs and translated labels are written straight into the script text, so the model must
 * be set before rendering.
 */
#pragma checksum "Areas/Administration/Views/Shared/_FieldsAction.cshtml" "{ff1616ad-5dde-4286-81a8-906f66a012e0}" "a905ac786a63eb3936e5e4d4fd54892b31a712a4"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Administration_Views_Shared__FieldsAction), "mvc.1.0.view", "/Areas/Administration/Views/Shared/_FieldsAction.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.BLL.Core;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Models.Shared.Metadata;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;

    #line 1 "Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI;

    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a905ac786a63eb3936e5e4d4fd54892b31a712a4", @"/Areas/Administration/Views/Shared/_FieldsAction.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_Shared__FieldsAction : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Holds the context of the tag helper element currently being processed. ExecuteAsync sets
        /// it from the scope manager's Begin, reads its Output, and then replaces it with the
        /// result of End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        /// <summary>
        /// A single runner is reused for every tag helper element that this page instance renders.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer = null;
        /// <summary>
        /// Backing field for the scope manager. It stays null until first access.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Creates the scope manager lazily because it needs delegates bound to this page
        /// instance's StartTagHelperWritingScope and EndTagHelperWritingScope.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The null check builds the manager only once per page instance. Later Begin and
                // End calls therefore share one scope stack.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Receives a new UrlResolutionTagHelper for the script element. ASP.NET Core uses that
        /// helper to resolve a leading "~/" in URL attributes against the application base path.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        /// <summary>
        /// Static and read-only, so one attribute object is shared by all renders. It carries the
        /// src of the script include, with its value in double quotes, and the tag helper above
        /// resolves the "~/" prefix.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/js/MetadataType/FieldAction.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning restore 1998
        /// <summary>
        /// Writes the whole panel in one pass. BeginContext receives an offset, a length and a flag
        /// that is true for fixed text, and it is always closed by EndContext before the next
        /// write. For example, BeginContext(344, 2, true) covers the two characters "\r\n", and 344
        /// + 2 = 346 is where the next context begins.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(344, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(346, 56, false);
            // Opens a tag helper scope for a script element that has both a start and an end tag.
            // The async delegate is empty because the element has no inner content, so the
            // element's output comes only from its attributes.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a905ac786a63eb3936e5e4d4fd54892b31a712a45731", async() => {
            }
            );
            // The helper must be created and added to the context, and the src attribute added
            // too, before RunAsync runs. The runner only processes helpers and attributes that are
            // already registered, so changing the order would leave "~/" unresolved.
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper has replaced the element's content, SetOutputContentAsync runs the
            // empty child delegate so that Output still has its content set before it is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished script tag, with its resolved src, into the page.
            Write(__tagHelperExecutionContext.Output);
            // End pops the scope opened by Begin and returns the enclosing context, which is null
            // at this top level. Every Begin needs a matching End.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            // Emits the style rule used by the grid headings and the start of
            // confirmDeleteSimpleField. That function collects the Id of every selected row in
            // SimpleFieldsCategoryGrid and posts them as selectedFields. For example, two checked
            // rows with Ids 5 and 9 give { selectedFields: [5, 9] }. The literal stops inside the
            // opening quote of url, so the next write supplies the address.
            BeginContext(402, 665, true);
            WriteLiteral(@"

<style>
    .y-center {
        position: relative;
        top: 50%;
        transform: translateY(-50%);
    }
</style>

<script>
    function confirmDeleteSimpleField()
    {
        var items = [];

        var gridSimpleFields = $(""#SimpleFieldsCategoryGrid"").data(""kendoGrid"");
        var selectedElements = gridSimpleFields.select();

        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = gridSimpleFields.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { selectedFields: items };
        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(1068, 67, false);
            // Produces the DeleteField action URL of the Field controller in the Administration
            // area and writes it inside the quoted url of the ajax call. The following literal
            // closes the quote.
            Write(global::Microsoft.AspNetCore.Mvc.UrlHelperExtensions.Action(Url, "DeleteField", "Field", new{Area = "Administration"}));
            EndContext();
            // Finishes the simple delete call. Success and error both run the same three steps:
            // show the result through loadNotification, clear the grid selection and re-read the
            // grid, so the list is refreshed even when the post fails. Then
            // confirmDeleteDetailedField begins, with the same logic against
            // DetailedFieldsCategoryGrid.
            BeginContext(1135, 1197, true);
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                gridSimpleFields.clearSelection(); // call delete selection the grid
                gridSimpleFields.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                loadNotification(result);
                gridSimpleFields.clearSelection(); // call delete selection the grid
                gridSimpleFields.dataSource.read(); // call read to refresh the grid
            }
        });
    }

    function confirmDeleteDetailedField()
    {
        var items = [];

        var gridDetailedFields = $(""#DetailedFieldsCategoryGrid"").data(""kendoGrid"");
        var selectedElements = gridDetailedFields.select();

        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = gridDetailedFields.dataItem(selectedEl");
            // Continues the previous literal. The text is written in consecutive pieces, so
            // splitting a name such as selectedElements across two writes still produces it whole
            // in the page.
            WriteLiteral(@"ements[i]);
            items.push(item.Id);
        }

        var request = { selectedFields: items };
        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(2333, 67, false);
            // The detailed delete posts to the same DeleteField URL as the simple one, so a single
            // endpoint serves both grids.
            Write(global::Microsoft.AspNetCore.Mvc.UrlHelperExtensions.Action(Url, "DeleteField", "Field", new{Area = "Administration"}));
            EndContext();
            // ChangeGridDetailedFields and ChangeGridSimpleFields are the grids' Change handlers,
            // which are wired further down. Each passes its grid and its delete button to
            // DisabledWrappedButtonGrid, so any change of row selection updates the matching
            // button.
            BeginContext(2400, 1364, true);
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                gridDetailedFields.clearSelection(); // call delete selection the grid
                gridDetailedFields.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                loadNotification(result);
                gridDetailedFields.clearSelection(); // call delete selection the grid
                gridDetailedFields.dataSource.read(); // call read to refresh the grid
            }
        });
    }

    // Enable delete button on checkbox grid selection
    function ChangeGridDetailedFields()
    {
        DisabledWrappedButtonGrid($(""#DetailedFieldsCategoryGrid""), $(""#DeleteDetailedField""));
    }

    // Enable delete button on checkbox grid selection
    function ChangeGridSimpleFields()
    {
        DisabledWrappedButtonGrid($(""");
            // Starts the click handler for #ButtonAddSimpleField. It is bound through
            // $(document).on, so it works even though the button is written later in the page.
            // addRow opens the popup editor for a new row before the field values are prefilled.
            WriteLiteral("#SimpleFieldsCategoryGrid\"), $(\"#DeleteSimpleField\"));\r\n    }\r\n\r\n    // Function to add new row in simple fields grid\r\n    $(document).on(\'click\', \'#ButtonAddSimpleField\', function ()\r\n    {\r\n        $(\"#SimpleFieldsCategoryGrid\").data(\"kendoGrid\").addRow();\r\n\r\n        /*Insert values of hidden fields in the popup for posting purposes*/\r\n");
            EndContext();
#line 126 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             // Adds the MetadataTypeId assignment only when the model has a metadata type. The id
             // is written as raw script text. For example, an Id of 12 produces
             // $("#MetadataTypeId").val(12).trigger("change");, and the change trigger lets
             // anything listening on that input react.
             if (Model.MetadataType != null)
            {

#line default
#line hidden
            BeginContext(3817, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(3831, 25, true);
            WriteLiteral("$(\"#MetadataTypeId\").val(");
            EndContext();
            BeginContext(3857, 21, false);
#line 128 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                    Write(Model.MetadataType.Id);

#line default
#line hidden
            EndContext();
            BeginContext(3878, 22, true);
            WriteLiteral(").trigger(\"change\");\r\n");
            EndContext();
#line 129 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
            }

#line default
#line hidden
#line 130 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             // Handled independently of the check above. If both MetadataType and
             // AssociationDefinition were set, the handler would fill both hidden ids, with the
             // association one written second.
             if (Model.AssociationDefinition != null)
            {

#line default
#line hidden
            BeginContext(3973, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(3987, 34, true);
            WriteLiteral("$(\"#AssociationDefinitionId\").val(");
            EndContext();
            BeginContext(4022, 31, false);
#line 132 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                          // This write is inside the null check above, so
                                          // AssociationDefinition is non-null here and the ?.
                                          // always reaches Id.
                                          Write(Model.AssociationDefinition?.Id);

#line default
#line hidden
            EndContext();
            BeginContext(4053, 22, true);
            WriteLiteral(").trigger(\"change\");\r\n");
            EndContext();
#line 133 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
            }

#line default
#line hidden
            // Sets the defaults for a new field: IsEditable is checked, and the creation data type
            // picker is shown while the edition one is hidden. The value list and parent dropdowns
            // are hidden and lose their required attribute, so hidden inputs cannot block
            // validation of the popup. The field category comes from the data-category attribute
            // of the clicked button, which is $(this).
            BeginContext(4086, 2359, true);
            WriteLiteral(@"
        /*Set IsEditable true by default*/
        $(""#IsEditable"").prop(""checked"", true).trigger(""change"");

        /* Display dropdown list for dataType selection */
        $(""#DataTypeForCreation"").show();
        $(""#DataTypeForEdition"").hide();

        /*Hide the selected list of values dropdown list on creation*/
        var dropdownListSelectedValueList = $(""#SelectedValueListId"").data(""kendoDropDownList"");
        $(""#SelectedValueListId"").removeAttr('required');
        dropdownListSelectedValueList.wrapper.hide();

        /*Hide the metadata type parent and it's field dropdown list on creation*/
        var dropdownListSelectedMetadataTypeParentId = $(""#SelectedMetadataTypeParentId"").data(""kendoDropDownList"");
        $(""#SelectedMetadataTypeParentId"").removeAttr('required');
        dropdownListSelectedMetadataTypeParentId.wrapper.hide();
        $(""#SelectedMetadataTypeParentIdTooltip"").hide();

        var dropdownListSelectedParentFieldId = $(""#SelectedParentFieldId"").dat");
            // Continues the same handler. For an association definition, as reported by
            // filterElementType, the IsMainLabel checkbox and its enclosing li are hidden.
            WriteLiteral(@"a(""kendoDropDownList"");
        $(""#SelectedParentFieldId"").removeAttr('required');
        dropdownListSelectedParentFieldId.wrapper.hide();
        $(""#SelectedParentFieldIdTooltip"").hide();

        /*get field category id from the clicked button and set it to the drop down list */
        var fieldCategoryId = $(this).data('category');
        var dropdownListFieldCategory = $(""#FieldCategoryId"").data(""kendoDropDownList"");
        dropdownListFieldCategory.value(fieldCategoryId);
        //mandatory hide display in list for association
        //because not used
        var filterDisplayInList = filterElementType();
        if (filterDisplayInList.elementType == ""AssociationDefinition"") {
            //$(""#DisplayInAssociation"").hide();
            $(""#IsMainLabel"").hide();
            $(""#IsMainLabel"").parent(""li"").hide();
        }
    });

    /*Data bound event function for the dropdown list of field category */
    function dataBoundFieldCategoryDropDownList()
    {
        this");
            // dataBoundFieldCategoryDropDownList re-triggers change once the dropdown has bound
            // its data, so change listeners also run for the initial value. The add handler for
            // #ButtonAddDetailedField then begins, with the same flow as the simple one.
            WriteLiteral(@".trigger(""change"");
    }

    // Function to add new row in detailed fields grid
    $(document).on('click', '#ButtonAddDetailedField', function ()
    {
        $(""#DetailedFieldsCategoryGrid"").data(""kendoGrid"").addRow();

        /*Insert values of hidden fields in the popup for posting purposes*/
");
            EndContext();
#line 242 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             // Same conditional prefill of the metadata type id as in the simple handler, this
             // time for the detailed add button.
             if (Model.MetadataType != null)
            {

#line default
#line hidden
            BeginContext(6498, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(6512, 25, true);
            WriteLiteral("$(\"#MetadataTypeId\").val(");
            EndContext();
            BeginContext(6538, 21, false);
#line 244 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                    Write(Model.MetadataType.Id);

#line default
#line hidden
            EndContext();
            BeginContext(6559, 22, true);
            WriteLiteral(").trigger(\"change\");\r\n");
            EndContext();
#line 245 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
            }

#line default
#line hidden
#line 246 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             // Same conditional prefill of the association definition id as in the simple handler.
             if (Model.AssociationDefinition != null)
            {

#line default
#line hidden
            BeginContext(6654, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(6668, 34, true);
            WriteLiteral("$(\"#AssociationDefinitionId\").val(");
            EndContext();
            BeginContext(6703, 31, false);
#line 248 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                          Write(Model.AssociationDefinition?.Id);

#line default
#line hidden
            EndContext();
            BeginContext(6734, 22, true);
            WriteLiteral(").trigger(\"change\");\r\n");
            EndContext();
#line 249 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
            }

#line default
#line hidden
            // Repeats the defaults of the simple add handler step by step. The only difference is
            // the data-category value, which here comes from the detailed button and is written
            // from DetailedCategoryId further down.
            BeginContext(6767, 2843, true);
            WriteLiteral(@"
        /*Set IsEditable true by default*/
        $(""#IsEditable"").prop(""checked"", true).trigger(""change"");

        /* Display dropdown list for dataType selection */
        $(""#DataTypeForCreation"").show();
        $(""#DataTypeForEdition"").hide();

        /*Hide the selected list of values dropdown list on edition*/
        var dropdownListSelectedValueList = $(""#SelectedValueListId"").data(""kendoDropDownList"");
        $(""#SelectedValueListId"").removeAttr('required');
        dropdownListSelectedValueList.wrapper.hide();

        /*Hide the metadata type parent and it's field dropdown list on edition*/
        var dropdownListSelectedMetadataTypeParentId = $(""#SelectedMetadataTypeParentId"").data(""kendoDropDownList"");
        $(""#SelectedMetadataTypeParentId"").removeAttr('required');
        dropdownListSelectedMetadataTypeParentId.wrapper.hide();
        $(""#SelectedMetadataTypeParentIdTooltip"").hide();

        var dropdownListSelectedParentFieldId = $(""#SelectedParentFieldId"").data(");
            WriteLiteral(@"""kendoDropDownList"");
        $(""#SelectedParentFieldId"").removeAttr('required');
        dropdownListSelectedParentFieldId.wrapper.hide();
        $(""#SelectedParentFieldIdTooltip"").hide();

        /*get field category id from the clicked button and set it to the drop down list */
        var fieldCategoryId = $(this).data('category');
        var dropdownListFieldCategory = $(""#FieldCategoryId"").data(""kendoDropDownList"");
        dropdownListFieldCategory.value(fieldCategoryId);

        //mandatory hide display in list for association
        //because not used
        var filterDisplayInList = filterElementType();
        if (filterDisplayInList.elementType == ""AssociationDefinition"") {
            //$(""#DisplayInAssociation"").hide();
            $(""#IsMainLabel"").hide();
            $(""#IsMainLabel"").parent(""li"").hide();
        }
    });


    // Function to set the title for the grid popup
    function SetPopupTitle(e)
    {
        var window = e.container.data('kendoWindow');");
            // SetPopupTitle uses isNew to pick the create or edit title from fieldsAction.
            // onEditField runs on every popup open. For existing fields only, it swaps in the
            // read-only data type display, disables the data type dropdown, and enables
            // translation and autocomplete depending on the type.
            WriteLiteral(@"
        if (e.model.isNew())
        {
            window.title(fieldsAction.createFieldTitlePopup);
        }
        else
        {
            window.title(fieldsAction.editFieldTitlePopup);
        }
    }

    // Function to handle edition event for the grid for the simple fields
    function onEditField(e)
    {
        // On edit mode prevent changing the data type of the field
        if (!e.model.isNew())
        {
            // Make drop down list of field data type read only if edit mode
            var ddl = $(""#DataTypeId"").data(""kendoDropDownList"");

            /* Display dataType name for this field */
            $(""#DataTypeForCreation"").hide();
            $(""#DataTypeForEdition"").show();

            if (e.model.DataType.InternalName !== '");
            EndContext();
            BeginContext(9611, 19, false);
#line 305 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                              // The data type names are written as string literals
                                              // into the script, so the comparison reads
                                              // e.model.DataType.InternalName !== 'String'. The
                                              // same holds for the two names that follow.
                                              Write("String");

#line default
#line hidden
            EndContext();
            BeginContext(9630, 57, true);
            WriteLiteral("\'\r\n                && e.model.DataType.InternalName !== \'");
            EndContext();
            BeginContext(9688, 26, false);
#line 306 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                              Write("MultilineText");

#line default
#line hidden
            EndContext();
            BeginContext(9714, 57, true);
            WriteLiteral("\'\r\n                && e.model.DataType.InternalName !== \'");
            EndContext();
            BeginContext(9772, 30, false);
#line 307 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                              Write("RichMultilineText");

#line default
#line hidden
            EndContext();
            // For existing fields, only the three text types keep autocomplete. Every other type
            // also turns translation off. Disabling the dropdown prevents changing the type of a
            // saved field. The three DisplayOrHide helpers and initialValueDisplay then adjust the
            // rest of the popup to the stored type. SetPopupTitle runs for both new and existing
            // rows.
            BeginContext(9802, 1948, true);
            WriteLiteral(@"')
            {
                setIsTranslatedAvailability(false);
                applyAutoCompleteHide();
            }
            else
            {
                applyAutoCompleteShow();
            }

            ddl.enable(false);

            // Display or hide the predefined list of values depending of the chosen data type
            DisplayOrHidePredefinedDropDownList(e);

            // Display or hide drop down lists for parent field id selection
            DisplayOrHideMetadataTypeAndFieldParentDropDownList(e);

            //Display or hide checkbox for display primary
            DisplayOrHideIsMainLabel(e);

            initialValueDisplay(e.model.DataType.InternalName);
        }

        // Set the right title for the popup
        SetPopupTitle(e);

            //mandatory hide display in list for association
        //because not used
        var filterDisplayInList = filterElementType();
        if (filterDisplayInList.elementType == ""AssociationDefinit");
            // DisplayOrHidePredefinedDropDownList shows the value list only for PredefinedList,
            // and makes it read-only so the list chosen for a saved field cannot be changed. For
            // any other type it hides the list and removes required, so the hidden control cannot
            // fail validation.
            WriteLiteral(@"ion"") {
           // $(""#DisplayInAssociation"").hide();
        }
    }

    function DisplayOrHidePredefinedDropDownList(e)
    {
        var dropdownListSelectedValueList;
        if (e.model.DataType.InternalName === ""PredefinedList"")
        {
            dropdownListSelectedValueList = $(""#SelectedValueListId"").data(""kendoDropDownList"");
            dropdownListSelectedValueList.wrapper.show();
            dropdownListSelectedValueList.readonly();
        }
        else
        {
            /*Hide the selected list of values dropdown list right away on creation*/
            dropdownListSelectedValueList = $(""#SelectedValueListId"").data(""kendoDropDownList"");
            $(""#SelectedValueListId"").removeAttr('required');
            dropdownListSelectedValueList.wrapper.hide();
        }
    }

    function DisplayOrHideIsMainLabel(e) {
        if (e.model.DataType.InternalName == """);
            // DisplayOrHideIsMainLabel compares with loose equality against three type names
            // written from the server. Only String, Decimal and LongInteger show the main label
            // checkbox.
            EndContext();
            BeginContext(11751, 19, false);
#line 377 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                          Write("String");

#line default
#line hidden
            EndContext();
            BeginContext(11770, 52, true);
            WriteLiteral("\" ||\r\n            e.model.DataType.InternalName == \"");
            EndContext();
            BeginContext(11823, 20, false);
#line 378 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                          Write("Decimal");

#line default
#line hidden
            EndContext();
            BeginContext(11843, 52, true);
            WriteLiteral("\" ||\r\n            e.model.DataType.InternalName == \"");
            EndContext();
            BeginContext(11896, 24, false);
#line 379 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                          Write("LongInteger");

#line default
#line hidden
            EndContext();
            // For ReferenceField, the general field properties are hidden at once. Showing the
            // parent type and parent field dropdowns, their labels and their tooltips, and making
            // both dropdowns read-only, is deferred by a 500 ms setTimeout, so those calls run
            // after the edit handler has returned. For any other type they are hidden immediately
            // and lose required.
            BeginContext(11920, 2996, true);
            WriteLiteral(@""")
        {
            isMainLabelShow();
        } else
        {
            isMainLabelHide();
        }
    }

    function DisplayOrHideMetadataTypeAndFieldParentDropDownList(e)
    {
        var dropdownListSelectedMetadataTypeParentId;
        var dropdownListSelectedParentFieldId;

        if (e.model.DataType.InternalName === ""ReferenceField"")
        {
            $('.fieldProperties').hide();
            /**
             * The set timeout function is a solution provided by telerik, see ticket with the id : 1498843
             */
            setTimeout(function()
                {
                    dropdownListSelectedMetadataTypeParentId = $(""#SelectedMetadataTypeParentId"").data(""kendoDropDownList"");
                    dropdownListSelectedParentFieldId = $(""#SelectedParentFieldId"").data(""kendoDropDownList"");

                    $(""#labelForMetadataTypeParent"").show();
                    $(""#labelForParentField"").show();

                    dropdownListSelectedMe");
            WriteLiteral(@"tadataTypeParentId.wrapper.show();
                    dropdownListSelectedParentFieldId.wrapper.show();

                    dropdownListSelectedMetadataTypeParentId.readonly();
                    $(""#SelectedMetadataTypeParentIdTooltip"").show();
                    dropdownListSelectedParentFieldId.readonly();
                    $(""#SelectedParentFieldIdTooltip"").show();

                },
                500);
        }
        else
        {
            /*Hide the selected list of values dropdown list right away on creation*/
            dropdownListSelectedMetadataTypeParentId = $(""#SelectedMetadataTypeParentId"").data(""kendoDropDownList"");
            dropdownListSelectedParentFieldId = $(""#SelectedParentFieldId"").data(""kendoDropDownList"");

            $(""#SelectedMetadataTypeParentId"").removeAttr('required');
            $(""#SelectedParentFieldId"").removeAttr('required');

            dropdownListSelectedMetadataTypeParentId.wrapper.hide();
            $(""#SelectedMetadataTypePa");
            // onEditorUpdateCancel closes the autocomplete container when the popup is cancelled.
            // onRequestEndGrid, shared by both grids' data sources, then begins. It acts only on
            // create and update responses.
            WriteLiteral(@"rentIdTooltip"").hide();
            dropdownListSelectedParentFieldId.wrapper.hide();
            $(""#SelectedParentFieldIdTooltip"").hide();

            $(""#labelForMetadataTypeParent"").hide();
            $(""#labelForParentField"").hide();
        }
    }

    //Function to handle cancel edit or update field
    function onEditorUpdateCancel()
    {
        autoComplete.closed($(""#autoCompleteContainer""), true);
    }

    function onRequestEndGrid(e)
    {
        //Check request type
        if (e.type == ""create"" || e.type == ""update"")
        {
            // Response.errors == null && No notification returned from controller ==> that we returned only the new saved or updated entity
            if (e.response.Errors == null && typeof e.response.Message === 'undefined')
            {
                var recomputeCompositeKeyNotification = {
                    NameEntity: '',
                    Message: '");
            // A response with neither Errors nor Message is taken to hold the saved entity. In
            // that case an info notification about recomputing the composite key is built first,
            // and the messages that follow are added alongside it.
            EndContext();
            BeginContext(14917, 159, false);
#line 481 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                         // Writes the translated label for recomputeCompositeKeyMessage inside the
                         // single-quoted Message string of the script object.
                         Write(Html.Translation("Enum.FieldManagementResult", "recomputeCompositeKeyMessage"));

#line default
#line hidden
            EndContext();
            BeginContext(15076, 31, true);
            WriteLiteral("\',\r\n                    Type: \'");
            EndContext();
            BeginContext(15108, 26, false);
#line 482 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                      // Writes the notification level, "info", as the object's Type.
                      Write("info");

#line default
#line hidden
            EndContext();
            // On create, loadNotification receives two entries in order: the composite key info,
            // then the add success message.
            BeginContext(15134, 395, true);
            WriteLiteral(@"'
                }

                if (e.type == ""create"") // display the right notification for creation mode
                {
                    window.loadNotification(
                        [
                            recomputeCompositeKeyNotification,
                            {
                                NameEntity: '',
                                Message: '");
            EndContext();
            BeginContext(15530, 148, false);
#line 490 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                     Write(Html.Translation("Enum.FieldManagementResult", "messageAddSuccess"));

#line default
#line hidden
            EndContext();
            BeginContext(15678, 43, true);
            WriteLiteral("\',\r\n                                Type: \'");
            EndContext();
            BeginContext(15722, 29, false);
#line 491 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                  Write("success");

#line default
#line hidden
            EndContext();
            // On update, the notifications are collected in an array so that an optional
            // value-list message can be placed before the others.
            BeginContext(15751, 383, true);
            WriteLiteral(@"'
                            }
                        ]);
                }
                if (e.type == ""update"") // Display the right notification for update mode
                {
                    var notifications = [];
                    var notificationUpdateSuccess = {
                                NameEntity: '',
                                Message: '");
            EndContext();
            BeginContext(16135, 151, false);
#line 503 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                     Write(Html.Translation("Enum.FieldManagementResult", "messageUpdateSuccess"));

#line default
#line hidden
            EndContext();
            BeginContext(16286, 43, true);
            WriteLiteral("\',\r\n                                Type: \'");
            EndContext();
            BeginContext(16330, 29, false);
#line 504 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                  Write("success");

#line default
#line hidden
            EndContext();
            // e.response.Data[0] is the first element of the returned data, which is the saved
            // field used for the checks below.
            BeginContext(16359, 139, true);
            WriteLiteral(@"'
                    }

                    var field = e.response.Data[0];

                    if (field.DataType.InternalName == '");
            EndContext();
            BeginContext(16499, 27, false);
#line 508 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                                   Write("PredefinedList");

#line default
#line hidden
            EndContext();
            // Applies only to mandatory PredefinedList fields. The MetadataTypeId and
            // AssociationDefinitionId checks run one after another. If both are non-null, the
            // association message wins because it is assigned last. If both are null, the object
            // stays {} and is still pushed.
            BeginContext(16526, 418, true);
            WriteLiteral(@"' && field.IsMandatory)
                    {
                        var notificationUpdateFieldValueForValueListChoice = {};
                        if ( field.MetadataTypeId !== null)
                        {
                            notificationUpdateFieldValueForValueListChoice =
                            {
                                NameEntity: '',
                                Message: '");
            EndContext();
            BeginContext(16945, 123, false);
#line 515 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                     Write(Html.Translation("Enum.FieldManagementResult", "messageUpdateFieldValueMetadataInstance"));

#line default
#line hidden
            EndContext();
            BeginContext(17068, 43, true);
            WriteLiteral("\',\r\n                                Type: \'");
            EndContext();
            BeginContext(17112, 26, false);
#line 516 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                  Write("info");

#line default
#line hidden
            EndContext();
            BeginContext(17138, 358, true);
            WriteLiteral(@"'
                            }
                        }
                        if ( field.AssociationDefinitionId !== null)
                        {
                            notificationUpdateFieldValueForValueListChoice =
                            {
                                NameEntity: '',
                                Message: '");
            EndContext();
            BeginContext(17497, 126, false);
#line 523 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                     Write(Html.Translation("Enum.FieldManagementResult", "messageUpdateFieldValueAssociationInstance"));

#line default
#line hidden
            EndContext();
            BeginContext(17623, 43, true);
            WriteLiteral("\',\r\n                                Type: \'");
            EndContext();
            BeginContext(17667, 26, false);
#line 524 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                  Write("info");

#line default
#line hidden
            EndContext();
            // Final update order: the optional value-list info, then the composite key info, then
            // the update success. After any entity response, autocomplete is closed and both grids
            // re-read, whichever grid made the request. A response carrying Message is shown as a
            // single notification, and both grids are re-read.
            BeginContext(17693, 1322, true);
            WriteLiteral(@"'
                            }
                        }
                        notifications.push(notificationUpdateFieldValueForValueListChoice);
                    }
                    notifications.push(recomputeCompositeKeyNotification);
                    notifications.push(notificationUpdateSuccess);
                    window.loadNotification(notifications);

                }

                autoComplete.closed($(""#autoCompleteContainer""), true);
                $(""#SimpleFieldsCategoryGrid"").data(""kendoGrid"").dataSource.read();
                $(""#DetailedFieldsCategoryGrid"").data(""kendoGrid"").dataSource.read();

            }

            // If Json contains a message ==> we have a notification to display like already exists
            if (typeof e.response.Message !== 'undefined')
            {
                window.loadNotification([e.response]); // Error notification and already exists notification
                $(""#SimpleFieldsCategoryGrid"").data(""kendoGrid"").data");
            // Closes the first script and opens the header row for the simple fields grid.
            WriteLiteral("Source.read();\r\n                $(\"#DetailedFieldsCategoryGrid\").data(\"kendoGrid\").dataSource.read();\r\n            }\r\n        }\r\n    }\r\n\r\n</script>\r\n<!-- #region Grids for simple fields -->\r\n<div class=\"col-12 d-flex flex-row\">\r\n    <div class=\"col-8 text-left pl-0\">\r\n        <h2 class=\"y-center\">");
            EndContext();
            BeginContext(19016, 106, false);
#line 550 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                      // Heading text is the translated label for dataSpySimple.
                      Write(Html.Translation("UI.Administration.MetadataTypeAction", "dataSpySimple"));

#line default
#line hidden
            EndContext();
            BeginContext(19122, 127, true);
            WriteLiteral("</h2>\r\n    </div>\r\n\r\n    <div class=\"col-4 text-right buttons-action pr-0\">\r\n        <div class=\"wrapperBtnTop\" data-category=\"");
            EndContext();
            BeginContext(19250, 22, false);
#line 553 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                            // SimpleCategoryId becomes the add button's
                                            // data-category. The click handler reads it with
                                            // $(this).data('category') and sets it on the
                                            // FieldCategoryId dropdown.
                                            Write(Model.SimpleCategoryId);

#line default
#line hidden
            EndContext();
            BeginContext(19272, 111, true);
            WriteLiteral("\" id=\"ButtonAddSimpleField\">\r\n            <div class=\"iconBtn-blue\">\r\n                <div class=\"tooltipText\">");
            EndContext();
            BeginContext(19384, 81, false);
#line 555 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                    // Tooltip shown on the add button.
                                    Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
            EndContext();
            BeginContext(19465, 109, true);
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-plus-circle\"></i></span>\r\n            </div>\r\n        </div>\r\n");
            EndContext();
            BeginContext(19599, 696, false);
#line 559 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
        // Renders the PopIn view component with translated header, message and confirm text.
        // popInName matches the name passed to showDialog by the delete button below. actionCallJs
        // holds the name of the confirmDeleteSimpleField script function defined above.
        Write(await Component.InvokeAsync("PopIn", new {headerDialog= TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "headerConfirmDeleteField"), messageDialog = TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "contentConfirmDeleteField"),  
            actionText = TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), popInName = "confirmDeleteSimpleFieldName", actionCallJs = "confirmDeleteSimpleField"}));

#line default
#line hidden
            EndContext();
            BeginContext(20299, 223, true);
            // The delete button starts with the disableBtn class. ChangeGridSimpleFields passes
            // this element, by its id, to DisabledWrappedButtonGrid whenever the grid selection
            // changes.
            WriteLiteral("            <div class=\"wrapperBtnTop disableBtn\" onclick=\"showDialog( \'confirmDeleteSimpleFieldName\')\" id=\"DeleteSimpleField\">\r\n                <div class=\"iconBtn-dark mr-0\">\r\n                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(20523, 84, false);
#line 562 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                        // Tooltip shown on the delete button.
                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
            EndContext();
            BeginContext(20607, 119, true);
            WriteLiteral("</div>\r\n                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                </div>\r\n            </div>\r\n");
            EndContext();
            BeginContext(20741, 46, true);
            WriteLiteral("    </div>\r\n</div>\r\n<div class=\"col-12\">\r\n    ");
            EndContext();
            BeginContext(20789, 6580, false);
#line 570 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
// The grid name must stay SimpleFieldsCategoryGrid, because the script looks it up by that id.
// Editing opens a resizable 529 px popup using the FieldActionPopUp template. Paging shows only
// info and a refresh button. Sorting allows several columns with unsort, and string filters are
// limited to the eight translated operators listed.
Write(Html.Kendo().Grid<FieldActionViewModel>().Name("SimpleFieldsCategoryGrid")
            .ColumnMenu(columnMenu =>
                {
                    // Sets the translated text for the filter entry of the column menu.
                    columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                })
            .Columns(columns =>
                {
                    // Checkbox column, 42 px wide. The rows checked here are what select() returns
                    // in confirmDeleteSimpleField.
                    columns.Select().Width(42);
                    columns.Bound(p => p.Label).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"));
                    columns.Bound(p => p.InternalDescription).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                    // The column is bound to DataTypeId but displays DataTypeLabelName through its
                    // client template.
                    columns.Bound(p => p.DataTypeId).Title(TranslationProvider.GetLabel("Generic.Labels", "type")).ClientTemplate("#=DataTypeLabelName#");
                    // This column and the other boolean columns use a template that shows a green
                    // check when the value is true and a red cross when it is false.
                    columns.Bound(p => p.IsMainLabel).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "isMainLabel")).ClientTemplate("#if(IsMainLabel){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.IsPartOfCompositeKey).Title(TranslationProvider.GetLabel("Generic.Labels", "identification")).ClientTemplate("#if(IsPartOfCompositeKey){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.IsMandatory).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "isMandatory")).ClientTemplate("#if(IsMandatory){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.RequireExtendedEdition).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "requireExtendedEdition")).ClientTemplate("#if(RequireExtendedEdition){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.DisplayInList).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "displayInList")).ClientTemplate("#if(DisplayInList){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.DisplayInAssociation).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "displayInAssociation")).ClientTemplate("#if(DisplayInAssociation){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.ApplyAutoComplete).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "applyAutoComplete")).ClientTemplate("#if(ApplyAutoComplete){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    // Only an edit command is defined, with its update button labelled by the
                    // translated saveButton. Rows are removed through the pop-in confirmation and
                    // the DeleteField post instead.
                    columns.Command(command => {
                            command.Edit().UpdateText(TranslationProvider.GetLabel("Generic.Labels", "saveButton"));
                        }).Width(160);
                })
            .Editable(editable => editable.Mode(GridEditMode.PopUp).TemplateName("FieldActionPopUp").Window(w => w.Resizable().Width(529)))
            .Pageable(pageable => pageable.Refresh(true).Input(false).PreviousNext(false).Numeric(false).Info(true))
                    .Sortable(sortable => sortable
                        .AllowUnsort(true)
                        .SortMode(GridSortMode.MultipleColumn)
                        .ShowIndexes(true)
                    )
                    .Filterable(f => f.Extra(true)
                        .Operators(o => o.ForString(s =>
                            s.Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                        )
                        )
                    )
                    .Mobile()
                    .Events(c => c.Change("ChangeGridSimpleFields"))
                .DataSource(dataSource => dataSource
                        .Ajax()
                            .Model(model => model.Id(m => m.Id))
                            .ServerOperation(true)
                        .Events(events=>
                        {
                            // Errors go to TelerikGridErrorHandler, and onRequestEndGrid handles
                            // the notifications. Reads ask for 100 rows per page, with server-side
                            // paging, sorting and filtering. The read id and type come from
                            // MetadataType when set, otherwise from AssociationDefinition. For
                            // example, MetadataType.Id 12 gives id=12 and type="MetadataType".
                            // Updates and creates post to UpdateField and CreateField.
                            events.Error("TelerikGridErrorHandler");
                            events.RequestEnd("onRequestEndGrid");
                        })
                        .PageSize(100)
                        .Read(read => read.Action("GetSimpleFieldsForElementType", "Field", new
                        {
                            id = Model.MetadataType != null ? Model.MetadataType.Id : Model.AssociationDefinition.Id,
                            type = Model.MetadataType != null ? "MetadataType" : "AssociationDefinition"
                        }))
                                         .Update(update => update.Action("UpdateField", "Field").Type(HttpVerbs.Post))
                                         .Create(create => create.Action("CreateField", "Field").Type(HttpVerbs.Post))
                )
                .Resizable(resize => resize.Columns(true))
                .Reorderable(reorder => reorder.Columns(true))
                .Events(e =>
                {
                    // Opening the popup runs onEditField, and cancelling it runs
                    // onEditorUpdateCancel.
                    e.Edit("onEditField")
                        .Cancel("onEditorUpdateCancel");
                })
            );

#line default
#line hidden
            EndContext();
            BeginContext(27370, 6, true);
            WriteLiteral("\r\n    ");
            EndContext();
            BeginContext(27378, 365, false);
#line 700 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
// Makes the grid's body rows draggable. HintHandler names noHint, which the last script sets to
// $.noop. A finished drop raises onSimpleFieldReorder.
Write(Html.Kendo().Sortable().For("#SimpleFieldsCategoryGrid")
            .Filter("table > tbody > tr")
            .Cursor("move")
            .HintHandler("noHint")
            .PlaceholderHandler("placeholder")
            .ContainerSelector("#SimpleFieldsCategoryGrid tbody")
        .Events(events => events.Change("onSimpleFieldReorder"))
    );

#line default
#line hidden
            EndContext();
            BeginContext(27744, 117, true);
            // Closes the simple fields block and starts the header row for the detailed fields
            // grid.
            WriteLiteral("\r\n</div>\r\n<div class=\"col-12 d-flex flex-row\">\r\n    <div class=\"col-8 text-left pl-0\">\r\n        <h2 class=\"y-center\">");
            EndContext();
            BeginContext(27862, 108, false);
#line 705 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                      // Heading text is the translated label for dataSpyDetailed.
                      Write(Html.Translation("UI.Administration.MetadataTypeAction", "dataSpyDetailed"));

#line default
#line hidden
            EndContext();
            BeginContext(27970, 125, true);
            WriteLiteral("</h2>\r\n    </div>\r\n    <div class=\"col-4 text-right buttons-action pr-0\">\r\n        <div class=\"wrapperBtnTop\" data-category=\"");
            EndContext();
            BeginContext(28096, 24, false);
#line 708 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                            // DetailedCategoryId becomes the detailed add button's
                                            // data-category, which the detailed click handler
                                            // reads.
                                            Write(Model.DetailedCategoryId);

#line default
#line hidden
            EndContext();
            BeginContext(28120, 113, true);
            WriteLiteral("\" id=\"ButtonAddDetailedField\">\r\n            <div class=\"iconBtn-blue\">\r\n                <div class=\"tooltipText\">");
            EndContext();
            BeginContext(28234, 81, false);
#line 710 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                    // Tooltip shown on the detailed add button.
                                    Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
            EndContext();
            BeginContext(28315, 109, true);
            WriteLiteral("</div>\r\n                <span><i class=\"fas fa-plus-circle\"></i></span>\r\n            </div>\r\n        </div>\r\n");
            EndContext();
            BeginContext(28449, 700, false);
#line 714 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
        // Second PopIn, linked by name to the detailed delete button's showDialog call and to the
        // confirmDeleteDetailedField script function.
        Write(await Component.InvokeAsync("PopIn", new {headerDialog = TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "headerConfirmDeleteField"), messageDialog = TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "contentConfirmDeleteField"),
                actionText = TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), popInName = "confirmDeleteDetailedFieldName", actionCallJs = "confirmDeleteDetailedField"}));

#line default
#line hidden
            EndContext();
            BeginContext(29153, 227, true);
            // Starts with disableBtn. ChangeGridDetailedFields passes this button to
            // DisabledWrappedButtonGrid.
            WriteLiteral("            <div class=\"wrapperBtnTop disableBtn\" onclick=\"showDialog( \'confirmDeleteDetailedFieldName\')\" id=\"DeleteDetailedField\">\r\n                <div class=\"iconBtn-dark mr-0\">\r\n                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(29381, 84, false);
#line 717 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                        // Tooltip shown on the detailed delete button.
                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
            EndContext();
            BeginContext(29465, 119, true);
            WriteLiteral("</div>\r\n                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                </div>\r\n            </div>\r\n");
            EndContext();
            BeginContext(29597, 48, true);
            WriteLiteral("\r\n    </div>\r\n</div>\r\n<div class=\"col-12\">\r\n    ");
            EndContext();
            BeginContext(29647, 7199, false);
#line 725 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
// Same configuration as the simple grid except for the name DetailedFieldsCategoryGrid, the
// IsMainLabel title key, the ChangeGridDetailedFields handler and the
// GetDetailedFieldsForElementType read action. Changes to shared behaviour must be made in both
// grids.
Write(Html.Kendo().Grid<FieldActionViewModel>().Name("DetailedFieldsCategoryGrid")
            .ColumnMenu(columnMenu =>
                {
                    columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
                })
            .Columns(columns =>
                {
                    // Rows checked here are collected by confirmDeleteDetailedField.
                    columns.Select().Width(42);
                    columns.Bound(p => p.Label).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"));
                    columns.Bound(p => p.InternalDescription).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                    columns.Bound(p => p.DataTypeId).Title(TranslationProvider.GetLabel("Generic.Labels", "type")).ClientTemplate("#=DataTypeLabelName#");
                    // This grid labels the main label column with the principal key, where the
                    // simple grid uses isMainLabel.
                    columns.Bound(p => p.IsMainLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "principal")).ClientTemplate("#if(IsMainLabel){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.IsPartOfCompositeKey).Title(TranslationProvider.GetLabel("Generic.Labels", "identification")).ClientTemplate("#if(IsPartOfCompositeKey){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.IsMandatory).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "isMandatory")).ClientTemplate("#if(IsMandatory){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.RequireExtendedEdition).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "requireExtendedEdition")).ClientTemplate("#if(RequireExtendedEdition){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.DisplayInList).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "displayInList")).ClientTemplate("#if(DisplayInList){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.DisplayInAssociation).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "displayInAssociation")).ClientTemplate("#if(DisplayInAssociation){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    columns.Bound(p => p.ApplyAutoComplete).Title(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "applyAutoComplete")).ClientTemplate("#if(ApplyAutoComplete){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                    // Edit command only. Deletion goes through the detailed pop-in.
                    columns.Command(command => {
                            command.Edit().UpdateText(TranslationProvider.GetLabel("Generic.Labels", "saveButton"));
                        }).Width(160);
                })
            .Editable(editable => editable.Mode(GridEditMode.PopUp).TemplateName("FieldActionPopUp").Window(w => w.Resizable().Width(529)))
            .Pageable(pageable => pageable.Refresh(true).Input(false).PreviousNext(false).Numeric(false).Info(true))
                    .Sortable(sortable => sortable
                        .AllowUnsort(true)
                        .SortMode(GridSortMode.MultipleColumn)
                        .ShowIndexes(true)
                    )
                    .Filterable(f => f.Extra(true)
                        .Operators(o => o.ForString(s =>
                            s.Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                        )
                        )
                    )
                    .Mobile()
                    .Events(c => c.Change("ChangeGridDetailedFields"))
                .DataSource(dataSource => dataSource
                        .Ajax()
                            .Model(model => model.Id(m => m.Id))
                            .ServerOperation(true)
                        .Events(events=>
                        {
                            // Shares TelerikGridErrorHandler and onRequestEndGrid with the simple
                            // grid. That is why the handler refreshes both grids.
                            events.Error("TelerikGridErrorHandler");
                            events.RequestEnd("onRequestEndGrid");
                        })
                        .PageSize(100)
                        .Read(read => read.Action("GetDetailedFieldsForElementType", "Field", new
                        {
                            id = Model.MetadataType != null ? Model.MetadataType.Id : Model.AssociationDefinition.Id,
                            type = Model.MetadataType != null ? "MetadataType" : "AssociationDefinition"
                        }))
                                         .Update(update => update.Action("UpdateField", "Field").Type(HttpVerbs.Post))
                                         .Create(create => create.Action("CreateField", "Field").Type(HttpVerbs.Post))
                )
                .Resizable(resize => resize.Columns(true))
                .Reorderable(reorder => reorder.Columns(true))
                .Events(e =>
                {
                    // Same popup handlers as the simple grid.
                    e.Edit("onEditField")
                        .Cancel("onEditorUpdateCancel");
                })
            );

#line default
#line hidden
            EndContext();
            BeginContext(36847, 6, true);
            WriteLiteral("\r\n    ");
            EndContext();
            BeginContext(36855, 315, false);
#line 838 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
// Row drag for the detailed grid. A finished drop raises onDetailedFieldReorder.
Write(Html.Kendo().Sortable().For("#DetailedFieldsCategoryGrid")
            .Filter("table > tbody > tr")
            .Cursor("move")
            .HintHandler("noHint")
            .PlaceholderHandler("placeholder")
            .ContainerSelector("#DetailedFieldsCategoryGrid tbody")
        .Events(events => events.Change("onDetailedFieldReorder"))
    );

#line default
#line hidden
            EndContext();
            // noHint suppresses the drag hint. fieldReorder assumes each row's Order equals its
            // index in the current view. The moved item takes newIndex, and the rows it passed
            // shift by one. For example, with Orders [0,1,2,3], moving index 1 to 3 sets it to 3
            // and view[2] and view[3] to 1 and 2. Every touched row is marked dirty. Remove plus
            // insert then moves the item in the data source.
            BeginContext(37171, 1101, true);
            WriteLiteral(@"
</div>
<!-- #endregion -->
<!-- #region Grids for detailed fields -->
<!-- #endregion -->

<script>
    var noHint = $.noop;

    /**
     * Reorder field in category
     */
    function fieldReorder(e, gridData)
    {
        var grid = e.sender.element.data(""kendoGrid""),
            oldIndex = e.oldIndex,
            newIndex = e.newIndex,
            view = grid.dataSource.view(),
            dataItem = grid.dataSource.getByUid(e.item.data(""uid""));

        dataItem.Order = newIndex;
        dataItem.dirty = true;

        if (oldIndex < newIndex)
        {
            for (var i = oldIndex + 1; i <= newIndex; i++)
            {
                view[i].Order--;
                view[i].dirty = true;
            }
        }
        else
        {
            for (var i = oldIndex - 1; i >= newIndex; i--)
            {
                view[i].Order++;
                view[i].dirty = true;
            }
        }
        grid.dataSource.remove(dataItem);
        grid.d");
            WriteLiteral("ataSource.insert(newIndex, dataItem);\r\n\r\n        $.ajax({\r\n            url: \'");
            EndContext();
            BeginContext(38273, 71, false);
#line 894 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             // Address of the UpdateFieldsOrder action that receives the new order.
             Write(Url.Action("UpdateFieldsOrder", "Field", new{Area = "Administration"}));

#line default
#line hidden
            EndContext();
            // Sends gridData's whole current view, at most one page of 100 rows, as a JSON body.
            // On success it shows the result and calls sync, which pushes the dirty rows through
            // the grid's Update transport. OnChangeDataType reads the selected item at index minus
            // one and returns when none matches. It resets the initial value before switching on
            // the element type.
            BeginContext(38344, 1011, true);
            WriteLiteral(@"',
            type: 'post',
            data: JSON.stringify(gridData.dataSource.view()),
            dataType: 'json',
            contentType: 'application/json',
            success: function (result)
            {
                loadNotification(result);
                gridData.dataSource.sync();
            }
        });
    }

    /* function used change datatype */
    function OnChangeDataType()
    {
        var selectedIndex = this.select(); // Get selected items in the drop down list
        var items = this.dataSource.at(selectedIndex - 1); // Get object at the specified index, minus one because there is a primitive value in the drop down list

        if (typeof items === ""undefined"")
        {
            return;
        }
        // Unselect refresh Initial value on disabled initial value
        cascadingOnInitialValue();

        var fieldsAssociationOrMetadata = filterElementType();

        switch (items.ElementType)
        {
            case '");
            EndContext();
            BeginContext(39356, 27, false);
#line 931 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
               // Each case label is written from a server string, so the script compares
               // items.ElementType with 'PredefinedList' and the other type names.
               Write("PredefinedList");

#line default
#line hidden
            EndContext();
            BeginContext(39383, 452, true);
            // A predefined list takes no initial value. It enables the value list, turns
            // translation off, hides the reference dropdowns, and hides both main label and
            // autocomplete.
            WriteLiteral(@"':
                disableInitialValueProperty();
                enableValueListDropDown();
                setIsTranslatedAvailability(false);
                disableReferenceFieldDropDowns();
                $('.fieldProperties').show();
                isMainLabelHide();
                applyAutoCompleteHide();
                break;
            // For icons and attachments it is not possible to add a default value.
            case '");
            EndContext();
            BeginContext(39836, 17, false);
#line 940 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             // Icon and FileAttachment share the branch that starts here, which follows the next
             // label.
             Write("Icon");

#line default
#line hidden
            EndContext();
            BeginContext(39853, 22, true);
            WriteLiteral("\':\r\n            case \'");
            EndContext();
            BeginContext(39876, 27, false);
#line 941 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("FileAttachment");

#line default
#line hidden
            EndContext();
            BeginContext(39903, 372, true);
            // These two types get the same treatment as a predefined list, except that the value
            // list stays disabled.
            WriteLiteral(@"':
                disableInitialValueProperty();
                disableValueListDropDown();
                setIsTranslatedAvailability(false);
                disableReferenceFieldDropDowns();
                $('.fieldProperties').show();
                isMainLabelHide();
                applyAutoCompleteHide();
                    break;
            case '");
            EndContext();
            BeginContext(40276, 27, false);
#line 948 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("ReferenceField");

#line default
#line hidden
            EndContext();
            BeginContext(40303, 367, true);
            // ReferenceField enables the parent type and field dropdowns and hides the general
            // field properties. Initial value, value list, main label, autocomplete and
            // translation are all turned off.
            WriteLiteral(@"':
                enableReferenceFieldDropDowns();
                disableInitialValueProperty();
                $('.fieldProperties').hide();
                disableValueListDropDown();
                isMainLabelHide();
                applyAutoCompleteHide();
                setIsTranslatedAvailability(false);
                break;
            case '");
            EndContext();
            BeginContext(40671, 20, false);
#line 956 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("Decimal");

#line default
#line hidden
            EndContext();
            BeginContext(40691, 22, true);
            WriteLiteral("\':\r\n            case \'");
            EndContext();
            BeginContext(40714, 24, false);
#line 957 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("LongInteger");

#line default
#line hidden
            EndContext();
            BeginContext(40738, 367, true);
            // Decimal and LongInteger accept an initial value and can be the main label.
            // Translation and autocomplete stay off.
            WriteLiteral(@"':
                enableInitialValueProperty();
                disableValueListDropDown();
                disableReferenceFieldDropDowns();
                setIsTranslatedAvailability(false);
                $('.fieldProperties').show();
                isMainLabelShow();
                applyAutoCompleteHide();
                break;
            case '");
            EndContext();
            BeginContext(41106, 20, false);
#line 965 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("Boolean");

#line default
#line hidden
            EndContext();
            BeginContext(41126, 367, true);
            // Boolean accepts an initial value but cannot be the main label.
            WriteLiteral(@"':
                enableInitialValueProperty();
                disableValueListDropDown();
                disableReferenceFieldDropDowns();
                setIsTranslatedAvailability(false);
                $('.fieldProperties').show();
                isMainLabelHide();
                applyAutoCompleteHide();
                break;
            case '");
            EndContext();
            BeginContext(41494, 17, false);
#line 973 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("Date");

#line default
#line hidden
            EndContext();
            BeginContext(41511, 22, true);
            WriteLiteral("\':\r\n            case \'");
            EndContext();
            BeginContext(41534, 21, false);
#line 974 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("DateTime");

#line default
#line hidden
            EndContext();
            BeginContext(41555, 22, true);
            WriteLiteral("\':\r\n            case \'");
            EndContext();
            BeginContext(41578, 17, false);
#line 975 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("Time");

#line default
#line hidden
            EndContext();
            BeginContext(41595, 367, true);
            // The three date and time types share one branch, with the same settings as Boolean.
            WriteLiteral(@"':
                enableInitialValueProperty();
                disableValueListDropDown();
                disableReferenceFieldDropDowns();
                setIsTranslatedAvailability(false);
                $('.fieldProperties').show();
                isMainLabelHide();
                applyAutoCompleteHide();
                break;
            case '");
            EndContext();
            BeginContext(41963, 19, false);
#line 983 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("String");

#line default
#line hidden
            EndContext();
            BeginContext(41982, 22, true);
            WriteLiteral("\':\r\n            case \'");
            EndContext();
            BeginContext(42005, 26, false);
#line 984 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("MultilineText");

#line default
#line hidden
            EndContext();
            BeginContext(42031, 22, true);
            WriteLiteral("\':\r\n            case \'");
            EndContext();
            BeginContext(42054, 30, false);
#line 985 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
             Write("RichMultilineText");

#line default
#line hidden
            EndContext();
            BeginContext(42084, 330, true);
            // The three text types are the only ones that enable translation and autocomplete.
            // Only String can be the main label, and only while filterElementType reports a
            // metadata type.
            WriteLiteral(@"':
                enableInitialValueProperty();
                disableValueListDropDown();
                disableReferenceFieldDropDowns();
                setIsTranslatedAvailability(true);
                applyAutoCompleteShow();
                $('.fieldProperties').show();
                if (items.ElementType == '");
            EndContext();
            BeginContext(42415, 19, false);
#line 991 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                    Write("String");

#line default
#line hidden
            EndContext();
            BeginContext(42434, 769, true);
            // The default branch also hides .referenceFieldDropDown. Every path then ends with
            // initialValueDisplay for the chosen type and a call to matrixProperties. The filter
            // functions below are written conditionally, depending on the model.
            WriteLiteral("\' && fieldsAssociationOrMetadata.elementType == \"MetadataType\") {\r\n                    isMainLabelShow();\r\n                } else {\r\n                    isMainLabelHide();\r\n                }\r\n                    break;\r\n            default:\r\n                enableInitialValueProperty();\r\n                $(\".referenceFieldDropDown\").hide();\r\n                disableValueListDropDown();\r\n                disableReferenceFieldDropDowns();\r\n                isMainLabelHide();\r\n                applyAutoCompleteHide();\r\n                $(\'.fieldProperties\').show();\r\n        }\r\n        // Display an adapted initial value\r\n        initialValueDisplay(items.ElementType);\r\n\r\n        matrixProperties();\r\n    }\r\n\r\n    // Function for the parent field cascade dropdown list\r\n");
            EndContext();
#line 1012 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
         // In the metadata type case, the three functions return request data. For example, Id 12
         // gives filterMetadataType returning { childMetadataTypeId: 12 }. filterFields sends the
         // chosen parent type, the current type and the current field id. filterElementType
         // reports 'MetadataType' together with the text in the data type filter input.
         if(Model.MetadataType != null){

#line default
#line hidden
            BeginContext(43248, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(43258, 59, true);
            WriteLiteral("function filterMetadataType(){ return {childMetadataTypeId:");
            EndContext();
            BeginContext(43318, 21, false);
#line 1013 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                                               Write(Model.MetadataType.Id);

#line default
#line hidden
            EndContext();
            BeginContext(43339, 6, true);
            WriteLiteral("}; }\r\n");
            EndContext();
            BeginContext(43347, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(43357, 122, true);
            WriteLiteral("function filterFields() { return { parentMetadataTypeId: $(\"#SelectedMetadataTypeParentId\").val(), currentMetadataTypeId: ");
            EndContext();
            BeginContext(43480, 21, false);
#line 1015 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                                                                                                                 Write(Model.MetadataType.Id);

#line default
#line hidden
            EndContext();
            BeginContext(43501, 38, true);
            WriteLiteral(", currentFieldId: $(\"#Id\").val()}; }\r\n");
            EndContext();
            BeginContext(43541, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(43551, 139, true);
            // filterElementType is the function the add handlers, onEditField and OnChangeDataType
            // call to learn which kind of element is being edited.
            WriteLiteral("function filterElementType() { return { elementType: 'MetadataType', text: $(\"#DataTypeId\").data(\"kendoDropDownList\").filterInput.val()}}\r\n");
            EndContext();
#line 1017 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
        }

#line default
#line hidden
            BeginContext(43699, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 1018 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
         // In the association case, childMetadataTypeId carries the association definition id, and
         // filterFields sends no current type. If both branches were written, the later function
         // declarations would take effect in the script.
         if(Model.AssociationDefinition != null){

#line default
#line hidden
            BeginContext(43755, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(43765, 59, true);
            WriteLiteral("function filterMetadataType(){ return {childMetadataTypeId:");
            EndContext();
            BeginContext(43825, 30, false);
#line 1019 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
                                                               Write(Model.AssociationDefinition.Id);

#line default
#line hidden
            EndContext();
            BeginContext(43855, 6, true);
            WriteLiteral("}; }\r\n");
            EndContext();
            BeginContext(43863, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(43873, 136, true);
            WriteLiteral("function filterFields() { return { parentMetadataTypeId: $(\"#SelectedMetadataTypeParentId\").val(), currentFieldId: $(\"#Id\").val() }; }\r\n");
            EndContext();
            BeginContext(44011, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(44021, 148, true);
            WriteLiteral("function filterElementType() { return { elementType: 'AssociationDefinition', text: $(\"#DataTypeId\").data(\"kendoDropDownList\").filterInput.val()}}\r\n");
            EndContext();
#line 1021 "Areas/Administration/Views/Shared/_FieldsAction.cshtml"
        }

#line default
#line hidden
            BeginContext(44176, 84, true);
            // Closes the script. The style gives every grid body row a move cursor to signal that
            // rows can be dragged.
            WriteLiteral("</script>\r\n\r\n<style>\r\n    .k-grid tbody tr {\r\n        cursor: move;\r\n    }\r\n</style>");
            EndContext();
        }
        /// <summary>
        /// Injected into the page by the RazorInject attribute. It supplies the translated labels
        /// for grid titles, filter operators and the pop-in texts.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Injected URL helper used to build the DeleteField and UpdateFieldsOrder addresses.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        /// <summary>
        /// Injected helper that invokes the PopIn view component once for each delete button.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Injected HTML helper through which both the Kendo grids and sortables and the
        /// Translation labels are built.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
