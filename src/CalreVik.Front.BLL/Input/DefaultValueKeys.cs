/*
 * Holds string constants for input handling: a default password string and the text and value key
 * names used with select-list items.
 */
namespace CalreVik.Front.BLL.Input
{
    public class DefaultValueKeys
    {        
        public const string Password = "MockPassword";
        
        public const string SelectListItemText = "Text";
        public const string SelectListItemValue = "Value";        
    }
}
