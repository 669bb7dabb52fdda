// Replacement for the ministry's content server that the FENTEVEX app reads at App.db_pre and
// App.xls_pre, which can't be had here. It is not the real server: every answer is computed for
// the request from data.json beside this file, and complaints are kept in memory only.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace FENTEVEX.Server
{
    public record Complaint(int Type, string Name, string Mobile, string Mail, string Comp);

    public static class ContentServer
    {
        public const string DefaultUrl = "http://127.0.0.1:8055";

        /// <summary>
        /// Every complaint and suggestion received, in order, for a caller in the same process.
        /// </summary>
        public static readonly List<Complaint> Complaints = new List<Complaint>();

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static void Main(string[] args)
        {
            Build(args, Path.Combine(AppContext.BaseDirectory, "data.json")).Run();
        }

        /// <summary>
        /// Listens on DefaultUrl unless --urls names other addresses.
        /// </summary>
        public static WebApplication Build(string[] args, string dataFile)
        {
            var data = JsonNode.Parse(File.ReadAllText(dataFile))!.AsObject();
            var builder = WebApplication.CreateBuilder(args);
            if (builder.Configuration["urls"] == null)
                builder.WebHost.UseUrls(DefaultUrl);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();

            JsonArray Records(string kind) => data[kind]!.AsArray();
            IResult Json(JsonNode? node) => Results.Json(node, Options);
            string? Text(JsonNode? record, string key) => (string?)record?[key];

            var news = Records("news").OrderByDescending(n => DateTime.Parse(Text(n, "newsdate")!)).ToList();
            var services = Records("services");

            // The distinct values of key among the services whose filterKey equals value.
            IResult Distinct(string? filterKey, string? value, string key) => Results.Json(services
                .Where(s => filterKey == null || Text(s, filterKey) == value)
                .Select(s => Text(s, key)).Distinct().ToList(), Options);

            app.MapGet("/lastnews", () => Results.Json(news.Take(5).Select(n => Text(n, "title")).ToList(), Options));
            app.MapGet("/news", () => Json(new JsonArray(news.Select(n => (JsonNode)new JsonObject
            {
                ["id"] = Text(n, "id"),
                ["title"] = Text(n, "title"),
                ["brief"] = Text(n, "brief"),
                ["newsdate"] = Text(n, "newsdate"),
                ["pic"] = Text(n, "pic")
            }).ToArray())));
            app.MapGet("/getnews", (string? id) =>
                news.FirstOrDefault(n => Text(n, "id") == id) is JsonNode item ? Json(item["details"]) : Results.NotFound());
            app.MapGet("/page", (string? id) =>
                id != null && data["pages"]![id] is JsonNode page ? Json(page) : Results.NotFound());

            foreach (var kind in new[] { "ads", "invests", "visions", "journies", "projects", "addresses" })
                app.MapGet("/" + kind, () => Json(Records(kind)));

            app.MapGet("/sectors", () => Distinct(null, null, "Sector"));
            app.MapGet("/corps", (string? sector) => Distinct("Sector", sector, "Corp"));
            app.MapGet("/snames", (string? corp) => Distinct("Corp", corp, "Name"));
            app.MapGet("/ssubnames", (string? name) => Distinct("Name", name, "SubName"));
            app.MapGet("/service", (string? subname) =>
                services.FirstOrDefault(s => Text(s, "SubName") == subname) is JsonNode service ? Json(service) : Results.NotFound());

            app.MapGet("/comp", (int type, string? name, string? mobile, string? mail, string? comp) =>
            {
                var complaint = new Complaint(type, name ?? "", mobile ?? "", mail ?? "", comp ?? "");
                lock (Complaints)
                    Complaints.Add(complaint);
                Console.WriteLine(complaint);
                return Results.Ok();
            });
            return app;
        }
    }
}
