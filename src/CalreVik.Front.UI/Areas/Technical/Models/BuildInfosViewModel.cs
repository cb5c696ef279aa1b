/*
 * Carries build details for a technical page: AssemblyInfos collects one text entry per assembly
 * and Executing holds a separate string.
 */
using System.Collections.Generic;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Technical.Models;

public class BuildInfosViewModel : CalreVikViewModelBase
{
    public BuildInfosViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
    {
        AssembliesInfos = new List<string>();
    }

    public IEnumerable<string> AssembliesInfos { get; set; }
    public string Executing { get; set; }

    /// <summary>
    /// Casts to List&lt;string&gt;, so it throws InvalidCastException if AssembliesInfos was set to
    /// another collection type.
    /// </summary>
    public void AddAssemblyInfo(string assemblyDetails)
    {
        ((List<string>)AssembliesInfos).Add(assemblyDetails);
    }
}
