/*
 * Constants for the Tableau REST calls: the two sign-in request bodies, with {{...}} placeholders
 * that TableauConnectivityConnector fills by string replacement, and URL templates for
 * string.Format.
 */
namespace CalreVik.Connectivity.Tableau
{
    public class TableauHelpers
    {
        public const string ContentTypeXml = "application/xml";
        public const string ContentTypeStream = "application/octet-stream";

        /// <summary>
        /// The placeholder text must match exactly what GenerateBodyRequestForTableauLogIn
        /// replaces, or the placeholders are sent literally.
        /// </summary>
        public const string BodySignin = @"<tsRequest>  <credentials name=""{{iwsUserName}}""    password=""{{iwsPassword}}"" >  <site contentUrl=""{{iwsSiteUrl}}"" /> </credentials></tsRequest>";
        public const string BodySigninWithAmf = @"<tsRequest>  <credentials personalAccessTokenName=""{{tokenName}}""    personalAccessTokenSecret=""{{secretToken}}"" >  <site contentUrl=""{{iwsSiteUrl}}"" /> </credentials ></tsRequest > ";

        // Urls
        public const string Signin = "{0}/api/{1}/auth/signin";
        /// <summary>
        /// In these URL templates {0} is the server URL and {1} the API version, as Connection
        /// supplies them for Signin. {2} is the id placed after sites, and {3} is either a page
        /// number or an item id.
        /// </summary>
        public const string GetWorkBooks = "{0}/api/{1}/sites/{2}/workbooks";
        public const string GetWorkBooksByPage = "{0}/api/{1}/sites/{2}/workbooks?pageNumber={3}";
        /// <summary>
        /// The query string sets includeExtract to false for workbook content downloads.
        /// </summary>
        public const string GetWorkBook = "{0}/api/{1}/sites/{2}/workbooks/{3}/content?includeExtract=false";
        public const string GetProjects = "{0}/api/{1}/sites/{2}/projects";
        public const string GetProjectsByPage = "{0}/api/{1}/sites/{2}/projects?pageNumber={3}";
        public const string GetProject = "{0}/api/{1}/sites/{2}/projects/{3}";
        public const string GetDataSources = "{0}/api/{1}/sites/{2}/datasources";
        public const string GetDataSourcesByPage = "{0}/api/{1}/sites/{2}/datasources?pageNumber={3}";
        public const string GetDataSource = "{0}/api/{1}/sites/{2}/datasources/{3}/content";
        public const string GetViews = "{0}/api/{1}/sites/{2}/views";
        public const string GetViewsByPage = "{0}/api/{1}/sites/{2}/views?pageNumber={3}";
    }
}
