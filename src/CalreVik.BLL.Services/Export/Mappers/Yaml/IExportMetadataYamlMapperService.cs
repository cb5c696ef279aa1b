/*
 * Declares one call that renders an OssieSemanticLayer as a YAML string.
 */
using CalreVik.BLL.Services.Export.Entities.Yaml;

namespace CalreVik.BLL.Services.Export.Mappers.Yaml;

public interface IExportMetadataYamlMapperService
{
    string MapToYamlContent(OssieSemanticLayer semanticLayer);
}
