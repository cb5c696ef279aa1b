/*
 * Creates BigQuery clients authenticated with a service account. The constructor stores the
 * account email, private key and project, and GetBigQueryCLient turns them into a credential and a
 * client for that project, logging the attempt and wrapping any failure.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Bigquery.v2;
using Google.Apis.Services;
using Google.Cloud.BigQuery.V2;
using CalreVik.Framework.Exceptions.Technical;

using System;

namespace CalreVik.Connectivity.BigQuery
{

    public class BigQueryConnectionProvider
    {
        public string ClientEmail { get; }
        public  string PrivateKey { get; }
        public string Password => PrivateKey;

        public string ProjectId { get; }

        private readonly global::NLog.ILogger _logger;

        public BigQueryConnectionProvider( string clientEmail, string privateKey, string projectId, global::NLog.ILogger logger = null)
        {
            ClientEmail = clientEmail;
            // Strips each literal backslash-n pair (two characters, not a real newline) from the
            // key before it is stored; a null key throws here.
            PrivateKey = privateKey.Replace("\\n", "");
            ProjectId = projectId;
            _logger = logger ?? global::NLog.LogManager.GetCurrentClassLogger();
        }

        public BigQueryClient GetBigQueryCLient()
        {
            _logger.Info("Create of connection to Big Query ");
            try
            {
                // Utilisation des informations du compte dans un objet credential
                var credential = new ServiceAccountCredential(new ServiceAccountCredential.Initializer(ClientEmail)
                .FromPrivateKey(PrivateKey));


                // Création du client à partir des credentials
                return BigQueryClient.Create(ProjectId, GoogleCredential.FromServiceAccountCredential(credential));
            }
            catch (Exception e)
            {
                string _ErrorMessage = "Error during creation of connection to Big Query";
                _logger.Error(e, _ErrorMessage);
                // Any failure while building the credential or the client reaches the caller as a
                // TechnicalException with the BIGQUERYSERVICEERROR code, and the original
                // exception is kept as the inner one.
                throw new TechnicalException(TechnicalExceptionCodesEnum.BIGQUERYSERVICEERROR, _ErrorMessage, e);
            }
        }
    }
}
