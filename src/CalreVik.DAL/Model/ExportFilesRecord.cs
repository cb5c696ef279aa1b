/*
 * Describes one export file row: what was exported and in what context, the search text, file
 * name, language, creating user and time, and a state string, plus navigations to the language and
 * user records.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;

[DebuggerDisplay("ExportFilesRecord Id={ExportFileId}")]
public class ExportFilesRecord : IKeyedEntity
{
    public ExportFilesRecord()
    {
    }

    public long ExportFileId { get; set; }
    public string ExportType { get; set; }
    public string ExportContextKey { get; set; }
    public string ExportEntityKey { get; set; }
    public string FilterTypeKey { get; set; }
    public Nullable<long> OriginEntityId { get; set; }
    public string SearchContent { get; set; }
    public string Filename { get; set; }
    public long LanguageId { get; set; }
    public long CreationUserId { get; set; }
    public DateTime CreationTime { get; set; }
    public string ExportState { get; set; }
    public string DomainIds { get; set; }

    public virtual LanguagesRecord Languages { get; set; }
    public virtual UsersRecord Users { get; set; }

    public bool IsNew => !EntityId.HasValue;

    /// <summary>
    /// Returns null while ExportFileId is still 0, which is what makes IsNew true for an unsaved
    /// export.
    /// </summary>
    public long? EntityId => ExportFileId != default ? ExportFileId : null;
}
