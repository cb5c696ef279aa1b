using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using Newtonsoft.Json;

namespace CalreVik.Connectivity.QlikSense.Model
{
    /// <summary>
    /// Answers of the Qlik Cloud REST API (spaces, items, data-connections); a list is paged
    /// through links.next.
    /// </summary>
    public class Spaces
    {
        [JsonProperty("data")]
        public List<Space> Data { get; set; }
    }

    public class Space
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class Items
    {
        [JsonProperty("data")]
        public List<App> Data { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; } = new Links();
    }

    /// <summary>
    /// An item of the space; an app when ResourceType is "app", opened in the engine by
    /// ResourceId.
    /// </summary>
    public class App
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("resourceId")]
        public string ResourceId { get; set; }

        [JsonProperty("resourceType")]
        public string ResourceType { get; set; }

        [JsonProperty("spaceId")]
        public string SpaceId { get; set; }
    }

    public class Connections
    {
        [JsonProperty("data")]
        public List<Connection> Data { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; } = new Links();
    }

    /// <summary>
    /// A data connection, named in the load scripts by LIB CONNECT TO 'name'.
    /// </summary>
    public class Connection
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("qName")]
        public string Name { get; set; }

        [JsonProperty("qConnectStatement")]
        public string ConnectStatement { get; set; }

        [JsonProperty("datasourceID")]
        public string DatasourceID { get; set; }
    }

    public class Links
    {
        [JsonProperty("next")]
        public Link Next { get; set; }
    }

    public class Link
    {
        [JsonProperty("href")]
        public string Href { get; set; }
    }

    /// <summary>
    /// A field loaded by the script of an app, with the source columns it reads.
    /// </summary>
    public class Field
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string TableName { get; set; }
        public List<ColumnElement> Columns { get; set; } = new List<ColumnElement>();
    }
}
