namespace CalreVik.Front.BLL.Enums
{
    /// <summary>
    /// Enumaration defining the differents context for usage statistic indicators
    /// </summary>
    public enum UsageStatisticContextEnum
    {
        /// <summary>
        /// Users is 0, so an unset context field holds this value.
        /// </summary>
        Users,
        Duration,
        Session
    }
}
