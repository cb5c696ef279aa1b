using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    /// <summary>
    /// Seeds schedule frequencies.
    /// </summary>
    public interface IScheduleFrequenciesSeedingOperation {

        /// <summary>
        /// Crée ou récupère une frequence.
        /// </summary>
        /// <param name="internalName">Nom interne de la frequence.</param>
        /// <param name="internalDescription">Description interne de la frequence.</param>
        /// <param name="displayOrder">Ordre d'affichage de la frequence.</param>
        /// <returns>Fréquence persistée.</returns>
        ScheduleFrequenciesRecord GetOrCreateScheduleFrequency(string internalName, string internalDescription, int? displayOrder);

        /// <summary>
        /// Recupère la frequence de type Quotidien.
        /// </summary>
        /// <returns>Fréquence de type Quotidien.</returns>
        ScheduleFrequenciesRecord GetDailyFrequency();
    }

}
