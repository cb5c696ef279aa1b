/*
 * Builds one log file grid row from a disk file. Load copies the file's name, directory, times and
 * size, and also formats the size for the given culture.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.Types;
using System;
using System.Globalization;
using System.Net;

namespace CalreVik.Front.UI.Areas.Administration.Models.Logs
{
	public class LogFileGridViewModel
	{
		private readonly IUITranslationProvider _translationProvider;

		public LogFileGridViewModel(
			IUITranslationProvider translationProvider)
		{
			_translationProvider = translationProvider;
		}
		
		public void Load(
			IDiskFile file,
			CultureInfo culture)
		{
			Name = file.Name;
			Directory = file.Directory.FullName;
			LastWriteTime = file.LastWriteTime;
			CreationTime = file.CreationTime;
			LengthFormatted = file.GetFormattedLength(culture);
			// A null length is stored as 0.
			Length = file.Length.GetValueOrDefault();
			// The full path is URL-encoded so it can be passed as a query value; for example,
			// C:\logs\a.log becomes C%3A%5Clogs%5Ca.log.
			FullNameUrl = WebUtility.UrlEncode(file.FullName);
		}
				
		public long Length { get; set; }		
		public string LengthFormatted { get; set; }		
		public string Name { get; private set; }		
		public string Directory { get; private set; }		
		public string FullNameUrl { get; private set; }		
		public DateTime? LastWriteTime { get; private set; }		
		public DateTime? CreationTime { get; private set; }		
	}
}
