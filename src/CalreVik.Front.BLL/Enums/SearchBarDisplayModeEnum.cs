/*
 * Four search bar display modes valued 0 to 3; Light is the default.
 */
namespace CalreVik.Front.BLL.Enums
{
    public enum SearchBarDisplayModeEnum 
    {
        Light,
        Fat,
        FatNoMaxWidth,        
        HintMessageOnly,
    }
}
