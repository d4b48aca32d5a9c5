// Stand-in for the company's back-end API.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using NORLALIO.Api.Models;

namespace Stubs.Api;

public static class BackEnd {
    record Credentials(string Username, string Password);

    static readonly ApiLocation[] locations = [new("WELLAREL", "Wellarel"), new("GRONINGEN", "Groningen"), new("ZWOLLE", "Zwolle")];

    static readonly Dictionary<Credentials, ApiAuthResult> users = new() {
        [new("jan", "welkom1")] = new(true, null, true, true),
        [new("piet", "welkom2")] = new(true, null, false, false),
    };

    static readonly Dictionary<string, ApiReceipt[]> receipts = new() {
        ["WELLAREL"] = [new("ONT-1001", "Pallets dakpannen"), new("ONT-1002", "Rollen isolatie")],
        ["GRONINGEN"] = [new("ONT-2001", "Kratten fruit")],
    };

    public static WebApplication Build(string[] args) {
        var app = WebApplication.CreateBuilder(["--urls", "http://localhost:5080", .. args]).Build();
        var tokens = new ConcurrentDictionary<string, bool>();
        app.MapGet("/locations", () => locations);
        app.MapPost("/authenticate", (Credentials credentials) => {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            return users.TryGetValue(credentials, out var user) && tokens.TryAdd($"Bearer {token}", true) ? user with { Token = token } : new(false, null, false, false);
        });
        app.MapGet("/locations/{code}/receipts", (string code, HttpRequest request) =>
            tokens.ContainsKey(request.Headers.Authorization.ToString()) ? Results.Ok(receipts.GetValueOrDefault(code, [])) : Results.Unauthorized());
        return app;
    }

    public static void Main(string[] args) => Build(args).Run();
}
