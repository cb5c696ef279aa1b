/*
 * Registers this class as the Razor view for the administration MetadataStructure _DataTypes
 * partial, and it writes a fixed set of Kendo UI client-side templates that build the data-type
 * inputs of a field form. The assembly attribute maps the view path to this class so the view
 * engine can find it. ExecuteAsync writes only literal markup, so every request gets the same
 * output and neither the model nor any injected service is read. The #=, #: and #if placeholders
 * are plain text to the server and are only filled in the browser when Kendo runs a template
 * against a data object.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Administration_Views_MetadataStructure__DataTypes), "mvc.1.0.view", "/Areas/Administration/Views/MetadataStructure/_DataTypes.cshtml")]
namespace AspNetCore
{
    /// <summary>
    /// Each attribute pairs a SHA1 hash with the source path it covers: one for this view and one
    /// for the shared _ViewImports file that contributes its injected members.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3bb2b70e056c7ee154166105f765050e1ee4b44a", @"/Areas/Administration/Views/MetadataStructure/_DataTypes.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_MetadataStructure__DataTypes : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 0414
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        #pragma warning restore 0414
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is created on first access and then reused, wired to the page's own
        /// Start/EndTagHelperWritingScope. ExecuteAsync here never touches it, so it stays null.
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
    #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(159, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
            BeginContext(187, 415, true);
            // In Kendo templates, #= inserts a value raw and #: HTML-encodes it. For data
            // {EnableInitialValueUsage: true, usedefaultvalue: false, value: "a<b"}, the checkbox
            // gets value="true" and no checked attribute. The wrapper div gets style="display:
            // none;" and the text input gets value="a&lt;b". Visibility follows
            // data.usedefaultvalue, which is a separate field from the one the checkbox carries.
            WriteLiteral(@"<script id=""typeString"" type=""text/x-kendo-template"">
    <div class=""col-3 text-left"">
        <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox"" value=""#=data.EnableInitialValueUsage#""/>
    </div>
    <div class=""inputInitialValue"" #if(!data.usedefaultvalue){#style=""display: none;"" #}#>
        <input type=""text"" name=""InitialValue"" value=""#:data.value#"" />
    </div>
</script>

");
            EndContext();
            BeginContext(624, 417, true);
            // Same inputs and names as typeString; only the script id and whitespace differ. The
            // eight type templates (String, Date, Number, Boolean, DateTime, Time, ManagementRule,
            // Icon) are kept alike by hand, so a change to one must be repeated in the others.
            WriteLiteral(@"<script id=""typeDate"" type=""text/x-kendo-template"">

    <div class=""col-3 text-left"">
        <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox""  value=""#=data.EnableInitialValueUsage#"" />
    </div>
    <div class=""inputInitialValue"" #if(!data.usedefaultvalue){#style=""display: none;"" #}#>
        <input type=""text"" name=""InitialValue"" value=""#:data.value#"" />
    </div>
</script>

");
            EndContext();
            BeginContext(1065, 420, true);
            WriteLiteral(@"<script id=""typeNumber"" type=""text/x-kendo-template"">

    <div class=""col-3 text-left"">
        <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox"" value=""#=data.EnableInitialValueUsage#"" />
    </div>
    <div class=""inputInitialValue"" #if(!data.usedefaultvalue){#style=""display: none;"" #}#>
        <input type=""text"" name=""InitialValue"" value=""#:data.value#"" />
    </div>
</script>


");
            EndContext();
            BeginContext(1510, 417, true);
            WriteLiteral(@"<script id=""typeBoolean"" type=""text/x-kendo-template"">
    <div class=""col-3 text-left"">
        <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox"" value=""#=data.EnableInitialValueUsage#"" />
    </div>
    <div class=""inputInitialValue"" #if(!data.usedefaultvalue){#style=""display: none;"" #}#>
        <input type=""text"" name=""InitialValue"" value=""#:data.value#"" />
    </div>
</script>

");
            EndContext();
            BeginContext(1954, 419, true);
            WriteLiteral(@"<script id=""typeDateTime"" type=""text/x-kendo-template"">
    <div class=""col-3 text-left"">
        <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox""  value=""#=data.EnableInitialValueUsage#"" />
    </div>
    <div class=""inputInitialValue"" #if(!data.usedefaultvalue){#style=""display: none;"" #}#>
        <input type=""text"" name=""InitialValue"" value=""#:data.value#"" />
    </div>
</script>

");
            EndContext();
            BeginContext(2395, 419, true);
            WriteLiteral(@"<script id=""typeTime"" type=""text/x-kendo-template"">

    <div class=""col-3 text-left"">
        <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox""  value=""#=data.EnableInitialValueUsage#"" />
    </div>
    <div class=""inputInitialValue"" #if(!data.usedefaultvalue){#style=""display: none;"" #}#>
        <input type=""text"" name=""InitialValue"" value=""#:data.value#"" />
    </div>

</script>

");
            EndContext();
            BeginContext(2846, 431, true);
            WriteLiteral(@"<script id=""typeManagementRule"" type=""text/x-kendo-template"">


    <div class=""col-3 text-left"">
        <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox""  value=""#=data.EnableInitialValueUsage#"" />
    </div>
    <div class=""inputInitialValue"" #if(!data.usedefaultvalue){#style=""display: none;"" #}#>
        <input type=""text"" name=""InitialValue"" value=""#:data.value#"" />
    </div>

</script>

");
            EndContext();
            BeginContext(3298, 419, true);
            WriteLiteral(@"<script id=""typeIcon"" type=""text/x-kendo-template"">

    <div class=""col-3 text-left"">
        <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox""  value=""#=data.EnableInitialValueUsage#"" />
    </div>
    <div class=""inputInitialValue"" #if(!data.usedefaultvalue){#style=""display: none;"" #}#>
        <input type=""text"" name=""InitialValue"" value=""#:data.value#"" />
    </div>

</script>

");
            EndContext();
            BeginContext(3749, 65, true);
            // The typePredefinedList script tag opens in this write and closes in the next one, so
            // the two calls must stay adjacent and in this order, or the markup between them ends
            // up outside the template.
            WriteLiteral(@"<script id=""typePredefinedList"" type=""text/x-kendo-template"">

");
            EndContext();
            BeginContext(3881, 235, true);
            // This template renders literal label text, not a TranslationProvider label, plus a
            // bare input named SelectedValueListId that the template gives no value.
            WriteLiteral(@"    <div class=""col-6 text-left"">
        <label>
            Listes de valeurs
        </label>
    </div>
    <div class=""col"">
        <input id=""valueListNamesDropDown"" name=""SelectedValueListId"" />
    </div>
</script>

");
            EndContext();
            BeginContext(4236, 299, true);
            // The template expects data to be an array. Each entry's Id becomes an encoded option
            // value and its Label the option text, and a truthy selected marks the option as
            // chosen. For [{Id:1,Label:"Text"},{Id:2,Label:"Date",selected:true}] it renders two
            // options with the second selected. An empty array gives an empty select, which is
            // posted as DataTypeId.
            WriteLiteral(@"<script id=""dataTypes"" type=""text/x-kendo-template"">
    <select class=""dataTypes"" name=""DataTypeId"">
        # for(var i = 0; i< data.length ; i++){#
        <option #if(data[i].selected){# selected #}# value=""#:data[i].Id#"">#: data[i].Label #</option>
        #}#
    </select>
</script>

");
            EndContext();
            BeginContext(4609, 517, true);
            // dataTypesNoEdit takes a single value rather than an array and shows it HTML-encoded
            // inside a label, offering no input to post.
            WriteLiteral(@"<script id=""dataTypesNoEdit"" type=""text/x-kendo-template"">
    <label>#: data#</label>
</script>


<script type=""text/javascript"">
            //function used to display the initial value text box depending on the userInitialValue checkbox
            //function valueChanged()
            //{
            //    if ($('#ckbPrincipal').is("":checked""))
            //        $("".inputPrincipal"").show();
            //    else
            //        $("".inputPrincipal"").hide();
            //}
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are filled by the view activator after construction and before
        /// ExecuteAsync runs; the private setters keep the page's own code from replacing them.
        /// </summary>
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
        /// <summary>
        /// Html is typed to dynamic so it matches the RazorPage&lt;dynamic&gt; base and the model
        /// type it declares.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
