/*
 * Converts export file entities to and from their DTO. Map and ReverseMap create the target and
 * delegate to the in-place methods. Enums travel as their member names, and the domain id list
 * travels as one comma-separated string. ReverseMap builds the entity with the mapper's language
 * service.
 */
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Export;
using CalreVik.Framework.Export;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Export;

public class ExportFileBLLToDTOMapper : BaseMapper<ExportFile, ExportFileDTO>
{
    private readonly ILanguageService _languageService;
        
    public ExportFileBLLToDTOMapper(ILanguageService languageService)
    {
        _languageService = languageService;
    }
    
    public override ExportFileDTO Map(ExportFile source)
    {
        ExportFileDTO lResult = new();

        this.MapToInstance(source, lResult);
    
        return lResult;
    }

    public override void MapToInstance(ExportFile source, ExportFileDTO target)
    {
        target.Id = source.Id;
        // ToString writes the member name, and ReverseMapToInstance parses that name back.
        target.ExportType = source.ExportType.ToString();
        target.ExportContextKey = source.ExportContextKey;
        target.ExportEntityKey = source.ExportEntityKey;
        target.FilterTypeKey = source.FilterTypeKey;
        target.OriginEntityId = source.OriginEntityId;
        target.SearchContent = source.SearchContent;
        target.Filename = source.Filename;
        target.LanguageId = source.LanguageId;
        target.CreationUserId = source.CreationUserId;
        target.CreationTime = source.CreationTime;
        target.ExportState = source.ExportState.ToString();
        // Ids are joined without spaces, so [3, 17] becomes "3,17". A null or empty list becomes
        // null, not an empty string.
        target.DomainIds = source.DomainIds != null && source.DomainIds.Any() ? string.Join(',', source.DomainIds) : null;
    }

    public override ExportFile ReverseMap(ExportFileDTO source)
    {
        ExportFile lExportFile = new(_languageService);

        this.ReverseMapToInstance(source, lExportFile);
        
        return lExportFile;
    }

    public override void ReverseMapToInstance(ExportFileDTO source, ExportFile target)
    {
        target.Id = source.Id;
        // The TryParse result is not checked, so an unrecognised name leaves the enum's default
        // (zero) value in the entity.
        Enum.TryParse(source.ExportType, out ExportTypeEnum lExportTypeEnumParseResult);
        target.ExportType = lExportTypeEnumParseResult;
        target.ExportContextKey = source.ExportContextKey;
        target.ExportEntityKey = source.ExportEntityKey;
        target.FilterTypeKey = source.FilterTypeKey;
        target.OriginEntityId = source.OriginEntityId;
        target.SearchContent = source.SearchContent;
        target.Filename = source.Filename;
        target.LanguageId = source.LanguageId;
        target.CreationUserId = source.CreationUserId;
        target.CreationTime = source.CreationTime;
        // Same handling as the export type: an unknown state name yields the default
        // ExportStateEnum value.
        Enum.TryParse(source.ExportState, out ExportStateEnum lExportStateEnumParseResult);
        target.ExportState = lExportStateEnumParseResult;
        // Reverses the join above, so "3,17" becomes [3, 17]. A null or empty string gives null,
        // and any piece that is not a valid long makes long.Parse throw.
        target.DomainIds = source.DomainIds != null && source.DomainIds.Any() ? source.DomainIds.Split(",").Select(long.Parse).ToList() : null;
    }

}
