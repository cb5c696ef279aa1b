using System.Collections.Generic;

namespace CalreVik.Connectivity.Api.Dto
{
    /// <summary>
    /// Neither dictionary is initialised here. Both stay null unless the caller or the deserializer
    /// sets them.
    /// </summary>
    public class ConnectivityBaseRequest
    {
        /// <summary>
        /// Paramètres du flux à exécuter
        /// </summary>
        public Dictionary<string, string> ConnectivityParameters{ get; set; }
        
        /// <summary>
        /// Liste des filtres à appliquer à l'exécution du flux.  Ces filtres sont en « AND ».
        /// Si des filtres doivent être en « OR », alors il faut créer un filtre composite.
        /// </summary>
        public Dictionary<string, string> Filters { get; set; }
    }
}
