using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Bdd
{
    /// <summary>
    /// Service de mapping d'éléments de cartographie -> éléments du moteur de collecte (Bdd)
    /// </summary>
    public interface ICartographyElementBddMapper : ICartographyElementMapper
    {
    }
}
