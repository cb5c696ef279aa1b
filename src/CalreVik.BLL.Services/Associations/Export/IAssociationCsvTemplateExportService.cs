/*
 * Extends IExportService with settable inputs for an association CSV template: the association
 * definition, parent metadata types, ancestries as lists of types keyed by a long, and roles as a
 * sequence of longs.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.FileSystem.FileExport.Service;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.Export
{
    public interface IAssociationCsvTemplateExportService : IExportService
    {
        AssociationDefinition AssociationDefinition { get; set; }
        List<MetadataType> Parents { get; set; }
        Dictionary<long, List<MetadataType>> ElementAncestries { get; set; }
        IEnumerable<long> Roles { get; set; }
    }
}
