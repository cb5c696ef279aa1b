namespace CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess
{
    /// <summary>
    /// Résultat d'action du service d'accès aux droits des meta-données instances
    /// </summary>
    public class MetadataInstanceRightAccessResult
    {
        /// <summary>
        /// Résultat d'action
        /// </summary>
        public MetadataInstanceRightAccessResultEnum Result { get; set; }
    }
}
