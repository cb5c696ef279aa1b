/*
 * Context goes in through SetContext with parameters and a metadata type id. GenerateFile returns
 * nothing, so its output is not handed back to the caller.
 */
using CalreVik.BLL.Services.Export.Entities;

namespace CalreVik.BLL.Services.Export.Mappers;

public interface IExportMetadataCsvMapperService
{
    void SetContext(ExportParameter parameters, long metadataTypeId);
    
    void GenerateFile(List<MetadataExport> metadataExports);
}
