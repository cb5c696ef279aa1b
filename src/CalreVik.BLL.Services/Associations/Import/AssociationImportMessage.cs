/*
 * A message about one imported association line. It keeps the raw line text and an optional line
 * number, and hands the level, text and optional altered association to the base class.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.Message;

namespace CalreVik.BLL.Services.Associations.Import;

public class AssociationImportMessage : ObjectImportMessageBase<AssociationInstance>, IFileImportMessage
{
    public string RawLine { get; set; }

    /// <summary>
    /// Nullable, so a message can be raised without a line position.
    /// </summary>
    public int? LineNumber { get; set; }

    public AssociationImportMessage(MessageLevelEnum level, string message, string line, int? lineNumber,
        AssociationInstance alteredAssociation = null) : base(level, message, alteredAssociation)
    {
        LineNumber = lineNumber;
        RawLine = line;
    }
}
