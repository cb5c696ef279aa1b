// Stand-in for the Qlik Sense .NET SDK (not served by the registry here).
// Holds only what the code calls. An app is opened on the engine of a Qlik Cloud tenant through
// its JSON-RPC web socket (wss://host/app/{appId}) and the calls are sent as engine methods
// (OpenDoc, GetScript, GetAppLayout, GetObjects, GetObject, GetLayout, GetProperties, GetMeasure,
// GetDimension, GetIncludeFileContent).
using System.Net.WebSockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Qlik.Sense.JsonRpc;

namespace Qlik.Engine
{
    public interface IQcsLocation
    {
        void AsApiKey(string apiKey);
        IApp App(string appId);
    }

    public class QcsLocation : IQcsLocation
    {
        private readonly Uri _uri;
        private string _apiKey;

        private QcsLocation(Uri uri)
        {
            _uri = uri;
        }

        public static IQcsLocation FromUri(string uri) => new QcsLocation(new Uri(uri));

        public void AsApiKey(string apiKey)
        {
            _apiKey = apiKey;
        }

        public IApp App(string appId)
        {
            var session = new EngineSession(new Uri($"wss://{_uri.Authority}/app/{Uri.EscapeDataString(appId)}"), _apiKey);
            var handle = session.Invoke(-1, "OpenDoc", new JArray(appId))["qReturn"]["qHandle"].Value<int>();
            return new App(session, handle);
        }
    }

    /// <summary>
    /// One web socket to the engine; requests are answered in order, notifications are skipped.
    /// </summary>
    internal sealed class EngineSession : IDisposable
    {
        private readonly ClientWebSocket _socket = new ClientWebSocket();
        private int _id;

        public EngineSession(Uri uri, string apiKey)
        {
            if (!string.IsNullOrEmpty(apiKey))
            {
                _socket.Options.SetRequestHeader("Authorization", "Bearer " + apiKey);
            }
            _socket.ConnectAsync(uri, CancellationToken.None).GetAwaiter().GetResult();
        }

        public JToken Invoke(int handle, string method, JToken parameters = null)
        {
            var id = ++_id;
            var request = new JObject { ["jsonrpc"] = "2.0", ["id"] = id, ["handle"] = handle, ["method"] = method, ["params"] = parameters ?? new JArray() };
            _socket.SendAsync(Encoding.UTF8.GetBytes(request.ToString()), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
            while (true)
            {
                var answer = JObject.Parse(Receive());
                if (answer["id"]?.Value<int>() != id)
                {
                    continue;
                }
                if (answer["error"] != null)
                {
                    throw new MethodInvocationException(answer["error"]["message"]?.ToString() ?? method + " failed");
                }
                return answer["result"];
            }
        }

        private string Receive()
        {
            var buffer = new byte[8192];
            using var message = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = _socket.ReceiveAsync(buffer, CancellationToken.None).GetAwaiter().GetResult();
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    throw new MethodInvocationException("The engine closed the connection");
                }
                message.Write(buffer, 0, result.Count);
            }
            while (!result.EndOfMessage);
            return Encoding.UTF8.GetString(message.ToArray());
        }

