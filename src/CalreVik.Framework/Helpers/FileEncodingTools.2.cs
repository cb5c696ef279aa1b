/*
 * Detects a text encoding from the byte order mark at the start of a file or seekable stream. It
 * returns a caller-chosen fallback when no known mark is present and leaves the stream positioned
 * at its start.
 */
using System;
using System.IO;
using System.Text;

namespace CalreVik.Framework.Helpers
{
    public class FileEncodingTools
    {
        /// <summary>
        /// Determines a text file's encoding by analyzing its byte order mark (BOM).
        /// Returns null when no known BOM is found.
        /// </summary>
        /// <param name="file">The text file to analyze.</param>
        /// <returns>The detected encoding.</returns>
        public Encoding GetEncoding(FileInfo file)
        {
            // The file stream is disposed when this method returns, after detection has rewound
            // it.
            using var fileStream = new FileStream(@file.FullName, FileMode.Open, FileAccess.Read);

            return GetEncoding(fileStream,fallbackValue: null);
        }


        /// <summary>
        /// Gets the encoding.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="fallbackValue">The value returned when no known BOM is found.</param>
        /// <returns></returns>
        public Encoding GetEncoding(Stream stream, Encoding fallbackValue = null)
        {
            try
            {
                // The stream must support seeking, and detection always starts from the first byte
                // whatever the current position.
                stream.Seek(0, SeekOrigin.Begin);

                var bom = new byte[4];
                // Fewer than four bytes may be read, and unread slots stay zero, so an empty or
                // tiny stream matches no mark and yields the fallback.
                stream.Read(bom, 0, 4);

                // Analyze the BOM
                var encoding = fallbackValue;
                if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76)
                {
                    encoding = Encoding.UTF7;
                }
                else if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf)
                {
                    encoding = Encoding.UTF8;
                }
                else if (bom[0] == 0xff && bom[1] == 0xfe)
                {
                    encoding = Encoding.Unicode; //UTF-16LE
                }
                else if (bom[0] == 0xfe && bom[1] == 0xff)
                {
                    encoding = Encoding.BigEndianUnicode; //UTF-16BE
                }
                else if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff)
                {
                    encoding = new UTF32Encoding(true, true); //UTF-32BE
                }

                //rewind the stream to start
                stream.Seek(0, SeekOrigin.Begin);

                return encoding;
            }
            catch (Exception e)
            {
                // Any failure, including an unseekable stream, surfaces as a plain Exception
                // wrapping the cause.
                throw new Exception("Unable to read the stream", e);
            }
        }
    }
}
