using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    /// <summary>
    /// Seeds impact analyses attached to a metadata record.
    /// </summary>
    public interface IImpactAnalysisSeedingOperations {

        /// <summary>
        /// MEthode recupérant ou créant une analyse d'impact.
        /// </summary>
        /// <param name="decription">Texte descriptif des impacts.</param>
        /// <param name="metadataId">Identifiant de la métadata impactée</param>
        /// <param name="publish">Précise si les informations doivent être publiés à l'extérieur de l'application ou non.</param>
        /// <param name="userId">Utilisateur ayant fait l'analyse</param>
        ImpactAnalysisRecord GetOrCreateImpactAnalyis(string decription, long metadataId, bool publish, long userId);

    }

}
