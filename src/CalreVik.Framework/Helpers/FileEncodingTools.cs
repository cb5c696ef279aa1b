/*
 * Guesses a text encoding from the byte-order mark in the first four bytes of a stream and leaves
 * the stream rewound to its start. The file overload opens the file read-only, passes it to the
 * stream overload and closes the file afterwards.
 */
using System.IO;
using System.Text;

namespace CalreVik.Framework.Helpers
{
    /// <summary>
    ///     Helper for encoding
    /// </summary>
    public class FileEncodingTools
    {
        /// <summary>
        ///     Get the encoding of a file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public Encoding GetEncoding(System.IO.FileInfo file)
        {
            using (var stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
            {
                return GetEncoding(stream);
            }
        }

        /// <summary>
        ///     Get the encoding of a file stream
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="fallbackValue"></param>
        /// <returns></returns>
        public Encoding GetEncoding(Stream stream, Encoding fallbackValue = null)
        {
            try
            {
                // Reading starts at offset 0 whatever the current position, so the stream must be
                // seekable. A failure here is wrapped below.
                stream.Seek(0, SeekOrigin.Begin);
                var bom = new byte[4];
                // A stream shorter than four bytes leaves the unread slots at zero, so only marks
                // that fit in the bytes actually read can match.
                stream.Read(bom, 0, 4);
                // If no mark is recognised, the caller's fallback is returned, which is null by
                // default.
                Encoding result = fallbackValue;
                // Analyze the BOM
                if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76)
                {
                    result = Encoding.UTF7;
                }
                else
                {
                    if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf)
                    {
                        result = Encoding.UTF8;
                    }
                    else
                    {
                        if (bom[0] == 0xff && bom[1] == 0xfe)
                        {
                            result = Encoding.Unicode;
                        } //UTF-16LE
                        else
                        {
                            if (bom[0] == 0xfe && bom[1] == 0xff)
                            {
                                result = Encoding.BigEndianUnicode;
                            } //UTF-16BE
                            else
                            {
                                if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff)
                                {
                                    result = Encoding.UTF32;
                                }
                            }
                        }
                    }
                }
                // Rewinding again lets the caller read the content from the start, mark included.
                stream.Seek(0, SeekOrigin.Begin);
                return result;
            }
            catch (Exception ex)
            {
                // Any error from seeking or reading surfaces as a general Exception with the cause
                // inside.
                throw new Exception("Unable to read the stream", ex);
            }
        }
    }
}
