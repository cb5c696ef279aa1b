/*
 * Holds a multi-character separator token.
 */
namespace CalreVik.Contracts.Constants.Technical;

public class TechnicalConsts
{
    #region Public Const

    /// <summary>
    /// Because it is several characters long, splitting on it needs the string overload of Split:
    /// "A$_SEP_$B" splits into "A" and "B", and any part that contains the token splits further.
    /// </summary>
    public const string Separator = "$_SEP_$";

    #endregion
}
