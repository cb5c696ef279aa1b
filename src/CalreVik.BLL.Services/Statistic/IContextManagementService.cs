/*
 * Declares lookup of a statistic Context by its internal name and a listing of view contexts.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Services.Globalization.Attributes;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Statistic;

/// <summary>
/// Service to manage context
/// </summary>
public interface IContextManagementService
{
    Context GetContextByName(string internalName);
    List<Context> GetViewContexts();
}
