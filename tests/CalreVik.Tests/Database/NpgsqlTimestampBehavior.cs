using System.Runtime.CompilerServices;

namespace CalreVik.Tests.Database
{
    internal static class NpgsqlTimestampBehavior
    {
        /// <summary>
        /// Npgsql reads this switch once, at its first use. The program's first use is the context
        /// provider, which sets it; in the test process other tests may use Npgsql before, so it
        /// is set when the test assembly loads.
        /// </summary>
        [ModuleInitializer]
        internal static void Initialize()
        {
            System.AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }
    }
}
