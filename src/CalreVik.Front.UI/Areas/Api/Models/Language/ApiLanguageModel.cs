/*
 * Plain API model for a language: nullable id, default flag, native name and ISO code, with no
 * loading logic.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Front.UI.Areas.Api.Models.Domain;

namespace CalreVik.Front.UI.Areas.Api.Models.Language
{
	public class ApiLanguageModel
	{
		public long? Id { get; set; }
		public bool IsDefault { get; set; }
		public string NativeName { get; set; }
		public string Iso { get; set; }
	}
}
