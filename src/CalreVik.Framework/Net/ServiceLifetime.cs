namespace CalreVik.Framework.Net
{
    /// <summary>
    /// How long an instance served by the container lives
    /// </summary>
    public enum ServiceLifetime
    {
        InstancePerRequest
    }
}
