/*
 * Import message tied to a metadata instance that also records the raw source line and an optional
 * line number.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.Message;

namespace CalreVik.BLL.Services.Meta.Import;

public class MetadataImportMessage : ObjectImportMessageBase<MetadataInstance>, IFileImportMessage
{
    public string RawLine { get; set; }
    public int? LineNumber { get; set; }

    public MetadataImportMessage(MessageLevelEnum level, string message, string line, int? lineNumber, MetadataInstance alteredMetadata = null) : base(level, message, alteredMetadata)
    {
        LineNumber = lineNumber;
        RawLine = line;
    }

    public override string ToString()
    {
        // A null line number shows as empty text after its label.
        return base.ToString() + ", Raw line : " + RawLine + ", line number : " + LineNumber;
    }
}
