using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;

namespace CalreVik.Connectivity.Core
{
    /// <summary>
    /// Interface de base décrivant ce qu'un connecteur doit fournir.
    /// </summary>
    public interface IConnectivityConnector
    {
        /// <summary>
        /// Permet de tester la connection avec l'origine de donnees du connecteur.
        /// </summary>
        IConnectionResult TestConnection();

        /// <summary>
        /// Permet de découvrir (récupérer la cartographie) l'origine de données du connecteur.
        /// </summary>
        ICartographyResult Discover();

        /// <summary>
        /// Permet d'enrichir le résultat d'un Discover avec une autre source de données
        /// </summary>
        /// <param name="identifiant">Identifiant de l'élément que l'on veut développer</param>
        ICartographyResult ExtendDiscover(string identifiant);

        /// <summary>
        /// Permet d'extraire la partie d'une cartographie complete en rapport avec un élément donné.
        /// </summary>
        /// <param name="targetName">Le nom de l'élément à Traverse.</param>
        /// <param name="stepsHistoryId">l'id du processingHistory</param>
        /// <param name="connectivityfilters">Les filtres pour la connectivité</param>
        /// <param name="cancellationToken">Token de l'annulation</param>
        ICartographyResult Traverse(string targetName, Guid? stepsHistoryId = null, Dictionary<string,string> connectivityfilters = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// complete un TraverseResult avec une autre source de donnée
        /// </summary>
        /// <param name="traverseResult">Une cartographie complete.</param>
        /// <param name="stepsHistoryId">l'id du processingHistory</param>
        /// <param name="cancellationToken">Token de l'annulation</param>
        ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null);

    }
}
