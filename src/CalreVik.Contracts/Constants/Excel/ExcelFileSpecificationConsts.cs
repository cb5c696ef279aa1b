/*
 * Length caps for spreadsheet output: cell text holds up to 32767 characters and a sheet name up
 * to 29.
 */
namespace CalreVik.Contracts.Constants.Excel;

public static class ExcelFileSpecificationConsts
{
	public const int CellTextLengthMax = 32767;
	public const int SheetNameLengthMax = 29;
}
