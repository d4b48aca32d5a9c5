/*
 * Drives the app on Phone against an in-process BackEnd and checks each screen as text. One back
 * end runs on a free port for the whole class, and every test instance points ApiClient at it.
 * Each instance also gets its own storage folder name, so later Run calls in the same test see the
 * login data stored by earlier ones.
 */
using NORLALIO.Core.Services;
using Stubs.Api;
using Stubs.Host;
using Xunit;

namespace NORLALIO.Tests;

public class AppTests {
    static readonly Uri backEnd = StartBackEnd();
    readonly string storage = Path.GetRandomFileName();

    public AppTests() {
        ApiClient.BaseAddress = backEnd;
    }

    static Uri StartBackEnd() {
        // Port 0 lets the operating system pick a free port, and this later --urls replaces the
        // 5080 default.
        var app = BackEnd.Build(["--urls", "http://127.0.0.1:0"]);
        app.StartAsync().Wait();
        return new Uri(app.Urls.First());
    }

    string Run(params string[] steps) {
        var phone = new Phone(storage);
        // Each step gets a fresh Phone on the same storage, and only the screen after the last
        // step is returned, with newlines turned into "|".
        return steps.Aggregate(phone.Start(), (_, step) => phone.Step(step)).Replace('\n', '|');
    }

    [Fact]
    public void LoginPageListsTheLocationsAndRefusesAWrongPasswordOrNoLocation() {
        Assert.Contains("(x) Wellarel|( ) Groningen", Run());
        Assert.StartsWith("Melding Login: Helaas is het inloggen mislukt. Controleer je gebruikersnaam en wachtwoord|//MainPage|", Run("usernameTextbox=jan", "passwordTextbox=welkom2", "Inloggen"));
        // Nothing listens on port 1, so every call in the next run fails and gives default.
        ApiClient.BaseAddress = new Uri("http://127.0.0.1:1/");
        Assert.StartsWith("Melding Login: Selecteer een locatie|//MainPage|", Run("Inloggen"));
    }

    [Fact]
    public async Task GoodLoginIsStoredAndOpensTheModulesAndTheLocationsReceipts() {
        Assert.Equal("//Modules|[Ontvangsten]", Run("usernameTextbox=jan", "passwordTextbox=welkom1", "locationPicker=Groningen", "Inloggen"));
        // SecureStorage.Default is still the Phone set by the last Run, so these reads come from
        // this test's files.
        var stored = await Task.WhenAll(new[] { "Location_Code", "UserName", "AppModule1", "PostPhysInventoryAllowed", "AuthToken" }.Select(SecureStorage.Default.GetAsync));
        Assert.Equal(["GRONINGEN", "jan", "true", "true"], stored[..4]);
        // The token is 32 random bytes written as hex, which gives 64 characters.
        Assert.Equal(64, stored[4].Length);
        Assert.Equal("//Receipts|- ONT-2001 Kratten fruit", Run("Ontvangsten"));
        // The back end never issued this token, so it answers 401 and the list stays empty.
        await SecureStorage.Default.SetAsync("AuthToken", "nep");
        Assert.Equal("//Receipts", Run("Ontvangsten"));
    }

    [Fact]
    public void ModulesOfferNoReceiptsWithoutAppModule1() {
        Assert.Equal("//Modules", Run("usernameTextbox=piet", "passwordTextbox=welkom2", "Inloggen"));
    }
}
