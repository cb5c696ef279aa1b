/*
 * Gives an element's parse status, and NoError is the zero value, so default-initialized fields
 * read as no error.
 */
namespace CalreVik.Connectivity.Common.Enums
{
	public enum CartographyElementErrorEnum
	{
		NoError,
		ParsingError,
	}
}
