/*
 * Holds one metadata instance for a hierarchy listing: its numeric ID and, as optional strings,
 * its own main label, its parent's label and its domain label, alongside a static NLog logger for
 * the class.
 */
using CalreVik.BLL.Services.Meta.MetadataTypes;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using NLog;
using NLog.Filters;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models.Association;

public class MetadataInstancesHierarchyViewModel
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    public long MetadataInstanceId { get; set; }
    public string? MetadataInstanceMainLabel { get; set; }
    public string? MetadataInstanceParentLabel { get; set; }
    public string? DomainLabel { get; set; }
}
