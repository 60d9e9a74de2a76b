// Stand-in for the SimpleJSON library for Unity: only the members that the project's scripts call.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            try
            {
                return new JSONNode(JsonSerializer.Deserialize<JsonElement>(text));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public class JSONNode
    {
        readonly JsonElement value;

        internal JSONNode(JsonElement value)
        {
            this.value = value;
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement item;
                return value.ValueKind == JsonValueKind.Object && value.TryGetProperty(key, out item) ? new JSONNode(item) : null;
            }
        }

        public static implicit operator string(JSONNode node)
        {
            if (node == null)
            {
                return null;
            }
            return node.value.ValueKind == JsonValueKind.String ? node.value.GetString() : node.ToString();
        }

        public override string ToString()
        {
            return value.GetRawText();
        }
    }
}
