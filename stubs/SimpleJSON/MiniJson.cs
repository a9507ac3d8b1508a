// Replacement for MiniJson's encoder (the global MiniJson.JsonEncode), writing with System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJson
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static string JsonEncode(object json) { return JsonSerializer.Serialize(json, options); }
}
