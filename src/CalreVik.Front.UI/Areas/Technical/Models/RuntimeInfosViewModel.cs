using System.Collections.Generic;
using System.Linq;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Technical.Models;

public class RuntimeInfosViewModel : CalreVikViewModelBase
{
    public Dictionary<string, string> Informations { get; set; }

    public RuntimeInfosViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
    {
        Informations = new Dictionary<string, string>();
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when info is already a key, so every label must be
    /// unique.
    /// </summary>
    public void Add(string info, string value)
    {
        this.Informations.Add(info, value);
    }

    /// <summary>
    /// Each empty line takes a blank key one space longer than the one before ("", " ", ...), so
    /// the keys stay unique.
    /// </summary>
    public void AddEmptyLine()
    {
        this.Add(new string(' ', this.Informations.Keys.Count(string.IsNullOrWhiteSpace)), "");
    }
}
