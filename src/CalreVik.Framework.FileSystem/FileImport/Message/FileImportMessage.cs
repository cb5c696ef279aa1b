/*
 * An ExecutionMessage that can point at the flat-file line it concerns, and exposes that line's
 * number and raw text.
 */
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using System.Diagnostics;

namespace CalreVik.Framework.FileSystem.FileImport.Message
{
    [DebuggerDisplay("{MessageTime} : {MessageLevel} {Message}")]
    public class FileImportMessage : ExecutionMessage, IFileImportMessage
    {
        public FileImportMessage(MessageLevelEnum level, string message) : base(level, message)
        {
        }

        public FileImportMessage(MessageLevelEnum level, string message, IFlatFileLine associatedLine) : this(level, message)
        {
            AssociatedLine = associatedLine;
        }

        /// <summary>
        /// Both LineNumber and RawLine are null when the message has no associated line.
        /// </summary>
        public int? LineNumber => AssociatedLine?.LineNumber;
        public string RawLine => AssociatedLine?.RawLine;
        public IFlatFileLine AssociatedLine { get; }

        public override string ToString()
        {
            // Without a line, both values print as empty text, giving ", Raw line : , line number
            // : ".
            return base.ToString() + ", Raw line : " + RawLine +
                   ", line number : " + LineNumber.ToString();
        }
    }
}
