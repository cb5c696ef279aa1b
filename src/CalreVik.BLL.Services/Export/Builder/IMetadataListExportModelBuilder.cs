/*
 * Extends IExportModelBuilder with a Build that turns a list of metadata instances and export
 * parameters into MetadataExport items.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Export.Entities;

namespace CalreVik.BLL.Services.Export.Builder;

public interface IMetadataListExportModelBuilder : IExportModelBuilder
{
    List<MetadataExport> Build(List<MetadataInstance> metadataInstances, ExportParameter exportParameter);
}
