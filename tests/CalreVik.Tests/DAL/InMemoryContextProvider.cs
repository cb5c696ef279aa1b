using CalreVik.DAL.Model;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.Tests.DAL
{
    /// <summary>
    /// Context provider of the tests: every context opens the same EF in-memory database.
    /// </summary>
    internal sealed class InMemoryContextProvider : CalreVikContextProvider
    {
        private readonly DbContextOptions<CalreVik7Entities> _options;

        public InMemoryContextProvider()
            : base(null, null)
        {
            _options = new DbContextOptionsBuilder<CalreVik7Entities>()
                .UseInMemoryDatabase(System.Guid.NewGuid().ToString())
                .Options;
        }

        public override TContext GetContextInstance<TContext>()
        {
            return new CalreVik7Entities(_options) as TContext;
        }
    }
}
