namespace CalreVik.Framework.DAL.Base.SettingResolver
{
    public interface ISettingResolver
    {
        /// <summary>
        /// Command timeout of Entity Framework requests, in seconds.
        /// </summary>
        int ResolveTimeoutEntityFrameworkRequest();

        /// <summary>
        /// Database provider of the contexts: "SqlServer" (default) or "PostgreSQL".
        /// </summary>
        string ResolveDatabaseProvider();
    }
}
