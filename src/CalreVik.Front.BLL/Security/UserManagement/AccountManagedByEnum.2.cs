namespace CalreVik.Front.BLL.Security.UserManagement
{
    /// <summary>
    /// Enum depending who can manage database account
    /// </summary>
    public enum AccountManagedByEnum
    {
        /// <summary>
        /// Who manages a database account; IAccountCreationMailServiceFactory picks the mail
        /// service from it.
        /// </summary>
        ByFinalUser,
        ByAnotherUser,
    }
}
