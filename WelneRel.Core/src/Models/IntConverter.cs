/*
 * Json.NET converter used only for reading: integer tokens become Int32, every other token is
 * handed back to the serializer, and writing throws. CanConvert accepts every type, so it applies
 * wherever it is attached.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneRel.Core.Models {
    //http://stackoverflow.com/questions/3197142/how-to-make-json-net-convert-int-to-boolean-instead-of-converting-int-to-string
    public class IntConverter : JsonConverter {
        public override bool CanWrite {
            get { return false; }
        }

        public override bool CanConvert(Type objectType) {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            if (reader.TokenType == JsonToken.Integer) {
                object value = reader.Value;
                // Json.NET reports integers as boxed Int64, so the value is unboxed as Int64
                // before narrowing to Int32.
                if ((value is Int64)) return (Int32)(Int64)value;
                else return (Int32)value;
            }
            else return serializer.Deserialize(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new NotSupportedException();
        }
    }
}
