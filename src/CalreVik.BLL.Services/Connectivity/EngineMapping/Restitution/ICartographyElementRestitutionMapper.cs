using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Restitution
{
    /// <summary>
    /// Service de mapping d'éléments de cartographie -> éléments du moteur de collecte (Restitution)
    /// </summary>
    public interface ICartographyElementRestitutionMapper : ICartographyElementMapper
    {
    }
}
