/*
 * Extends IExportService with settable options: a metadata type, a list of parent types, role ids
 * and a create-parent flag.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.FileSystem.FileExport.Service;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.Export
{
    public interface IMetadataCsvTemplateExportService : IExportService
    {
        MetadataType MetadataType { get; set; }
        List<MetadataType> Parents { get; set; }
        IEnumerable<long> Roles { get; set; }
        bool CreateParentOption { get; set; }
    }
}
