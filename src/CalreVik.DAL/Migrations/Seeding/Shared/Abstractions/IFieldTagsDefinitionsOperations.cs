using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    /// <summary>
    /// Operations de sauvegarde FielTagsDefinitions
    /// </summary>
    public interface IFieldTagsDefinitionsOperations {

        /// <summary>
        /// Recupere ou cree une definition de tag de champ.
        /// </summary>
        /// <param name="internalName">Non interne de la definition</param>
        /// <param name="internalDescription">Description interne de la definition</param>
        /// <param name="displayOrder">Ordre d'affichage de la defintion dans la liste des tags de champs disponibles pour un type de metadata</param>
        /// <param name="dataTypes">Liste des types de donnees pour lesquel la definition de tag de champ est valide</param>
        FieldTagsDefinitionsRecord GetOrCreateFieldTagsDefinitions(string internalName, string internalDescription, int? displayOrder = null, bool calculated = true, IList<DataTypesRecord> dataTypes = null);

        /// <summary>
        /// Recupere une definition de tag de champ.
        /// </summary>
        /// <param name="internalName">Non interne de la definition</param>
        FieldTagsDefinitionsRecord GetFieldTagsDefinitions(string internalName);

    }

}
