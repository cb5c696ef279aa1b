/*
 * Lets Json.NET store a MemoryStream as a byte array, written as base64 text, and read it back
 * into a new stream.
 */
using Newtonsoft.Json;
using System.IO;

namespace CalreVik.Connectivity.PowerBI
{
    public class MemoryStreamJsonConverter : JsonConverter
    {
        public override bool CanConvert(System.Type objectType)
        {
            // Subclasses of MemoryStream also match, but ReadJson always returns a plain
            // MemoryStream.
            return typeof(MemoryStream).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            byte[] ba = serializer.Deserialize<byte[]>(reader);
            // A JSON null gives an empty stream, not null.
            if (ba == null)
            {
                return new MemoryStream();
            }
            else
            {
                return new MemoryStream(ba);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // ToArray copies all contents whatever the stream's current Position.
            byte[] ba = ((MemoryStream)value).ToArray();
            serializer.Serialize(writer, ba);
        }

    }
}
