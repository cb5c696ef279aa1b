namespace CalreVik.Contracts.Constants.ValueLists
{
    /// <summary>
    /// The pattern accepts a bracketed, semicolon-separated list of digit runs, like "[12;7]"; it
    /// rejects "[]" and spaces.
    /// </summary>
    public static class ValueListConsts
    {
        // Regex for Predefined lists Field
        public static string RegexPatternForPredefinedListFieldValue = @"^\[[\d]+(;[\d]+)*\]$";
    }
}
