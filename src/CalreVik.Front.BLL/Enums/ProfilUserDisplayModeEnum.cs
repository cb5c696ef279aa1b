/*
 * Defines two profile display modes with fixed integer values 0 and 1.
 */
namespace CalreVik.Front.BLL.Enums
{
    public enum ProfilUserDisplayModeEnum
    {
        /// <summary>
        /// Zero, so an uninitialized value of this enum equals Myself.
        /// </summary>
        Myself = 0,
        Card = 1,
    }
}
