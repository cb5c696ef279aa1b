/*
 * Lets a JSON property hold either a single string or an array of strings, and always yields a
 * List<string>; any other token type throws. Writing reverses this: a one-item list becomes a bare
 * string, and an empty or longer list becomes an array.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class StringOrStringArrayConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(List<string>); // accepte uniquement List<string>
    }

    public override object ReadJson(
        JsonReader reader,
        Type objectType,
        object? existingValue,
        JsonSerializer serializer)
    {
        JToken token = JToken.Load(reader);

        // Cas 1 : string unique -> on le met dans une List<string>
        if (token.Type == JTokenType.String)
            return new List<string> { token.ToString() };

        // Cas 2 : tableau -> direct
        if (token.Type == JTokenType.Array)
            return token.ToObject<List<string>>()!;

        throw new JsonSerializationException("Type inattendu lors de la désérialisation");
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        var list = (List<string>)value!;

        // Round trip: ["x"] is written as "x" and read back as a one-item list, so the value
        // survives in either form.
        if (list.Count == 1)
            writer.WriteValue(list[0]);  // écrit en string si un seul élément
        else
        {
            writer.WriteStartArray();
            foreach (var item in list)
                writer.WriteValue(item);
            writer.WriteEndArray();
        }
    }
}
