/*
 * Turns JSON text into objects with DataContractJsonSerializer; since DataContract is the only
 * serialize type, the factory returns a new serializer on each call.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Braletor.Goujianwu.Tools.Serialization
{
    public enum JsonSerializeType
    {
        DataContract,
    }

    public class JsonSerializer
    {
        public static JsonSerializer GetSerializer(JsonSerializeType type)
        {
            return new JsonSerializer();
        }

        public T Deserialize<T>(string json)
        {
            // The text goes in as UTF-8 bytes, which DataContractJsonSerializer reads by default,
            // and the stream is disposed after reading; malformed JSON raises a
            // SerializationException, and a null string fails in GetBytes.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
