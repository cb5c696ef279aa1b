using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Etl
{
    /// <summary>
    /// Service de mapping d'éléments de cartographie -> éléments du moteur de collecte (SqlEtl)
    /// </summary>
    public interface ICartographyElementEtlMapper : ICartographyElementMapper
    {
    }
}
