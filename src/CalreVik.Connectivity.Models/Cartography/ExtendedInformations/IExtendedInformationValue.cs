/*
 * Wraps one untyped, possibly null value. Redeclaring ToString adds no demand, because object's
 * ToString already satisfies it.
 */
namespace CalreVik.Connectivity.Models.Cartography.ExtendedInformations
{ 
    public interface IExtendedInformationValue
    {
        #region Properties

        object? Value { get; set; }

        #endregion
        
        #region Methods

        string ToString();

        #endregion
        
    }
}
