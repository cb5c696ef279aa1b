using FileHelpers;
using FileHelpers.Events;

namespace CalreVik.Framework.FileSystem.FileImport.FlatFile
{
    /// <summary>
    /// A FileHelper generated CSV line record that provides just those items that are important to be used when importing a file into the system.
    /// </summary>
    public abstract class FlatFileLine : INotifyRead, IFlatFileLine
    {
        /// <summary>
        /// FieldHidden keeps these members out of FileHelpers' column mapping, so they do not
        /// consume fields of the record.
        /// </summary>
        [FieldHidden]
        public int? LineNumber { get; private set; }

        [FieldHidden]
        public string RawLine { get; private set; }

        /// <summary>
        /// LineNumber is the number FileHelpers reports. A header line, if present, is the first
        /// line.
        /// </summary>
        [FieldHidden]
        public bool IsFirstLine => LineNumber == 1;

        /// <summary>
        /// Subclasses override this when the first line is data rather than a header.
        /// </summary>
        [FieldHidden]
        public virtual bool IsDataLine => !IsFirstLine;

        /// <summary>
        /// FileHelpers calls this before each record is parsed. It captures the record's position
        /// and the untouched raw text for error messages.
        /// </summary>
        public virtual void BeforeRead(BeforeReadEventArgs e)
        {
            LineNumber = e.LineNumber; RawLine = e.RecordLine;
        }

        public virtual void AfterRead(AfterReadEventArgs e)
        {
            // No action after reading required
        }
    }
}
