#pragma checksum "/Views/_ViewImports.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "4c0daf3e1ec9e02e4ea6a0703b782024ce2fc0fd"
namespace AspNetCore
{
    #line hidden
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
}
#pragma warning restore 1591
