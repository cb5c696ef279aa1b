/*
 * An execution message model that also keeps the line number and the raw text of an imported file
 * line.
 */
using CalreVik.Framework.FileSystem.FileImport.Message;

namespace CalreVik.Front.UI.Models.Shared.Messages
{
	public class FileImportMessageModel : ExecutionMessageModel
	{
		public int? LineNumber { get; set; }
		public string RawLine { get; set; }

		/// <summary>
		/// The base Load fills the text, level and time first, and then the file-specific fields
		/// are added.
		/// </summary>
		public void Load(IFileImportMessage fileImportMessage)
		{
			base.Load(fileImportMessage);
			LineNumber = fileImportMessage.LineNumber;
			RawLine = fileImportMessage.RawLine;
		}
	}
}
