// Stand-in for Google.Cloud.BigQuery.V2 and the Google.Apis.Bigquery.v2 resources, which no package
// registry serves here. It holds only the members the BigQuery connector calls and reads the BigQuery
// REST API (v2) with a token from the real Google.Apis.Auth credential.
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Serialization;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Bigquery.v2.Data;

namespace Google.Apis.Bigquery.v2.Data
{
    public class DatasetReference
    {
        [JsonPropertyName("projectId")] public string ProjectId { get; set; }
        [JsonPropertyName("datasetId")] public string DatasetId { get; set; }
    }

    public class Dataset
    {
        [JsonPropertyName("datasetReference")] public DatasetReference DatasetReference { get; set; }
    }

    public class TableReference
    {
        [JsonPropertyName("projectId")] public string ProjectId { get; set; }
        [JsonPropertyName("datasetId")] public string DatasetId { get; set; }
        [JsonPropertyName("tableId")] public string TableId { get; set; }
        public string ETag { get; set; }
    }

    public class TableFieldSchema
    {
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("type")] public string Type { get; set; }
        [JsonPropertyName("mode")] public string Mode { get; set; }
        [JsonPropertyName("description")] public string Description { get; set; }
    }

    public class TableSchema
    {
        [JsonPropertyName("fields")] public IList<TableFieldSchema> Fields { get; set; } = new List<TableFieldSchema>();
    }

    public class TableConstraints
    {
        public class PrimaryKeyData
        {
            [JsonPropertyName("columns")] public IList<string> Columns { get; set; }
        }

        [JsonPropertyName("primaryKey")] public PrimaryKeyData PrimaryKey { get; set; }
    }

    public class Table
    {
        [JsonPropertyName("etag")] public string ETag { get; set; }
        [JsonPropertyName("tableReference")] public TableReference TableReference { get; set; }
        [JsonPropertyName("type")] public string Type { get; set; }
        [JsonPropertyName("schema")] public TableSchema Schema { get; set; }
        [JsonPropertyName("tableConstraints")] public TableConstraints TableConstraints { get; set; }
    }
}

namespace Google.Apis.Bigquery.v2
{
    /// <summary>Root of the BigQuery REST API.</summary>
    public static class BigqueryService
    {
        public const string BaseUri = "https://bigquery.googleapis.com/bigquery/v2/";
        public const string Scope = "https://www.googleapis.com/auth/bigquery";
    }
}

namespace Google.Cloud.BigQuery.V2
{
    public class BigQueryClient
    {
        private static readonly HttpClient Http = new() { BaseAddress = new Uri(Google.Apis.Bigquery.v2.BigqueryService.BaseUri) };
        private readonly ITokenAccess _credential;

        public string ProjectId { get; }

        private BigQueryClient(string projectId, ITokenAccess credential)
        {
            ProjectId = projectId;
            _credential = credential;
        }

        public static BigQueryClient Create(string projectId, GoogleCredential credential)
            => new(projectId, credential.CreateScoped(Google.Apis.Bigquery.v2.BigqueryService.Scope));

        internal T Get<T>(string path)
        {
            var token = _credential.GetAccessTokenForRequestAsync().GetAwaiter().GetResult();
            using var request = new HttpRequestMessage(HttpMethod.Get, path);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using var response = Http.Send(request);
            var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException($"BigQuery request {path} failed ({(int)response.StatusCode}): {body}");
            return JsonSerializer.Deserialize<T>(body);
        }

        /// <summary>Reads every page of a list call, following nextPageToken.</summary>
        internal IEnumerable<TItem> List<TItem>(string path, string itemsName)
        {
            string pageToken = null;
            do
            {
                var page = Get<JsonElement>(pageToken == null ? path : path + "?pageToken=" + Uri.EscapeDataString(pageToken));
                if (page.TryGetProperty(itemsName, out var items))
                    foreach (var item in items.EnumerateArray())
                        yield return item.Deserialize<TItem>();
                pageToken = page.TryGetProperty("nextPageToken", out var next) ? next.GetString() : null;
            } while (pageToken != null);
        }

        private static string Escape(string value) => Uri.EscapeDataString(value ?? string.Empty);

        public IEnumerable<BigQueryDataset> ListDatasets()
            => List<Dataset>($"projects/{Escape(ProjectId)}/datasets", "datasets").Select(d => new BigQueryDataset(this, d));

        public BigQueryDataset GetDataset(string datasetId)
            => new(this, Get<Dataset>($"projects/{Escape(ProjectId)}/datasets/{Escape(datasetId)}"));

        public BigQueryTable GetTable(string projectId, string datasetId, string tableId)
            => new(Get<Table>($"projects/{Escape(projectId)}/datasets/{Escape(datasetId)}/tables/{Escape(tableId)}"));

        internal IEnumerable<BigQueryTable> ListTables(DatasetReference dataset)
            => List<Table>($"projects/{Escape(dataset.ProjectId)}/datasets/{Escape(dataset.DatasetId)}/tables", "tables").Select(t => new BigQueryTable(t));
    }

    public class BigQueryDataset
    {
        private readonly BigQueryClient _client;

        public BigQueryDataset(BigQueryClient client, Dataset resource)
        {
            _client = client;
            Resource = resource;
        }

        public Dataset Resource { get; }
        public DatasetReference Reference => Resource.DatasetReference;

        public IEnumerable<BigQueryTable> ListTables() => _client.ListTables(Reference);
    }

    public class BigQueryTable
    {
        public BigQueryTable(Table resource)
        {
            Resource = resource;
            // In this stub, the table's etag is copied into its reference, and a reference is
            // created when the resource has none; the real BigQueryTable leaves the resource's
            // TableReference as the service returned it.
            Resource.TableReference ??= new TableReference();
            Resource.TableReference.ETag = resource.ETag;
        }

        public Table Resource { get; }
        public TableReference Reference => Resource.TableReference;
        /// <summary>
        /// In this stub, a table without a schema gives an empty TableSchema, whereas the real
        /// BigQueryTable.Schema returns the resource's schema even when it is null.
        /// </summary>
        public TableSchema Schema => Resource.Schema ?? new TableSchema();
    }
}
