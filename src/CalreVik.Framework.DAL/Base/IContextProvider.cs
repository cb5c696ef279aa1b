using Microsoft.EntityFrameworkCore;

namespace CalreVik.Framework.DAL.Base
{
    /// <summary>
    /// Creates the DbContext instances used by the repositories.
    /// </summary>
    public interface IContextProvider
    {
        TContext GetContextInstance<TContext>() where TContext : DbContext, new();
    }
}
