// Stand-in for the JSONObject class bundled with the SocketIO asset for Unity: only the members that the project's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
    enum Kind { Null, Object, Array, String, Literal }

    Kind kind;
    string text;
    readonly List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();

    public JSONObject()
    {
    }

    public JSONObject(string json)
    {
        try
        {
            Utf8JsonReader reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(json ?? ""));
            if (reader.Read())
            {
                Read(ref reader);
            }
        }
        catch (JsonException)
        {
            Clear();
        }
    }

    JSONObject(Kind kind, string text)
    {
        this.kind = kind;
        this.text = text;
    }

    void Read(ref Utf8JsonReader reader)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.StartObject:
                kind = Kind.Object;
                while (reader.Read() && reader.TokenType == JsonTokenType.PropertyName)
                {
                    keys.Add(Encoding.UTF8.GetString(reader.ValueSpan));
                    reader.Read();
                    list.Add(ReadValue(ref reader));
                }
                break;
            case JsonTokenType.StartArray:
                kind = Kind.Array;
                while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
                {
                    list.Add(ReadValue(ref reader));
                }
                break;
            case JsonTokenType.String:
                kind = Kind.String;
                text = Encoding.UTF8.GetString(reader.ValueSpan);
                break;
            case JsonTokenType.Number:
                kind = Kind.Literal;
                double d = reader.GetDouble();
                text = Number(d, d.ToString(CultureInfo.InvariantCulture));
                break;
            case JsonTokenType.True:
            case JsonTokenType.False:
                kind = Kind.Literal;
                text = reader.GetBoolean() ? "true" : "false";
                break;
        }
    }

    static JSONObject ReadValue(ref Utf8JsonReader reader)
    {
        JSONObject value = new JSONObject();
        value.Read(ref reader);
        return value;
    }

    static string Number(double d, string other)
    {
        return d % 1 == 0 && Math.Abs(d) < 1e15 ? ((long)d).ToString(CultureInfo.InvariantCulture) : other;
    }

    public void AddField(string name, string value)
    {
        AddField(name, new JSONObject(Kind.String, value));
    }

    public void AddField(string name, float value)
    {
        AddField(name, new JSONObject(Kind.Literal, Number(value, value.ToString(CultureInfo.InvariantCulture))));
    }

    public void AddField(string name, int value)
    {
        AddField(name, new JSONObject(Kind.Literal, value.ToString(CultureInfo.InvariantCulture)));
    }

    public void AddField(string name, JSONObject value)
    {
        if (kind == Kind.Null)
        {
            kind = Kind.Object;
        }
        keys.Add(name);
        list.Add(value ?? new JSONObject());
    }

    public JSONObject GetField(string name)
    {
        int i = kind == Kind.Object ? keys.IndexOf(name) : -1;
        return i < 0 ? null : list[i];
    }

    public bool HasField(string name)
    {
        return GetField(name) != null;
    }

    public JSONObject this[int index]
    {
        get { return list[index]; }
    }

    public int Count
    {
        get { return list.Count; }
    }

    public void Clear()
    {
        kind = Kind.Null;
        text = null;
        list.Clear();
        keys.Clear();
    }

    void Write(StringBuilder sb)
    {
        switch (kind)
        {
            case Kind.Object:
            case Kind.Array:
                sb.Append(kind == Kind.Object ? '{' : '[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    if (kind == Kind.Object)
                    {
                        sb.Append('"').Append(keys[i]).Append("\":");
                    }
                    list[i].Write(sb);
                }
                sb.Append(kind == Kind.Object ? '}' : ']');
                break;
            case Kind.String:
                sb.Append('"').Append(text).Append('"');
                break;
            case Kind.Literal:
                sb.Append(text);
                break;
            default:
                sb.Append("null");
                break;
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }
}