        public void Dispose()
        {
            _socket.Dispose();
        }
    }

    public interface IApp : IDisposable
    {
        string Type { get; }
        string GetScript();
        string GetIncludeFileContent(string url);
        AppLayout GetAppLayout();
        IGenericObject GetGenericObject(string id);
        GenericMeasure GetGenericMeasure(string id);
        GenericDimension GetGenericDimension(string id);
    }

    public class AppLayout
    {
        public string Title { get; set; }
    }

    internal sealed class App : IApp
    {
        internal readonly EngineSession Session;
        internal readonly int Handle;

        public App(EngineSession session, int handle)
        {
            Session = session;
            Handle = handle;
        }

        public string Type => "Doc";

        public string GetScript() => Session.Invoke(Handle, "GetScript")["qScript"]?.ToString();

        public string GetIncludeFileContent(string url) => Session.Invoke(Handle, "GetIncludeFileContent", new JArray(url))["qContent"]?.ToString();

        public AppLayout GetAppLayout() => new AppLayout { Title = Session.Invoke(Handle, "GetAppLayout")["qLayout"]?["qTitle"]?.ToString() };

        internal int OpenObject(string method, string id) => Session.Invoke(Handle, method, new JArray(id))["qReturn"]["qHandle"].Value<int>();

        internal JObject Properties(int handle) => (JObject)Session.Invoke(handle, "GetProperties")["qProp"];

        internal JObject Layout(int handle) => (JObject)Session.Invoke(handle, "GetLayout")["qLayout"];

        internal IEnumerable<string> ObjectIds(string type)
        {
            var options = new JObject { ["qTypes"] = new JArray(type) };
            return Session.Invoke(Handle, "GetObjects", new JArray(options))["qList"].Select(o => o["qInfo"]["qId"].ToString()).ToList();
        }

        public IGenericObject GetGenericObject(string id)
        {
            var properties = Properties(OpenObject("GetObject", id));
            return GenericObject.Create(this, id, properties);
        }

        public GenericMeasure GetGenericMeasure(string id)
        {
            var properties = Properties(OpenObject("GetMeasure", id));
            return new GenericMeasure { Id = id, Properties = new GenericMeasureProperties { Measure = properties["qMeasure"]?.ToObject<NxLibraryMeasureDef>() ?? new NxLibraryMeasureDef() } };
        }

        public GenericDimension GetGenericDimension(string id)
        {
            var properties = Properties(OpenObject("GetDimension", id));
            return new GenericDimension { Id = id, Properties = new GenericDimensionProperties { Dim = properties["qDim"]?.ToObject<NxLibraryDimensionDef>() ?? new NxLibraryDimensionDef() } };
        }

        public void Dispose()
        {
            Session.Dispose();
        }
    }

    public interface IGenericObject
    {
        string Id { get; }
        GenericObjectProperties Properties { get; }
    }

    /// <summary>
    /// An object of a sheet; a visualization type gets its own class (Qlik.Sense.Client.Visualizations).
    /// </summary>
    public class GenericObject : IGenericObject
    {
        public string Id { get; set; }
        public GenericObjectProperties Properties { get; set; }

        internal static IGenericObject Create(App app, string id, JObject properties)
        {
            var result = Sense.Client.Visualizations.VisualizationTypes.Create(properties["qInfo"]?["qType"]?.ToString());
            result.Id = id;
            result.Properties = new GenericObjectProperties(properties);
            var master = properties["qExtendsId"]?.ToString();
            if (!string.IsNullOrEmpty(master))
            {
                var masterProperties = app.Properties(app.OpenObject("GetObject", master));
                result.Properties.ExtendsObject = new Sense.Client.MasterObject
                {
                    Id = master,
                    Properties = new Sense.Client.MasterObjectProperties(masterProperties)
                };
            }
            return result;
        }
    }

    public class GenericObjectProperties
    {
        private readonly JObject _json;

        public GenericObjectProperties(JObject json)
        {
            _json = json ?? new JObject();
        }

        public object ExtendsObject { get; set; }

        public HyperCubeDef HyperCubeDef => Get<HyperCubeDef>("qHyperCubeDef");

        public T Get<T>(string name) => _json[name] == null ? default : _json[name].ToObject<T>();
    }

    public interface IHyperCubeDef
    {
        IEnumerable<NxDimension> Dimensions { get; }
        IEnumerable<NxMeasure> Measures { get; }
    }

    public class HyperCubeDef : IHyperCubeDef
    {
        [Newtonsoft.Json.JsonProperty("qDimensions")]
        public IEnumerable<NxDimension> Dimensions { get; set; }

        [Newtonsoft.Json.JsonProperty("qMeasures")]
        public IEnumerable<NxMeasure> Measures { get; set; }
    }

    public interface INxDimension
    {
        string LibraryId { get; }
        NxInlineDimensionDef Def { get; }
    }

    public class NxDimension : INxDimension
    {
        [Newtonsoft.Json.JsonProperty("qLibraryId")]
        public string LibraryId { get; set; }

        [Newtonsoft.Json.JsonProperty("qDef")]
        public NxInlineDimensionDef Def { get; set; } = new NxInlineDimensionDef();
    }

    public class NxInlineDimensionDef
    {
        [Newtonsoft.Json.JsonProperty("qFieldDefs")]
        public IEnumerable<string> FieldDefs { get; set; } = new List<string>();

        [Newtonsoft.Json.JsonProperty("qFieldLabels")]
        public IEnumerable<string> FieldLabels { get; set; } = new List<string>();
    }

    public interface INxMeasure
    {
        string LibraryId { get; }
        NxInlineMeasureDef Def { get; }
    }

    public class NxMeasure : INxMeasure
    {
        [Newtonsoft.Json.JsonProperty("qLibraryId")]
        public string LibraryId { get; set; }

        [Newtonsoft.Json.JsonProperty("qDef")]
        public NxInlineMeasureDef Def { get; set; } = new NxInlineMeasureDef();
    }

    public class NxInlineMeasureDef
    {
        [Newtonsoft.Json.JsonProperty("qDef")]
        public string Def { get; set; }

        [Newtonsoft.Json.JsonProperty("qLabel")]
        public string Label { get; set; }
    }

    public class GenericMeasure
    {
        public string Id { get; set; }
        public GenericMeasureProperties Properties { get; set; }
    }

    public class GenericMeasureProperties
    {
        public NxLibraryMeasureDef Measure { get; set; }
    }

    public class NxLibraryMeasureDef
    {
        [Newtonsoft.Json.JsonProperty("qDef")]
        public string Def { get; set; }

        [Newtonsoft.Json.JsonProperty("qLabel")]
        public string Label { get; set; }
    }

    public class GenericDimension
    {
        public string Id { get; set; }
        public GenericDimensionProperties Properties { get; set; }
    }

    public class GenericDimensionProperties
    {
        public NxLibraryDimensionDef Dim { get; set; }
    }

    public class NxLibraryDimensionDef
    {
        [Newtonsoft.Json.JsonProperty("qFieldDefs")]
        public IEnumerable<string> FieldDefs { get; set; } = new List<string>();

        [Newtonsoft.Json.JsonProperty("qFieldLabels")]
        public IEnumerable<string> FieldLabels { get; set; } = new List<string>();
    }
}

namespace Qlik.Sense.JsonRpc
{
    public class MethodInvocationException : Exception
    {
        public MethodInvocationException(string message) : base(message)
        {
        }
    }
}
