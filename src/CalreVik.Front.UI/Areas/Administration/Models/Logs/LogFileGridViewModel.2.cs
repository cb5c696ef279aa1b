/*
 * Grid row describing one log file on disk. `Load` copies the name, directory, timestamps and size
 * from an `IDiskFile`.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.Administration.Models.Logs
{
	public class LogFileGridViewModel
	{
		private readonly IUITranslationProvider _translationProvider;
		
		public LogFileGridViewModel(IUITranslationProvider translationProvider)
		{
			_translationProvider         = translationProvider;
		}
		
		public void Load(IDiskFile file, System.Globalization.CultureInfo culture)
		{
			Name              = file.Name;
			Directory         = file.Directory.FullName;
			LastWriteTime     = file.LastWriteTime;
			CreationTime      = file.CreationTime;
			LengthFormatted   = file.GetFormattedLength(culture);
			// A missing length becomes 0, while `LengthFormatted` comes from the file itself for
			// the given culture.
			Length            = file.Length.GetValueOrDefault();
			// The full path is URL-encoded so it can go into a link. `WebUtility.UrlEncode` turns
			// C:\logs\a b.txt into C%3A%5Clogs%5Ca+b.txt.
			FullNameUrl       = WebUtility.UrlEncode(file.FullName);
		}
		public long Length { get; set; }
		public string LengthFormatted { get; set; }
		/// <summary>
		/// These setters are private, so only `Load` fills them.
		/// </summary>
		public string Name { get; private set; }
		public string Directory { get; private set; }
		public string FullNameUrl { get; private set; }
		public DateTime? LastWriteTime { get; private set; }
		public DateTime? CreationTime { get; private set; }
	}
}
