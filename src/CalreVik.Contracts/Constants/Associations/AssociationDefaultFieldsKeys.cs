namespace CalreVik.Contracts.Constants.Associations
{
    /// <summary>
    /// Classe de référence des identifiants des associations par défaut.
    /// </summary>
    public class AssociationDefaultFieldsKeys
    {
        /// <summary>
        /// Nom de l'association par défaut
        /// </summary>
        public const string NameName = "Name"; 

        /// <summary>
        /// Description de l'association par défaut 
        /// </summary>
        public const string NameDescription = "Association name";

        /// <summary>
        /// Nom de l'association par défaut en Français
        /// </summary>
        public const string NameFrenchName = "Nom";

        /// <summary>
        /// Description de l'association par défaut en Français 
        /// </summary>
        public const string NameFrenchDescription = "Nom de l'association";

        /// <summary>
        /// Nom de l'association par défaut
        /// </summary>
        public const string DescriptionName = "Description";

        /// <summary>
        /// Description de l'association par défaut
        /// </summary>
        public const string DescriptionDescription = "Association description";

        /// <summary>
        /// Nom de l'association par défaut en Français
        /// </summary>
        public const string DescriptionFrenchName = "Description";

        /// <summary>
        /// Description de l'association par défaut en Français
        /// </summary>
        public const string DescriptionFrenchDescription = "Description de l'association";

        /// <summary>
        /// Nom de l'association par défaut
        /// </summary>
        public const string CreationDateName = "Creation date";

        /// <summary>
        /// Description de l'association par défaut
        /// </summary>
        public const string CreationDateDescription = "Association creation date";

        /// <summary>
        /// Nom de l'association par défaut en Français
        /// </summary>
        public const string CreationDateFrenchName = "Date de création";

        /// <summary>
        /// Description de l'association par défaut en Français
        /// </summary>
        public const string CreationDateFrenchDescription = "Date de création de l'association";

        /// <summary>
        /// Nom de l'association par défaut
        /// </summary>
        public const string CreationUserName = "Creation user";

        /// <summary>
        /// Description de l'association par défaut
        /// </summary>
        public const string CreationUserDescription = "Association creation user";

        /// <summary>
        /// Nom de l'association par défaut en Français
        /// </summary>
        public const string CreationUserFrenchName = "Auteur de création";

        /// <summary>
        /// Description de l'association par défaut en Français
        /// </summary>
        public const string CreationUserFrenchDescription = "Auteur de création de l'association";

        /// <summary>
        /// Nom de l'association par défaut
        /// </summary>
        public const string UpdateDateName = "update date";

        /// <summary>
        /// Description de l'association par défaut
        /// </summary>
        public const string UpdateDateDescription = "Association update date";

        /// <summary>
        /// Nom de l'association par défaut en Français
        /// </summary>
        public const string UpdateDateFrenchName = "date de modification";

        /// <summary>
        /// Description de l'association par défaut en Français
        /// </summary>
        public const string UpdateDateFrenchDescription = "date de modification de l'association";

        /// <summary>
        /// Nom de l'association par défaut
        /// </summary>
        public const string UpdateUserName = "Update user";

        /// <summary>
        /// Description de l'association par défaut
        /// </summary>
        public const string UpdateUserDescription = "Association update user";

        /// <summary>
        /// Nom de l'association par défaut en Français
        /// </summary>
        public const string UpdateUserFrenchName = "Auteur de la mise à jour";

        /// <summary>
        /// Description de l'association par défaut en Français
        /// </summary>
        public const string UpdateUserFrenchDescription = "Auteur de la mise à jour de l'association";

        /// <summary>
        /// Nom de l'association par défaut
        /// </summary>
        public const string DeletionDateName = "Deletion date";

        /// <summary>
        /// Description de l'association par défaut
        /// </summary>
        public const string DeletionDateDescription = "Association deletion date";

        /// <summary>
        /// Nom de l'association par défaut en Français
        /// </summary>
        public const string DeletionDateFrenchName = "Date de supression";

        /// <summary>
        /// Description de l'association par défaut en Français
        /// </summary>
        public const string DeletionDateFrenchDescription = "Date de suppression de l'association";

        /// <summary>
        /// Nom de l'association par défaut
        /// </summary>
        public const string DeletionUserName = "Deletion user";

        /// <summary>
        /// Description de l'association par défaut
        /// </summary>
        public const string DeletionUserDescription = "Association deletion user";

        /// <summary>
        /// Nom de l'association par défaut en Français
        /// </summary>
        public const string DeletionUserFrenchName = "Auteur de la suppression";

        /// <summary>
        /// Description de l'association par défaut en Français
        /// </summary>
        public const string DeletionUserFrenchDescription = "Auteur de la suppression de l'association";
    }
}
