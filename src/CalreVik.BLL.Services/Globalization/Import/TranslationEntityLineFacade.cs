/*
 * Wraps one parsed CSV line of an entity translation file and adds the trimmed element id and a
 * way to read it as a number. The debugger display shows the line number, group key, element id,
 * domain and label together.
 */
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Globalization.Formats;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Globalization.Import;

[DebuggerDisplay("{LineNumber} : {TranslationGroupKey}/{TranslationItemElementId}/{Domain} - {TranslationLabel}")]
public class TranslationEntityLineFacade : TranslationLineFacadeBase<TranslationEntityCsvLine>
{
	public TranslationEntityLineFacade(TranslationType translationType, TranslationEntityCsvLine translationFileLine)
		: base(translationType, translationFileLine)
	{
	}

	/// <summary>
	/// Trims the raw CSV value, so an element id of " 42 " is read as "42".
	/// </summary>
	public string TranslationItemElementId => StringTools.SafeTrim(((TranslationEntityCsvLine)TranslationFileLine).TranslationItemElementId);

	/// <summary>
	/// Either returns the parsed value or throws; for example, "42" gives 42, while "12a" throws a
	/// FunctionalException with the InvalidFormat code.
	/// </summary>
	public long? ParseElementId()
	{
		if (!long.TryParse(TranslationItemElementId, out long pk))
		{
			throw new FunctionalException(FunctionalExceptionCodesEnum.InvalidFormat, "Unable to extract element id from element string " + TranslationItemElementId);
		}

		return pk;
	}
}
