/*
 * Holds one string key with its string value; both start null.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.Schedule
{
    public class DynamicParameterElementViewModel
    {
        public string Value { get; set; }

        public string Key { get; set; }
    }
}
