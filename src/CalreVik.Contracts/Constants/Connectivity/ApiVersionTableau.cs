using System.Collections.Generic;

namespace CalreVik.Contracts.Constants.Connectivity
{
    /// <summary>
    /// Classe contenant la liste des versions de tableau actuellement supportés par la version de l'API Métadata.
    /// Il suffit de rajouter les versions Tableau dans la liste et dans le projet connecteur Tableau de mettre la nouvelle version en supporté.
    /// </summary>
    public static class ApiVersionTableau
    {
        /// <summary>
        /// Kept as text in ascending release order. Compared as strings, "3.10" sorts before "3.6",
        /// so do not sort or compare them that way.
        /// </summary>
        private static List<string> _versions = new List<string>()
        {
            "3.6",
            "3.7",
            "3.8",
            "3.9",
            "3.10",
            "3.11",
            "3.12",
            "3.13",
            "3.14",
            "3.15",
            "3.16",
            "3.17",
            "3.18",
            "3.19",
            "3.20",
            "3.21",
            "3.22"
        };

        /// <summary>
        /// Returns "3.6;3.7;...;3.22", joined with semicolons in list order.
        /// </summary>
        public static string GetAllVersionsInString()
        {
            return string.Join(';', _versions);
        }
    }
}
