/*
 * Extends IExportModelBuilder with a Build that turns one metadata instance, not a list, into an
 * OssieSemanticLayer.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Entities.Yaml;

namespace CalreVik.BLL.Services.Export.Builder;

public interface IOssieExportModelBuilder: IExportModelBuilder
{
    OssieSemanticLayer Build(MetadataInstance metadataInstance, ExportParameter exportParameter);
}
