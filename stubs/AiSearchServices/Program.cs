// Stand-in for the two services of the AI search, which cannot be had here: Azure AI Search (indexes, synonym maps,
// documents, search) and the OpenAI embeddings endpoint. It answers only the requests that the Azure.Search.Documents
// and OpenAI clients send for the calls of AiSearchService (src/CalreVik.Framework.DAL), keeps what it is sent in
// memory, and checks the key it was started with (the api-key header of the search, the bearer token of the
// embeddings).
//   dotnet run --project stubs/AiSearchServices -- --ApiKey <key> [--urls https://localhost:5234]
// Azure.Search.Documents takes only https endpoints: the program serves https with a self-signed localhost
// certificate, which it keeps in the user's certificate store and trusts for that user (CurrentUser\Root, the root
// store that .NET reads besides the system's), so that the web app and the tests run by the same user accept it.
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

var builder = WebApplication.CreateBuilder(args);
var apiKey = builder.Configuration["ApiKey"];
if (string.IsNullOrEmpty(apiKey))
{
    Console.Error.WriteLine("Start with --ApiKey <key>: the key that the clients must send.");
    return 1;
}

var certificate = SearchServices.TrustedCertificate();
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "https://localhost:5234");
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = certificate));
var app = builder.Build();
var services = new SearchServices(apiKey);
app.Run(services.Answer);
app.Run();
return 0;

class SearchServices
{
    private static readonly Regex SearchRoute = new(@"^/(indexes|synonymmaps)(?:\('([^']+)'\))?(?:/docs/(search\.index|search\.post\.search))?$");

    private readonly string _apiKey;
    private readonly Dictionary<string, JsonObject> _indexes = new();
    private readonly Dictionary<string, JsonObject> _synonymMaps = new();
    private readonly Dictionary<string, Dictionary<string, JsonObject>> _documents = new();
    private int _etag;

    public SearchServices(string apiKey)
    {
        _apiKey = apiKey;
    }

    public async Task Answer(HttpContext context)
    {
        var request = context.Request;
        var text = await new StreamReader(request.Body).ReadToEndAsync();
        (int Status, JsonNode Body) answer;
        try
        {
            var body = string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
            var path = request.Path.Value ?? "";
            if (request.Method == "POST" && path.EndsWith("/embeddings"))
                answer = request.Headers.Authorization == "Bearer " + _apiKey
                    ? (200, Embeddings(body.AsObject()))
                    : (401, Error("invalid_api_key", "Incorrect API key provided"));
            else if (request.Headers["api-key"] != _apiKey)
                answer = (403, Error("Forbidden", "The api-key is missing or wrong"));
            else
                lock (this)
                    answer = Search(request.Method, path, body);
        }
        catch (Exception e) when (e is FormatException or System.Text.Json.JsonException)
        {
            answer = (400, Error("InvalidRequestParameter", e.Message));
        }

        context.Response.StatusCode = answer.Status;
        if (answer.Body != null)
        {
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(answer.Body.ToJsonString());
        }
    }

