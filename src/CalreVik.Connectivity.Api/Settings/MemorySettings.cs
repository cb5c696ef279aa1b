/*
 * Max and Min values bound from the MemorySettings configuration section.
 */
namespace CalreVik.Connectivity.Api.Settings
{
    public class MemorySettings
    {
        public int Max{ get; set; }
        public int Min { get; set; }

    }
}
