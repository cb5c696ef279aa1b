namespace CalreVik.Framework.DAL.Types
{
    /// <summary>
    /// Entity with a database key; IsNew tells the repositories whether to insert or update it.
    /// </summary>
    public interface IKeyedEntity
    {
        bool IsNew { get; }

        long? EntityId { get; }
    }
}
