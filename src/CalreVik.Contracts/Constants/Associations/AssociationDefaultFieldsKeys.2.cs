/*
 * Holds display text for eight default association fields: name, description, and the creation,
 * update and deletion dates and users. Each field has four constants: the English name and
 * description, then the French name and description. They follow the pattern <Field>Name,
 * <Field>Description, <Field>FrenchName and <Field>FrenchDescription, which gives thirty-two
 * constants in all.
 */
namespace CalreVik.Contracts.Constants.Associations
{
    public class AssociationDefaultFieldsKeys
    {
        // These constants are used to retrieve the name and description of the
        // default fields of an association
        public const string NameName = "Name";
        /// <summary>
        /// NameName is the English label of the Name field itself: the leading word gives the
        /// field, and the rest says which of the four texts it holds.
        /// </summary>
        public const string NameDescription = "Association name";
        public const string NameFrenchName = "Nom";
        public const string NameFrenchDescription = "Nom de l'association";

        /// <summary>
        /// For the Description field, the English and French names are the same word,
        /// 'Description'.
        /// </summary>
        public const string DescriptionName = "Description";
        public const string DescriptionDescription = "Association description";
        public const string DescriptionFrenchName = "Description";
        public const string DescriptionFrenchDescription = "Description de l'association";

        public const string CreationDateName = "Creation date";
        public const string CreationDateDescription = "Association creation date";
        public const string CreationDateFrenchName = "Date de création";
        public const string CreationDateFrenchDescription = "Date de création de l'association";

        public const string CreationUserName = "Creation user";
        public const string CreationUserDescription = "Association creation user";
        public const string CreationUserFrenchName = "Auteur de création";
        public const string CreationUserFrenchDescription = "Auteur de création de l'association";

        /// <summary>
        /// The two update-date names and the French update-date description begin in lower case,
        /// unlike every other text here, so a case-sensitive match against these labels must use
        /// that casing.
        /// </summary>
        public const string UpdateDateName = "update date";
        public const string UpdateDateDescription = "Association update date";
        public const string UpdateDateFrenchName = "date de modification";
        public const string UpdateDateFrenchDescription = "date de modification de l'association";

        public const string UpdateUserName = "Update user";
        public const string UpdateUserDescription = "Association update user";
        public const string UpdateUserFrenchName = "Auteur de la mise à jour";
        public const string UpdateUserFrenchDescription = "Auteur de la mise à jour de l'association";

        public const string DeletionDateName = "Deletion date";
        public const string DeletionDateDescription = "Association deletion date";
        public const string DeletionDateFrenchName = "Date de supression";
        public const string DeletionDateFrenchDescription = "Date de suppression de l'association";

        public const string DeletionUserName = "Deletion user";
        public const string DeletionUserDescription = "Association deletion user";
        public const string DeletionUserFrenchName = "Auteur de la suppression";
        public const string DeletionUserFrenchDescription = "Auteur de la suppression de l'association";
    }
}
