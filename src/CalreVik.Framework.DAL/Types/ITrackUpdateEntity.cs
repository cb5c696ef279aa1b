namespace CalreVik.Framework.DAL.Types
{
    /// <summary>
    /// Marks an entity that records who updated it and when.
    /// </summary>
    public interface ITrackUpdateEntity
    {
    }
}
