/*
 * Converts export file records from the data layer into ExportFile business entities and back. The
 * record keeps ExportType and ExportState as text and DomainIds as one comma-separated string.
 * MapToInstance parses these values and ReverseMapToInstance formats them again. Map builds each
 * entity with the language service, and ReverseMap starts from an empty record.
 */
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Export;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Export;

public class ExportFilesRecordDALToBLLMapper: BaseMapper<ExportFilesRecord, ExportFile>
{
    private readonly ILanguageService _languageService;
    
    public ExportFilesRecordDALToBLLMapper(ILanguageService languageService)
    {
        _languageService   = languageService;
    }

    public override ExportFile Map(ExportFilesRecord source)
    {
        var target = new ExportFile(_languageService);

        MapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(ExportFilesRecord source, ExportFile target)
    {
        target.Id = source.ExportFileId;
        // The result of TryParse is ignored. Text that names no enum member leaves exportType at
        // the enum's default (zero) value instead of throwing.
        Enum.TryParse(source.ExportType, out ExportTypeEnum exportType);
        target.ExportType = exportType;

        target.ExportContextKey = source.ExportContextKey;
        target.ExportEntityKey  = source.ExportEntityKey;
        target.FilterTypeKey    = source.FilterTypeKey;
        target.OriginEntityId   = source.OriginEntityId;
        target.SearchContent    = source.SearchContent;
        target.Filename         = source.Filename;
        target.LanguageId       = source.LanguageId;
        target.CreationUserId   = source.CreationUserId;
        target.CreationTime     = source.CreationTime;
        Enum.TryParse(source.ExportState, out ExportStateEnum exportState);
        target.ExportState      = exportState;
        // Null or empty text gives null, not an empty list. Otherwise "3,17" becomes [3, 17].
        // long.Parse throws on any part that is not a number, such as the empty part that a
        // trailing comma leaves.
        target.DomainIds = source.DomainIds is { Length: > 0 }
            ? source
                .DomainIds
                .Split(",")
                .Select(long.Parse)
                .ToList()
            : null;
    }

    public override ExportFilesRecord ReverseMap(ExportFile source)
    {
        ExportFilesRecord target = new ExportFilesRecord();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void ReverseMapToInstance(ExportFile source, ExportFilesRecord target)
    {
        // Nullable ids are copied only when they are set. On a new record from ReverseMap, unset
        // ids keep the record's defaults.
        if (source.Id != null)
        {
            target.ExportFileId      = source.Id.Value;
        }
        if (source.LanguageId != null)
        {
            target.LanguageId        = source.LanguageId.Value;
        }
        if (source.CreationUserId != null)
        {
            target.CreationUserId        = source.CreationUserId.Value;
        }
        target.ExportType        = source.ExportType.ToString();
        target.ExportContextKey  = source.ExportContextKey;
        target.ExportEntityKey   = source.ExportEntityKey;
        target.FilterTypeKey     = source.FilterTypeKey;
        // A zero OriginEntityId means there is no origin entity and is stored as null.
        target.OriginEntityId    = source.OriginEntityId == 0 ? null : source.OriginEntityId;
        target.SearchContent     = source.SearchContent;
        target.Filename          = source.Filename;
        // A missing creation time is stamped with the current UTC time. The same value is written
        // back to the source, so the caller's entity and the record carry the same time.
        source.CreationTime      = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        target.ExportState       = source.ExportState.ToString();
        // A null or empty list is stored as null. [3, 17] becomes "3,17", the form that
        // MapToInstance splits again.
        target.DomainIds = source.DomainIds != null && source.DomainIds.Any()
            ? string.Join(',', source.DomainIds)
            : null;
    }
}
