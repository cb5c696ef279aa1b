using CalreVik.BLL.Core.Entities.Meta;
using System.Net;

namespace CalreVik.BLL.Services.Meta.MetadataInstances
{
    /// <summary>
    /// Classe de resultats de base pour les traitements des meta-données
    /// </summary>
    public class MetadataInstanceResult
    {
        /// <summary>
        /// Code résultat
        /// </summary>
        public MetadataInstanceResultEnum Result { get; set; }

        /// <summary>
        /// Nom de la meta-données concernée
        /// </summary>
        public string MetadataInstanceName { get; set; }

        /// <summary>
        /// Id de la meta-données concernée
        /// </summary>
        public long? MetadataInstanceId { get; set; }

        /// <summary>
        /// Meta-données concernée
        /// </summary>
        public MetadataInstance MetadataInstance { get; set; }

        /// <summary>
        /// Propriété déterminant si le traitement c'est bien déroulé ou si il y a eu une erreur
        /// </summary>
        public bool OnError
        {
            // Only the seven error codes listed below count as a failure; any other result value,
            // including codes not listed here, reads as success. A new error code must be added to
            // this list or callers will treat it as a success.
            get
            {
                // This is computed from Result on every read, so it can never disagree with the
                // code that was set.
                return
                    Result == MetadataInstanceResultEnum.Error ||
                    Result == MetadataInstanceResultEnum.AddError ||
                    Result == MetadataInstanceResultEnum.UpdateError ||
                    Result == MetadataInstanceResultEnum.DeleteError ||
                    Result == MetadataInstanceResultEnum.RestoreError ||
                    Result == MetadataInstanceResultEnum.DeleteListError ||
                    Result == MetadataInstanceResultEnum.TransferError;
            }
        }

        /// <summary>
        /// Code retour http
        /// </summary>
        public HttpStatusCode CodeResult { get; set; }
    }
}
