// Stand-in for the name-pack download server (www.namepacks.example) that Game.LoadNamePackFromWeb
// reads with System.Net.WebClient. Not a rebuild of it: an in-process WebRequest that the host
// registers for that server's URL. `sp-name-pack-download.php?packid=N` answers with the `filename`
// of pack N's file on this server, and that file is the pack: 18, "no data pack", has its
// sections empty, so the game gives its generic names. Any other pack or file is refused (404).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

public class NamePackServer : IWebRequestCreate
{
    /// <summary>The one pack served: "no data pack", a pack with no names.</summary>
    const int NoDataPack = 18;
    /// <summary>The sections of a pack file (players, clubs, leagues, cups, ..., image URLs, stadiums).</summary>
    const int Sections = 13;

    public WebRequest Create(Uri uri) { return new Request { uri = uri }; }

    static string Answer(Uri uri)
    {
        string path = uri.AbsolutePath.TrimStart('/');
        if (path == "sp-name-pack-download.php" && int.TryParse(HttpUtility.ParseQueryString(uri.Query)["packid"], out int id) && id == NoDataPack)
            return new JsonObject { ["filename"] = "//" + uri.Authority + "/packs/" + id }.ToJsonString();
        if (path == "packs/" + NoDataPack)
            return new string((char)1, Sections - 1);
        throw new WebException("The remote server returned an error: (404) Not Found.", WebExceptionStatus.ProtocolError);
    }

    class Request : WebRequest
    {
        public Uri uri;
        public override Uri RequestUri { get { return uri; } }
        public override WebResponse GetResponse() { return new Response { uri = uri, body = Encoding.UTF8.GetBytes(Answer(uri)) }; }
    }

    class Response : WebResponse
    {
        public Uri uri;
        public byte[] body;
        public override Uri ResponseUri { get { return uri; } }
        public override long ContentLength { get { return body.Length; } }
        public override WebHeaderCollection Headers { get { return new WebHeaderCollection(); } }
        public override Stream GetResponseStream() { return new MemoryStream(body); }
    }
}
