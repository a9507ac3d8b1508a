// Stand-in for the game's web server (the ajax endpoint on www.game-portal.example that
// AjaxRequest posts to). Not a rebuild of it: a plain in-process handler, written from the
// callbacks in src/, that answers each posted `action` with the fields its callback reads.
// It keeps its state (customers, name pack choice, credits, support tickets with their saves, bug
// reports, the name-pack list and the FAQ, which starts as the questions of the game's help text) in
// gameserver.json under the data folder. The only name pack it offers is 16, the one that ships
// with the game; a customer may also choose the game's "no data pack" (18). `buycredits` credits a purchase only when the store stand-in
// (UnityEngine.Purchasing) paid for it and its token was not used before: as every store purchase
// fails unpaid, so does this, unless a test paid. `buypack` opens the free bonus pack (one every
// 4 hours, up to two waiting); boughtSpecialOffer is refused; `sync` spends credits this server holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class GameServer
{
    /// <summary>The host sets this to Application.persistentDataPath.</summary>
    public static string dataFolder;

    public class Customer
    {
        public int id, credits, dataPackId = 16, saveSlots = 4, forceUpdateClubImages;
        public string platformId, platformUser = "", lang = "", managerName, facebookId = "0", email = "";
        public bool registered;
        public long created, freePackDate;
    }
    public class Message { public bool isCust, read; public string message; public int timestamp; }
    public class Ticket
    {
        public int ticketID, custId, status = 1, lastMessageTime; public string name, saveFile;
        public List<Message> messages = new List<Message>();
        public List<string> saveChunks = new List<string>();
    }
    public class BugReport { public int custId, timestamp; public string managerName, text; }
    public class NamePack { public int id; public string name, rating; }
    /// <summary>The game's "no data pack" (18), offered beside the listed packs.</summary>
    static readonly NamePack NoDataPack = new NamePack { id = 18, name = "No data pack", rating = "0" };
    public class Question { public string q, a; }
    public class FaqCategory { public string title; public List<Question> questions = new List<Question>(); }
    public class State
    {
        public int session;
        public List<Customer> customers = new List<Customer>();
        public List<Ticket> tickets = new List<Ticket>();
        public List<BugReport> bugReports = new List<BugReport>();
        public List<NamePack> namepacks = new List<NamePack> { new NamePack { id = 16, name = "Ultra World Pack", rating = "0" } };
        public List<FaqCategory> faq = new List<FaqCategory>();
        public List<string> redeemedTokens = new List<string>();
    }

    const int TicketClosed = 3, PackSeconds = 14400, FreePackCredits = 100;
    /// <summary>The credits each store product adds to the account.</summary>
    static readonly Dictionary<string, int> productCredits = new Dictionary<string, int>
    {
        ["smc_bundle_1"] = 1000, ["smc_bundle_2"] = 3000, ["smc_bundle_3"] = 5000, ["smc_credits_1_0"] = 1000,
        ["smc_credits_1"] = 1000, ["smc_credits_2"] = 3000, ["smc_credits_3"] = 5000,
        ["smc_credits_4"] = 11500, ["smc_credits_5"] = 17500, ["smc_credits_6"] = 35000,
    };
    static readonly Random random = new Random();
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly object gate = new object();
    static string FilePath { get { return Path.Combine(dataFolder ?? ".", "gameserver.json"); } }
    static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    /// <summary>Answers one post: the response body (JSON), or null for an unknown action.</summary>
    public static string Handle(string url, Dictionary<string, string> form)
    {
        if (form == null || !form.TryGetValue("action", out string action)) return null;
        lock (gate)
        {
            State s = File.Exists(FilePath) ? JsonSerializer.Deserialize<State>(File.ReadAllText(FilePath), options) : new State { faq = DefaultFaq() };
            JsonNode answer = Answer(s, action, form);
            if (answer == null) return null;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s, options));
            return answer.ToJsonString();
        }
    }

    static JsonNode Answer(State s, string action, Dictionary<string, string> form)
    {
        string Get(string key) { return form.TryGetValue(key, out string v) ? v : null; }
        Customer c = s.customers.FirstOrDefault(x => int.TryParse(Get("custid"), out int id) && x.id == id)
                     ?? s.customers.FirstOrDefault(x => x.id == s.session);
        JsonObject ok = Result(true), no = Result(false);
        switch (action)
        {
            case "getguest":
            case "getuser":
                string platformId = Get("platformid") ?? "";
                c = s.customers.FirstOrDefault(x => x.platformId == platformId);
                if (c == null)
                {
                    c = new Customer { id = s.customers.Select(x => x.id).DefaultIfEmpty(0).Max() + 1, platformId = platformId, created = Now };
                    s.customers.Add(c);
                }
                if (action == "getuser") { c.registered = true; c.platformUser = Get("platformuser") ?? c.platformUser; }
                c.lang = Get("lang") ?? c.lang;
                s.session = c.id;
                return Sync(s, c);
            case "authenticate":
            case "spdata":
                return c == null ? new JsonObject { ["numSupportMsgs"] = "0", ["st"] = Now.ToString() } : Sync(s, c);
            case "getnamepacks":
                return new JsonObject { ["namepacks"] = new JsonArray(s.namepacks.Select(p => (JsonNode)new JsonArray(p.id.ToString(), p.name, p.rating)).ToArray()) };
            case "setdatapack":
                if (c == null || !int.TryParse(Get("datapackid"), out int pack) || !s.namepacks.Append(NoDataPack).Any(p => p.id == pack)) return no;
                c.dataPackId = pack;
                return ok;
            case "savemanagername":
                if (c == null || string.IsNullOrWhiteSpace(Get("managername"))) return no;
                c.managerName = Get("managername");
                return ok;
            case "forceUpdateComplete":
                if (c == null) return no;
                c.forceUpdateClubImages = 0;
                return ok;
            case "sync":
                // Spends the posted cost from the credits this server holds; echoes the post.
                bool paid = c != null && int.TryParse(Get("credits"), out int cost) && cost > 0 && cost <= c.credits;
                if (paid) c.credits -= int.Parse(Get("credits"));
                JsonObject spent = Result(paid);
                spent["balance"] = (c == null ? 0 : c.credits).ToString();
                spent["posted"] = new JsonObject(form.Select(f => new KeyValuePair<string, JsonNode>(f.Key, f.Value)));
                return spent;
            case "buycredits":
                {
                    string product = Get("productid") ?? "", token = Get("transactionid");
                    bool verified = c != null && productCredits.ContainsKey(product) && !s.redeemedTokens.Contains(token)
                                    && UnityEngine.Purchasing.UnityPurchasing.ProductPaidWith(token) == product;
                    if (verified) { c.credits += productCredits[product]; s.redeemedTokens.Add(token); }
                    return new JsonObject { ["verified"] = verified ? "true" : "false", ["productid"] = product, ["af_currency"] = Get("currencycode") ?? "", ["af_revenue"] = Get("localprice") ?? "0" };
                }
            case "buypack":
                {
                    // The free bonus: a pack matures 4 and 8 hours after FreePackDate; opening one moves the date on.
                    long date = c == null ? 0 : Math.Max(c.created, c.freePackDate);
                    if (c == null || Get("packid") != "1" || Now < date + PackSeconds) return no;
                    c.freePackDate = Math.Max(date, Now - 2 * PackSeconds) + PackSeconds;
                    int kind = random.Next(1, 4);
                    if (kind == 1) c.credits += FreePackCredits;
                    JsonObject opened = Sync(s, c);
                    opened["success"] = "true";
                    opened["Reward"] = kind.ToString();
                    opened["credits"] = kind == 1 ? FreePackCredits.ToString() : "0";
                    return opened;
                }
            case "boughtSpecialOffer":
                return no;
            case "facebookreward":
                // The reward (twice the save slots) is given once, when a customer first links a Facebook id.
                string fb = Get("facebookid");
                if (c == null || string.IsNullOrEmpty(fb) || fb == "0") return no;
                if (!string.IsNullOrEmpty(Get("facebookemail"))) c.email = Get("facebookemail");
                if (c.facebookId != "0") return no;
                c.facebookId = fb;
                c.saveSlots *= 2;
                JsonObject reward = Sync(s, c);
                reward["success"] = "true";
                return reward;
            case "sendticket":
                if (c == null || string.IsNullOrWhiteSpace(Get("text"))) return no;
                s.bugReports.Add(new BugReport { custId = c.id, timestamp = Now, managerName = Get("managername"), text = Get("text") });
                return ok;
            case "sendSupportMessage":
                Ticket open = c == null ? null : s.tickets.LastOrDefault(t => t.custId == c.id && t.status != TicketClosed);
                if (c == null || string.IsNullOrWhiteSpace(Get("supportmessage")))
                {
                    no["ticketData"] = TicketJson(new Ticket(), new Message[0]);
                    return no;
                }
                if (open == null)
                {
                    open = new Ticket { ticketID = s.tickets.Select(t => t.ticketID).DefaultIfEmpty(0).Max() + 1, custId = c.id, name = Get("supportname") };
                    s.tickets.Add(open);
                }
                Message m = new Message { isCust = true, read = true, message = Get("supportmessage"), timestamp = Now };
                open.messages.Add(m);
                open.lastMessageTime = m.timestamp;
                ok["ticketData"] = TicketJson(open, new[] { m });
                return ok;
            case "uploadsavefile":
                // The save sent with a ticket, a chunk a post in order; a chunk sent again replaces it and those after it.
                Ticket sent = c == null ? null : s.tickets.FirstOrDefault(t => t.custId == c.id && t.ticketID.ToString() == Get("ticketid"));
                if (sent == null || !int.TryParse(Get("chunk"), out int chunk) || chunk > sent.saveChunks.Count) return no;
                sent.saveFile = Get("filename");
                sent.saveChunks.RemoveRange(chunk, sent.saveChunks.Count - chunk);
                sent.saveChunks.Add(Get("data") ?? "");
                return ok;
            case "getSupportInitialData":
                Ticket last = c == null ? null : s.tickets.LastOrDefault(t => t.custId == c.id);
                if (last == null) return new JsonObject { ["ticketData"] = TicketJson(new Ticket(), new Message[0]) };
                JsonObject data = new JsonObject { ["ticketData"] = TicketJson(last, last.messages) };
                foreach (Message read in last.messages) read.read = true;
                return data;
            case "getFAQInitialData":
                return new JsonObject { ["faqData"] = JsonSerializer.SerializeToNode(s.faq, options) };
        }
        return null;
    }

    /// <summary>The FAQ a new server starts with: the questions of the game's help text, a category for each section.</summary>
    static List<FaqCategory> DefaultFaq()
    {
        string[] titles = { "Getting started", "Tactics", "Transfers", "Club and money" };
        JsonNode help = JsonNode.Parse(UnityEngine.Resources.Load<UnityEngine.TextAsset>("help").text);
        return help["array"].AsArray().GroupBy(p => (int)p["dataID"]).Select(g => new FaqCategory
        {
            title = g.Key <= titles.Length ? titles[g.Key - 1] : "Help",
            questions = g.Select(p => ((string)p["paragraphText"]).Replace("<faqq>", "").Split("<faqa>")).Select(qa => new Question { q = qa[0], a = qa[1] }).ToList(),
        }).ToList();
    }

    static JsonObject Result(bool success) { return new JsonObject { ["success"] = success ? "true" : "false" }; }

    /// <summary>The account answer that StartBackendSyncCallback reads (values as text, as the server sends them).</summary>
    static JsonObject Sync(State s, Customer c)
    {
        NamePack pack = s.namepacks.Append(NoDataPack).FirstOrDefault(p => p.id == c.dataPackId) ?? s.namepacks.First();
        int unread = s.tickets.Where(t => t.custId == c.id).SelectMany(t => t.messages).Count(m => !m.isCust && !m.read);
        return new JsonObject
        {
            ["numSupportMsgs"] = unread.ToString(),
            ["st"] = Now.ToString(),
            ["CustomerSPData"] = new JsonObject
            {
                ["FreePackDate"] = Math.Max(c.created, c.freePackDate).ToString(),
                ["CustomerID"] = c.id.ToString(),
                ["PlatformUserID"] = c.platformId,
                ["PlatformUserName"] = c.platformUser,
                ["Language"] = c.lang,
                ["Registered"] = c.registered ? "1" : "0",
                ["NumSaveSlots"] = c.saveSlots.ToString(),
                ["FacebookID"] = c.facebookId,
                ["SpecialOfferTimestamp"] = "0000-00-00 00:00:00",
                ["DataPackName"] = pack.name,
                ["DataPackID"] = pack.id.ToString(),
                ["CountryCode"] = "",
                ["DataPackChanged"] = "1",
                ["Credits"] = c.credits.ToString(),
                // A customer without a name is sent as the text "null", which the game takes as "ask for one".
                ["ManagerName"] = c.managerName ?? "null",
                ["ForceUpdateClubImages"] = c.forceUpdateClubImages.ToString(),
            },
            ["settings"] = new JsonObject { ["ShowInterstitial"] = "0" },
        };
    }

    /// <summary>A ticket as the game's TicketData (numbers and booleans, read with JsonUtility).</summary>
    static JsonObject TicketJson(Ticket t, IEnumerable<Message> messages)
    {
        return new JsonObject
        {
            ["debug"] = 0, ["ticketID"] = t.ticketID, ["lastMessageTime"] = t.lastMessageTime, ["status"] = t.ticketID > 0 ? t.status : 0,
            ["messages"] = new JsonArray(messages.Select(m => (JsonNode)new JsonObject { ["isCust"] = m.isCust, ["message"] = m.message, ["timestamp"] = m.timestamp }).ToArray()),
        };
    }
}
