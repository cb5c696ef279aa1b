/*
 * Parses delimited text from a stream into a DataTable with one column per field plus a
 * raw-content column, and one row per logical line. Each physical line is split on the separator.
 * A field that opens a quote without closing it is joined with the following fields, and with
 * following physical lines, until the closing quote appears. Finished fields collect in a list and
 * become a row only when no cell is left open; the first such line creates the columns. A line
 * that throws becomes an empty row with RowError set.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace CalreVik.Framework.FileSystem.FileImport.FlatFile
{
    public class FlatFileToDataTableReaderService : IFileToDataTableReaderService
    {
        private readonly IUITranslationProvider _translationProvider;
        /// <summary>
        /// The translation provider is used only to build the message for a line that throws.
        /// </summary>
        public FlatFileToDataTableReaderService(IUITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        #region readStreamFile

        /// <summary>
        /// Read a StreamFile to extract data into a data table.
        /// </summary>
        /// <param name="stream">stream to read</param>
        /// <param name="parsingSettings"></param>
        /// <param name="encoding">Encoding of the file. If not provided it will be detected by the .Net framework.</param>
        /// <returns>data table of the read file. Can be empty if there is no data.</returns>
        public DataTable ReadStreamToDataTable(Stream stream, FileParsingSettings parsingSettings = null, System.Text.Encoding encoding = null)
        {
            // lineNumber counts logical lines already turned into rows, header included; empty
            // lines and the extra physical lines of a multi-line cell do not advance it.
            int lineNumber = 0;
            int cellInErrorLineNumber = 0;
            // These values persist across physical lines. _lastReadValue holds the finished fields
            // of the current logical line, _currentNotClosedCellContent holds an open cell's text,
            // and _notClosedCellSeparator holds the quote that will close that cell.
            List<string> _lastTemporaryReadCellValue = new List<string>();
            List<string> _lastReadValue = new List<string>();
            bool _isNewLineNumber = true;
            bool _isCellContentInError = false;
            string _currentNotClosedCellContent = string.Empty;
            string _notClosedCellSeparator = string.Empty;

            // Without an explicit encoding, the reader detects one from a byte order mark.
            // Disposing the reader also disposes the caller's stream.
            using (StreamReader streamReader = encoding == null ? new StreamReader(stream, true) : new StreamReader(stream, encoding))
            {
                DataTable dataTableFile = new DataTable();

                while (!streamReader.EndOfStream)
                {
                    // When ImportFile is false only a preview is read. With a header, lineNumber
                    // reaches 4 after the header and three data rows, and the loop stops; without
                    // a header it stops at 3, also after three data rows.
                    if (!parsingSettings.ImportFile)
                    {
                        if (parsingSettings.FirstLineIsHeader)
                        {
                            if (lineNumber > 3)
                                break;
                        }
                        else
                        {
                            if (lineNumber > 2)
                                break;
                        }
                    }

                    // CRLF pairs are hidden behind the &zap& placeholder while lone line feeds
                    // become <br>, and then the pairs are restored.
                    string crLf = Convert.ToChar(13) + Convert.ToString(Convert.ToChar(10));
                    string myLine = streamReader.ReadLine();

                    // Empty lines are skipped without adding a row or advancing lineNumber.
                    if (!String.IsNullOrEmpty(myLine))
                    {
                        myLine = myLine.Replace(crLf, "&zap&");
                        myLine = myLine.Replace(Convert.ToString(Convert.ToChar(10)), "<br>");
                        myLine = myLine.Replace("&zap&", crLf);

                        _lastTemporaryReadCellValue.Clear();
                        // The plain split also cuts through quoted cells that contain the
                        // separator, and the loop below joins those pieces again.
                        _lastTemporaryReadCellValue.AddRange(myLine.Split(Convert.ToChar(parsingSettings.Separator)));
                        try
                        {
                            List<string> lastReadValues = new List<string>();
                            for (int i = 0; i < _lastTemporaryReadCellValue.Count; i++)
                            {
                                string lastReadValue = _lastTemporaryReadCellValue[i];
                                string contentToCheck = lastReadValue;
                                //Remove all the colomn with 2 double quotes
                                //Exemple : [""Contenu""][Next Colomn with the separator char inside] become :[][Next Colomn with the separator char inside]
                                Regex regex = new Regex("((?'Open'\"{2})[^\"{2}]+)((?'Close-Open'\"{2}))");
                                contentToCheck = regex.Replace(lastReadValue, "");
                                string lastReadValueCopy = contentToCheck;

                                // Matching outer single quotes are removed repeatedly, so ''a''
                                // ends as a, while a lone ' is left as it is.
                                while (lastReadValueCopy.StartsWith("'") & lastReadValueCopy.EndsWith("'") & lastReadValueCopy != "'")
                                    lastReadValueCopy = lastReadValueCopy.Substring(1, lastReadValueCopy.Length - 2);

                                //traite les lignes contenant une retour chariot. uniquement valable sur les champs avec guillemets
                                if (_isCellContentInError ||
                                    (contentToCheck.StartsWith("\"") && !contentToCheck.EndsWith("\"")) ||
                                    (contentToCheck == "\"") ||
                                    (lastReadValueCopy.StartsWith("'") & !lastReadValueCopy.EndsWith("'")) ||
                                    (lastReadValueCopy == "'") ||
                                    (lastReadValueCopy.StartsWith("'") & lastReadValueCopy.EndsWith("''") & !lastReadValueCopy.EndsWith("'''")))
                                {
                                    //ICI, c'est l'ajout d'une ligne supplémentaire avec retour chariot
                                    if (!_isCellContentInError)
                                    {
                                        // A cell opens when a field starts with a quote but does
                                        // not end with it, is that quote alone, or, for single
                                        // quotes, ends in exactly two. The raw field is kept, and
                                        // its first character becomes the closing quote to wait
                                        // for.
                                        _currentNotClosedCellContent = lastReadValue;
                                        _isCellContentInError = true;
                                        cellInErrorLineNumber = lineNumber;
                                        _notClosedCellSeparator = lastReadValue.Substring(0, 1);
                                    }
                                    else if (!_isNewLineNumber)
                                    {
                                        // On a continuation line the piece is appended with
                                        // doubled quotes collapsed, joined by a {{@}} marker
                                        // unless the text's last CRLF starts three characters from
                                        // its end. The cell closes once the checked copy ends with
                                        // its opening quote.
                                        if (_currentNotClosedCellContent.LastIndexOf(crLf) != _currentNotClosedCellContent.Length - 3)
                                            _currentNotClosedCellContent = _currentNotClosedCellContent + "{{@}}" + lastReadValue.Replace("\"\"", "\"");
                                        else
                                            _currentNotClosedCellContent += lastReadValue.Replace("\"\"", "\"");
                                        switch (_notClosedCellSeparator)
                                        {
                                            case "\"":
                                                if (contentToCheck.EndsWith(_notClosedCellSeparator))
                                                    _isCellContentInError = false;
                                                break;
                                            case "'":
                                                if (lastReadValueCopy.EndsWith(_notClosedCellSeparator))
                                                    _isCellContentInError = false;
                                                break;
                                        }
                                    }

                                    if (_isCellContentInError)
                                    {
                                        // The rest of this line's fields are appended with the
                                        // separator restored until one ends with the closing
                                        // quote. For 1;"a;b";2, the pieces "a and b" join as
                                        // "a;b". If the fields run out first, the cell stays open
                                        // for the next line.
                                        do
                                        {
                                            i++;
                                            if (i == _lastTemporaryReadCellValue.Count) break;
                                            _currentNotClosedCellContent = _currentNotClosedCellContent + parsingSettings.Separator + _lastTemporaryReadCellValue[i];
                                            if (_lastTemporaryReadCellValue[i].EndsWith(_notClosedCellSeparator))
                                                _isCellContentInError = false;
                                        }
                                        while (!_currentNotClosedCellContent.EndsWith(_notClosedCellSeparator));
                                    }

                                    if (!_isCellContentInError)
                                    {
                                        // A closed cell loses its outer quote pair and has its
                                        // doubled quotes collapsed, so "a;b" is stored as a;b.
                                        if (_currentNotClosedCellContent.StartsWith(_notClosedCellSeparator) && _currentNotClosedCellContent.EndsWith(_notClosedCellSeparator))
                                                                                    _currentNotClosedCellContent = _currentNotClosedCellContent.Substring(1, _currentNotClosedCellContent.Length - 2);

                                        lastReadValues.Add(_currentNotClosedCellContent.Replace("\"\"", "\""));
                                    }
                                }
                                else
                                {
                                    // A field outside an open cell loses one pair of outer single
                                    // quotes, or failing that of double quotes, and doubled quotes
                                    // become single, so "a""b" gives a"b.
                                    if (lastReadValue.StartsWith("'") & lastReadValue.EndsWith("'"))
                                        lastReadValue = lastReadValue.Substring(1, lastReadValue.Length - 2);
                                    else if (lastReadValue.StartsWith("\"") && lastReadValue.EndsWith("\""))
                                        lastReadValue = lastReadValue.Substring(1, lastReadValue.Length - 2);

                                    lastReadValues.Add(lastReadValue.Replace("\"\"", "\""));
                                }

                            }
                            // Finished fields join the pending logical line, and while a cell is
                            // open they wait there for the following physical lines.
                            _lastReadValue.AddRange(lastReadValues);

                            //Ajout des données dans une datatable, en-tête et suivant
                            if (_isCellContentInError)
                                _isNewLineNumber = false;
                            else
                                _isNewLineNumber = true;

                            if (_isNewLineNumber)
                            {
                                // The first complete line defines the columns. With a header and
                                // AutoMapping off, each name is prefixed by its position, so Id
                                // and an empty name at positions 0 and 1 become 0_Id and 1.
                                // Without a header the columns are 0, 1, 2 and so on, and this
                                // line is also stored as data.
                                if (lineNumber == 0)
                                {
                                    for (int i = 0; i < _lastReadValue.Count; i++)
                                    {
                                        if (parsingSettings.FirstLineIsHeader)
                                        {
                                            string columnName = _lastReadValue[i];
                                            if (!parsingSettings.AutoMapping)
                                            {
                                                if (string.IsNullOrEmpty(columnName))
                                                    columnName = i.ToString();
                                                else
                                                    columnName = i.ToString() + "_" + columnName;
                                            }

                                            dataTableFile.Columns.Add(columnName);
                                        }
                                        else
                                            dataTableFile.Columns.Add(i.ToString());
                                    }
                                    // Every table gets a final column named by
                                    // RawContentColumnName that holds the unquoted values joined
                                    // by the separator; for 1;"a;b";2 it holds 1;a;b;2.
                                    dataTableFile.Columns.Add(RawContentColumnName);

                                    if (!parsingSettings.FirstLineIsHeader)
                                    {
                                        var newRow = dataTableFile.NewRow();
                                        for (int i = 0; i < _lastReadValue.Count; i++)
                                            newRow[i] = _lastReadValue[i];
                                        newRow[RawContentColumnName] = string.Join(Convert.ToString(parsingSettings.Separator), _lastReadValue.ToArray());
                                        dataTableFile.Rows.Add(newRow);
                                    }

                                    lineNumber++;
                                }
                                else
                                {
                                    // Values fill columns by position, and missing values leave
                                    // cells empty. With n header fields there are n+1 columns, so
                                    // one extra value lands in the raw column and is overwritten
                                    // below, while a second extra value makes the indexer throw.
                                    var newRow = dataTableFile.NewRow();
                                    for (int i = 0; i < _lastReadValue.Count; i++)
                                        newRow[i] = _lastReadValue[i];

                                    newRow[RawContentColumnName] = string.Join(Convert.ToString(parsingSettings.Separator), _lastReadValue.ToArray());
                                    dataTableFile.Rows.Add(newRow);
                                    lineNumber++;
                                }
                                _lastReadValue.Clear();
                            }
                            else if (!_isCellContentInError)
                            {
                                Logger.Error("A la ligne n°" + lineNumber + ", des champs ne sont pas renseignés. La ligne n'a pas été traitée.");
                                _isNewLineNumber = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The pending values are dropped and an empty row carries the
                            // translated message with lineNumber and the exception text;
                            // lineNumber does not advance.
                            _lastReadValue.Clear();
                            var newRow = dataTableFile.NewRow();
                            string errorMessage = string.Format(_translationProvider.GetLabel("Metadata.Import.Errors", "CriticalErrorDecodingFile", null), lineNumber, ex.Message);
                            newRow.RowError = errorMessage;
                            dataTableFile.Rows.Add(newRow);
                            Logger.Warn(errorMessage, ex.StackTrace);
                        }
                    }
                }
                // If the stream ends with a cell still open, one empty row is appended and an
                // error is logged, and the pending values are not written.
                if (_isCellContentInError)
                {
                    List<string> errors = new List<string>();
                    errors.Add("A la ligne n°" + cellInErrorLineNumber + ", la cellule n°" + (_lastReadValue.Count + 1) + " commencant par " + _notClosedCellSeparator + " n'est jamais fermée.");
                    DataRow newRow = dataTableFile.NewRow();
                    dataTableFile.Rows.Add(newRow);
                    Logger.Error("La ligne n°" + lineNumber + " est en erreur.");
                }
                return dataTableFile;
            }
        }
        #endregion

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// This name identifies the raw-content column in every returned table.
        /// </summary>
        public static string RawContentColumnName = "InternalRawLineContent";

    }
}
