using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    /// <summary>
    /// Interface de seeding des contextes pour les sessions
    /// </summary>
    public interface ISessionSeedingOperations {

        /// <summary>
        /// Fonction de seeding des sessions
        /// </summary>
        /// <param name="userId">Id de l'utilisateur de la session</param>
        /// <param name="roleIds">Id des rôles associés à la session</param>
        SessionsRecord GetOrCreateSession(long userId, List<long> roleIds);
    }

}