    private static JsonObject Error(string code, string message) =>
        new() { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } };

    private (int, JsonNode) Search(string method, string path, JsonNode body)
    {
        var route = SearchRoute.Match(path);
        if (!route.Success)
            return (404, Error("ResourceNotFound", $"No resource at {path}"));
        var items = route.Groups[1].Value == "indexes" ? _indexes : _synonymMaps;
        var name = route.Groups[2].Success ? route.Groups[2].Value : null;
        var action = route.Groups[3].Value;
        var found = name != null && items.ContainsKey(name);

        if (method == "GET" && name == null)
            return (200, new JsonObject { ["value"] = new JsonArray(items.Values.Select(i => i.DeepClone()).ToArray()) });
        if (method == "PUT" && name != null && action == "")
        {
            var item = body.AsObject();
            item["name"] = name;
            item["@odata.etag"] = $"\"0x{++_etag:X}\"";
            items[name] = item;
            if (items == _indexes && !found)
                _documents[name] = new Dictionary<string, JsonObject>();
            return (found ? 200 : 201, item.DeepClone());
        }
        if (!found)
            return (404, Error("ResourceNotFound", $"No such {route.Groups[1].Value} '{name}'"));
        if (method == "GET" && action == "")
            return (200, items[name].DeepClone());
        if (method == "DELETE" && action == "" && items == _synonymMaps)
        {
            _synonymMaps.Remove(name);
            return (204, null);
        }
        if (method == "POST" && action == "search.index")
            return (200, IndexDocuments(name, body.AsObject()));
        if (method == "POST" && action == "search.post.search")
            return (200, SearchDocuments(name, body.AsObject()));
        return (405, Error("MethodNotAllowed", $"{method} {path}"));
    }

    /// <summary>
    /// upload, merge, mergeOrUpload and delete of documents, by the key field of the index.
    /// </summary>
    private JsonObject IndexDocuments(string index, JsonObject body)
    {
        var keyField = (string)_indexes[index]["fields"].AsArray().First(f => (bool?)f["key"] == true)["name"];
        var documents = _documents[index];
        var results = new JsonArray();
        foreach (var document in body["value"].AsArray().Select(d => d.AsObject()))
        {
            var kind = (string)document["@search.action"] ?? "upload";
            document.Remove("@search.action");
            var key = document[keyField].ToString();
            var status = 200;
            if (kind == "delete")
                documents.Remove(key);
            else if (kind == "upload" || !documents.TryGetValue(key, out var stored))
            {
                if (kind == "merge")
                    status = 404;
                else
                    documents[key] = (JsonObject)document.DeepClone();
            }
            else
                foreach (var field in document)
                    stored[field.Key] = field.Value?.DeepClone();

            results.Add(new JsonObject
            {
                ["key"] = key, ["status"] = status == 200, ["statusCode"] = status,
                ["errorMessage"] = status == 200 ? null : $"Document not found: {key}"
            });
        }
        return new JsonObject { ["value"] = results };
    }

    /// <summary>
    /// The simple query syntax's terms and "phrases" matched against the searchable text fields, each widened by
    /// the rules of the synonym maps the field names; the filter is the OData equality tests joined by "or" that
    /// the callers build. Results by descending score, top 50 unless asked otherwise.
    /// </summary>
    private JsonObject SearchDocuments(string index, JsonObject body)
    {
        var filter = Filter((string)body["filter"]);
        var query = (string)body["search"] ?? "*";
        var terms = Regex.Matches(query, "\"([^\"]*)\"|[^\\s\"]+")
            .SelectMany(m => m.Groups[1].Success ? new[] { Words(m.Groups[1].Value) } : Words(m.Value).Select(w => new[] { w }))
            .Where(t => t.Length > 0).ToList();
        var fields = _indexes[index]["fields"].AsArray()
            .Where(f => (string)f["type"] == "Edm.String" && (bool?)f["searchable"] != false)
            .Select(f => (Name: (string)f["name"], Terms: terms.Select(t => Widened(t, f["synonymMaps"]?.AsArray())).ToList()))
            .ToList();

        var hits = _documents[index].Values.Where(filter)
            .Select(d => (Document: d, Score: query.Trim() == "*" ? 1 : fields.Sum(f => Occurrences(Words(d[f.Name]?.ToString() ?? ""), f.Terms))))
            .Where(h => h.Score > 0)
            .OrderByDescending(h => h.Score)
            .Skip((int?)body["skip"] ?? 0).Take((int?)body["top"] ?? 50);

        var results = new JsonArray();
        foreach (var (document, score) in hits)
        {
            var result = new JsonObject { ["@search.score"] = (double)score };
            foreach (var field in document)
                result[field.Key] = field.Value?.DeepClone();
            results.Add(result);
        }
        return new JsonObject { ["value"] = results };
    }

    private static string[] Words(string text) =>
        Regex.Matches(text.ToLowerInvariant(), @"[\p{L}\p{N}]+").Select(m => m.Value).ToArray();

    /// <summary>
    /// The term and its equivalents ("a, b, c") or, for an explicit rule ("a, b => c"), what it maps to.
    /// </summary>
    private List<string[]> Widened(string[] term, JsonArray synonymMapNames)
    {
        var widened = new List<string[]>();
        var rules = (synonymMapNames ?? new JsonArray())
            .Select(n => _synonymMaps.GetValueOrDefault((string)n))
            .Where(m => m != null)
            .SelectMany(m => ((string)m["synonyms"] ?? "").Split('\n'))
            .Select(l => l.Trim())
            .Where(l => l.Length > 0 && !l.StartsWith('#'));
        foreach (var rule in rules)
        {
            var sides = rule.Split("=>");
            var from = sides[0].Split(',').Select(Words).Where(w => w.Length > 0).ToList();
            if (from.Any(f => f.SequenceEqual(term)))
                widened.AddRange(sides.Length > 1 ? sides[1].Split(',').Select(Words).Where(w => w.Length > 0) : from);
        }
        return widened.Count > 0 ? widened : new List<string[]> { term };
    }

    private static int Occurrences(string[] words, List<List<string[]>> terms) =>
        terms.Sum(alternatives => alternatives.Sum(a =>
            Enumerable.Range(0, Math.Max(0, words.Length - a.Length + 1)).Count(i => words.Skip(i).Take(a.Length).SequenceEqual(a))));

    private static Func<JsonObject, bool> Filter(string filter)
    {
        if (string.IsNullOrWhiteSpace(filter))
            return _ => true;
        var tests = Regex.Split(filter.Trim(), @"\s+or\s+")
            .Select(t => Regex.Match(t, @"^\s*\(?\s*(\w+)\s+eq\s+('(?:[^']|'')*'|[\w.+-]+)\s*\)?\s*$"))
            .ToList();
        if (tests.Any(t => !t.Success))
            throw new FormatException($"Invalid expression: the filter '{filter}' is not equality tests joined by 'or'");
        return document => tests.Any(t =>
        {
            var literal = t.Groups[2].Value;
            var value = document[t.Groups[1].Value]?.ToString();
            return literal.StartsWith('\'') ? value == literal[1..^1].Replace("''", "'") : value == (literal == "null" ? null : literal);
        });
    }

    /// <summary>
    /// One vector of the requested size per input text: its words hashed into the dimensions, normalized, so equal
    /// texts give equal vectors. Sent as base64 of the floats when the client asks for it, as the OpenAI client does.
    /// </summary>
    private static JsonObject Embeddings(JsonObject body)
    {
        var texts = body["input"] is JsonArray inputs ? inputs.Select(i => (string)i).ToList() : new List<string> { (string)body["input"] };
        var dimensions = (int?)body["dimensions"] ?? 1536;
        var data = new JsonArray();
        var tokens = 0;
        foreach (var text in texts)
        {
            var words = Words(text);
            tokens += words.Length;
            var vector = new float[dimensions];
            foreach (var word in words)
            {
                var hash = 2166136261;
                foreach (var c in word)
                    hash = (hash ^ c) * 16777619;
                vector[hash % dimensions] += 1;
            }
            var norm = MathF.Sqrt(vector.Sum(x => x * x));
            for (var i = 0; norm > 0 && i < dimensions; i++)
                vector[i] /= norm;
            data.Add(new JsonObject
            {
                ["object"] = "embedding", ["index"] = data.Count,
                ["embedding"] = (string)body["encoding_format"] == "base64"
                    ? Convert.ToBase64String(MemoryMarshal.AsBytes(vector.AsSpan()))
                    : new JsonArray(vector.Select(x => (JsonNode)x).ToArray())
            });
        }
        return new JsonObject
        {
            ["object"] = "list", ["data"] = data, ["model"] = body["model"]?.DeepClone(),
            ["usage"] = new JsonObject { ["prompt_tokens"] = tokens, ["total_tokens"] = tokens }
        };
    }

    /// <summary>
    /// The stand-in's localhost certificate, made once and kept in CurrentUser\My, trusted in CurrentUser\Root.
    /// </summary>
    public static X509Certificate2 TrustedCertificate()
    {
        const string subject = "CN=localhost, O=CalreVik AI search stand-in";
        using var personal = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        personal.Open(OpenFlags.ReadWrite);
        var certificate = personal.Certificates.FirstOrDefault(c => c.Subject == subject && c.HasPrivateKey && c.NotAfter > DateTime.Now.AddDays(1));
        if (certificate == null)
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using var made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(5));
            certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable);
            personal.Add(certificate);
        }

        using var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
        root.Open(OpenFlags.ReadWrite);
        if (!root.Certificates.Contains(certificate))
            root.Add(X509CertificateLoader.LoadCertificate(certificate.RawData));
        return certificate;
    }
}
