/*
 * A technical exception for file-system failures that carries either a file path or a file-system
 * element and adds the file's name to its message. Each public constructor sets one of the two and
 * passes the message and inner exception to the base with the FileSystem code.
 */
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.FileSystem.Types;
using System;
using System.Runtime.Serialization;

namespace CalreVik.Framework.FileSystem.Exceptions
{
    [Serializable]
    public class FileSystemException : TechnicalException
    {
        protected readonly IFileSystemElement FileSystemElement;
        protected readonly string FilePath;

        public FileSystemException(string filePath, string message, Exception innerException = null) : this(message, innerException)
        {
            FilePath = filePath;
        }

        public FileSystemException(IFileSystemElement fileSystemElement, string message, Exception innerException = null) : this(message, innerException)
        {
            FileSystemElement = fileSystemElement;
        }

        private FileSystemException(string message, Exception innerException = null) : base(TechnicalExceptionCodesEnum.FileSystem, message, innerException)
        {
        }

        public override string Message
        {
            get
            {
                // The element takes precedence over the path, and with neither the base message is
                // returned unchanged; for example, "Read failed" with path out/a.txt becomes Read
                // failed for file "out/a.txt".
                string message = base.Message ?? "";
                if (FileSystemElement != null)
                    message += $" for file \"{FileSystemElement?.FullName}\"";
                else if (FilePath != null)
                    message += $" for file \"{FilePath}\"";
                return message;
            }
        }

        [Obsolete(DiagnosticId = "SYSLIB0051")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));

            // Only the element's FullName string is serialized, not the element itself.
            info.AddValue(nameof(FileSystemElement), FileSystemElement?.FullName);
            info.AddValue(nameof(FilePath), FilePath);

            base.GetObjectData(info, context);
        }
    }
}
