// Stand-in for the Lorvavan API server: hosting on 127.0.0.1 (Kestrel), the JSON envelope
// {Status, Messages, Payload, Exception}, cookie sessions, routing, and the seed loader.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace LorvavanServer
{
    /// <summary>Starts the stand-in server in-process (tests) or from <see cref="Program"/> (command line).</summary>
    public sealed class LorvavanServerHost : IDisposable, IAsyncDisposable
    {
        private WebApplication app;
        public ServerState State { get; private set; }
        /// <summary>Base URL without a trailing slash, e.g. http://127.0.0.1:5080 (what the app's "Hostname" preference takes).</summary>
        public string BaseUrl { get; private set; }
        public Uri BaseAddress => new Uri(BaseUrl + "/");
        /// <summary>The e-mails the server "sent" (also written to the console).</summary>
        public List<SentEmail> Emails => State.Emails;

        public static string DefaultDataFile => Path.Combine(Path.GetDirectoryName(typeof(LorvavanServerHost).Assembly.Location) ?? AppContext.BaseDirectory, "seed.json");

        /// <param name="port">Loopback port; 0 picks a free one.</param>
        /// <param name="dataFile">Seed data file; null means the seed.json shipped beside the server.</param>
        public static async Task<LorvavanServerHost> StartAsync(int port = 0, string dataFile = null)
        {
            var state = Json.LoadSeed(dataFile ?? DefaultDataFile);
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { Args = Array.Empty<string>() });
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(o => { o.Listen(IPAddress.Loopback, port); o.Limits.MaxRequestBodySize = 200_000_000; });
            var app = builder.Build();
            var api = new Api(state);
            app.Run(api.HandleAsync);
            await app.StartAsync();
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new LorvavanServerHost { app = app, State = state, BaseUrl = address.Replace("localhost", "127.0.0.1").TrimEnd('/') };
        }

        public async Task StopAsync()
        {
            if (app == null) return;
            var a = app; app = null;
            await a.StopAsync();
            await a.DisposeAsync();
        }
        /// <summary>Waits until the process is asked to stop (Ctrl+C, SIGTERM).</summary>
        public Task WaitForShutdownAsync() => app.WaitForShutdownAsync();
        public void Stop() => StopAsync().GetAwaiter().GetResult();
        public void Dispose() => Stop();
        public async ValueTask DisposeAsync() => await StopAsync();
    }

    /// <summary>What a handler answers: an envelope (Payload, Failed, Messages) or raw bytes.</summary>
    public class Reply
    {
        public int Code = 200;
        public bool Failed;
        public object Payload;
        public string[] Messages = Array.Empty<string>();
        public byte[] Raw;
        public string ContentType;
        public static Reply Ok(object payload) => new Reply { Payload = payload };
        public static Reply Fail(object payload, params string[] messages) => new Reply { Failed = true, Payload = payload, Messages = messages };
        public static Reply Bytes(byte[] bytes, string contentType) => new Reply { Raw = bytes, ContentType = contentType };
        public static Reply Http(int code, string message) => new Reply { Code = code, Failed = true, Messages = new[] { message } };

        public (int code, string type, byte[] body) Render()
        {
            if (Raw != null) return (Code, ContentType, Raw);
            var envelope = new Dictionary<string, object> { ["Status"] = Failed ? 1 : 0, ["Messages"] = Messages, ["Payload"] = Payload, ["Exception"] = null };
            return (Code, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes(envelope, Json.Options));
        }
    }

    /// <summary>Thrown by a handler (e.g. on a missing parameter) to answer with the reply it carries.</summary>
    public class ReplyException : Exception
    {
        public Reply Reply;
        public ReplyException(Reply reply) : base(reply.Messages.FirstOrDefault()) { Reply = reply; }
    }

    /// <summary>One request: its query, body, session and the state, for the handlers.</summary>
    public class Call
    {
        public const string CookieName = "ASP.NET_SessionId";
        private readonly ServerState s;
        public readonly HttpContext Http;
        public readonly string BodyText;
        public Session Session;

        public Call(ServerState state, HttpContext http, string body)
        {
            s = state; Http = http; BodyText = body;
            if (http.Request.Cookies.TryGetValue(CookieName, out var id) && id != null) s.Sessions.TryGetValue(id, out Session);
            if (Session != null && http.Request.Headers.TryGetValue("PortalHost", out var host)) Session.PortalHost = host.ToString();
        }

        public DateTime Now => s.Now;
        public UserAccount User => Session == null ? null : s.User(Session.UserGuid);
        public string Q(string name) => Http.Request.Query.TryGetValue(name, out var v) ? v.ToString() : null;
        public int I(string name, int fallback) => int.TryParse(Q(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : fallback;
        public Guid G(string name) => Guid.TryParse(Q(name), out var g) ? g
            : throw new ReplyException(Reply.Http(400, $"The parameter '{name}' is missing or is not a GUID."));
        public T Body<T>() where T : class
        {
            T body = null;
            try { body = string.IsNullOrWhiteSpace(BodyText) ? null : JsonSerializer.Deserialize<T>(BodyText, Json.Options); } catch (JsonException) { }
            return body ?? throw new ReplyException(Reply.Http(400, "The request body is missing or is not valid JSON."));
        }
        /// <summary>0-based page of pageSize (default 20); an empty list past the end.</summary>
        public List<T> Page<T>(IEnumerable<T> items)
        {
            int size = I("pageSize", 20), index = Math.Max(0, I("pageIndex", 0));
            if (size <= 0) size = 20;
            return items.Skip(index * size).Take(size).ToList();
        }

        public void StartSession(UserAccount user, Guid clientGuid, Guid divisionGuid)
        {
            if (Session != null) s.Sessions.Remove(Session.Id);
            Session = new Session { Id = Guid.NewGuid().ToString("N"), UserGuid = user.UserGuid, ClientGuid = clientGuid, DivisionGuid = divisionGuid, PortalHost = Http.Request.Headers["PortalHost"].ToString() };
            s.Sessions[Session.Id] = Session;
            Http.Response.Cookies.Append(CookieName, Session.Id, new CookieOptions { Path = "/", HttpOnly = true });
        }
        public void EndSession()
        {
            if (Session != null) s.Sessions.Remove(Session.Id);
            Session = null;
            Http.Response.Cookies.Delete(CookieName, new CookieOptions { Path = "/" });
        }
    }

    /// <summary>Routing: "VERB /Controller/Action" to a handler; calls not marked public need a session.</summary>
    public partial class Api
    {
        private readonly ServerState s;
        private readonly Dictionary<string, (bool open, Func<Call, Reply> handler)> routes = new(StringComparer.OrdinalIgnoreCase);

        public Api(ServerState state)
        {
            s = state;
            MapAccount();
            MapWork();
        }

        private void Get(string path, Func<Call, Reply> handler, bool open = false) => routes["GET " + path] = (open, handler);
        private void Post(string path, Func<Call, Reply> handler, bool open = false) => routes["POST " + path] = (open, handler);
        private static Reply Ok(object payload) => Reply.Ok(payload);
        private static Reply Fail(object payload, params string[] messages) => Reply.Fail(payload, messages);

        public async Task HandleAsync(HttpContext http)
        {
            var path = Regex.Replace(http.Request.Path.Value ?? "/", "/{2,}", "/").TrimEnd('/');
            string body;
            using (var reader = new StreamReader(http.Request.Body, Encoding.UTF8)) body = await reader.ReadToEndAsync();
            (int code, string type, byte[] bytes) result;
            lock (s)
            {
                var call = new Call(s, http, body);
                Reply reply;
                if (!routes.TryGetValue(http.Request.Method + " " + path, out var route))
                    reply = routes.Keys.Any(k => k.EndsWith(" " + path, StringComparison.OrdinalIgnoreCase))
                        ? Reply.Http(405, $"{path} does not take {http.Request.Method}.") : Reply.Http(404, $"There is no endpoint {path}.");
                else if (!route.open && call.User == null)
                    reply = Reply.Http(401, "You are not signed in.");
                else
                {
                    try { reply = route.handler(call); }
                    catch (ReplyException e) { reply = e.Reply; }
                    catch (Exception e) { reply = Reply.Http(500, e.Message); }
                }
                result = reply.Render();
                s.Log($"[server] {http.Request.Method} {path}{http.Request.QueryString} -> {result.code}{(reply.Raw != null ? $" ({result.bytes.Length} bytes)" : reply.Failed ? " failed: " + string.Join(" ", reply.Messages) : "")}");
            }
            http.Response.StatusCode = result.code;
            http.Response.ContentType = result.type;
            http.Response.ContentLength = result.bytes.Length;
            await http.Response.Body.WriteAsync(result.bytes);
        }

        /// <summary>Stand-in for a mail server: the e-mail is written to the console and kept in the state.</summary>
        private void Mail(string to, string subject, string body, string token)
        {
            s.Emails.Add(new SentEmail { To = to, Subject = subject, Body = body, Token = token, Sent = s.Now });
            Console.WriteLine($"----- e-mail to {to} -----\nSubject: {subject}\n\n{body}\n--------------------------");
        }
    }

    /// <summary>JSON as the client reads it: PascalCase, enums as integers, times as local wall-clock time with no offset.</summary>
    public static class Json
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Converters = { new WireDate() },
        };

        public static ServerState LoadSeed(string path)
        {
            lock (Options)
            {
                var now = DateTime.Now;
                WireDate.Base = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                return JsonSerializer.Deserialize<ServerState>(File.ReadAllText(path), Options);
            }
        }
    }

    /// <summary>
    /// Writes times as yyyy-MM-ddTHH:mm:ss. Reads those, and in the seed file times relative to the server's start:
    /// "now", "now-90m", "now+1d+2h", "today 09:00", "today-3d 17:30".
    /// </summary>
    public class WireDate : JsonConverter<DateTime>
    {
        public static DateTime Base = DateTime.Now;
        private static readonly Regex Relative = new(@"^(now|today)((?:\s*[+-]\s*\d+\s*[dhm])*)(?:\s+(\d{1,2}):(\d{2}))?$", RegexOptions.IgnoreCase);

        public static DateTime Parse(string text)
        {
            var m = Relative.Match(text.Trim());
            if (!m.Success) return DateTime.SpecifyKind(DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind), DateTimeKind.Unspecified);
            var t = m.Groups[1].Value.Equals("now", StringComparison.OrdinalIgnoreCase) ? Base : Base.Date;
            foreach (Match p in Regex.Matches(m.Groups[2].Value, @"([+-])\s*(\d+)\s*([dhm])"))
            {
                int n = int.Parse(p.Groups[2].Value) * (p.Groups[1].Value == "-" ? -1 : 1);
                t = p.Groups[3].Value switch { "d" => t.AddDays(n), "h" => t.AddHours(n), _ => t.AddMinutes(n) };
            }
            if (m.Groups[3].Success) t = t.Date.AddHours(int.Parse(m.Groups[3].Value)).AddMinutes(int.Parse(m.Groups[4].Value));
            return t;
        }

        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => Parse(reader.GetString());
        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss", CultureInfo.InvariantCulture));
    }
}
