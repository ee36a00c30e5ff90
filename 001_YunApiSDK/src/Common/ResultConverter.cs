using System;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace YunApiSDK.Common
{
    /// <summary>
    /// Reads a reply object holding a status and data. When the data is a plain string rather than
    /// an object or an array, the string becomes the status message.
    /// </summary>
    public class ResultConverter<T> : JsonConverter<Result<T>>
    {
        public ResultConverter()
        {

        }

        public override Result<T> Read(ref Utf8JsonReader reader,
            Type typeToConvert, JsonSerializerOptions options)
        {
            T data = default;
            ResultStatus status = null;
            string msg = string.Empty;

            // The loop reads every token to the end of the reader, including nested ones, so only
            // property names at the level being scanned are acted on. Nested objects are consumed
            // by Deserialize or Skip.
            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.PropertyName)
                {
                    var propName = reader.GetString();
                    // Moves onto the property's value so the checks below see the value's token
                    // type.
                    reader.Read();

                    if (propName.Equals("Status", StringComparison.OrdinalIgnoreCase)
                       && reader.TokenType == JsonTokenType.StartObject)
                    {
                        // A status that is not an object is left null, and no message can be
                        // attached to it later.
                        status = JsonSerializer.Deserialize<ResultStatus>(ref reader, options);
                    }
                    else if (propName.Equals("Data", StringComparison.OrdinalIgnoreCase))
                    {
                        if (reader.TokenType == JsonTokenType.StartObject || reader.TokenType == JsonTokenType.StartArray)
                        {
                            data = JsonSerializer.Deserialize<T>(ref reader, options);
                        }
                        else if (reader.TokenType == JsonTokenType.String)
                        {
                            msg = reader.GetString();
                        }
                    }
                    else
                    {
                        // Skip steps over the whole value of an unknown property, so its inner
                        // names are not read as top-level ones.
                        reader.Skip();
                    }
                }
            }

            // The message only applies when a status object arrived. Otherwise the text is
            // dropped.
            if (!string.IsNullOrEmpty(msg) && status != null)
                status.Msg = msg;

            return new Result<T>()
            {
                Data = data,
                Status = status
            };
        }

        public override void Write(Utf8JsonWriter writer, Result<T> value, JsonSerializerOptions options)
        {
            // Writes the status and data as a plain object: serializing value itself with these
            // options would come back to this converter without end.
            JsonSerializer.Serialize(writer, new { value.Status, value.Data }, options);
        }
    }
}
