/*
 * Runs the whole app in memory against chosen settings and checks what the index page renders and
 * logs. App clears every configuration source before adding the given pairs, so no appsettings
 * file leaks into a test, and adds fake logging whose collector the tests read back.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Testing;
using Xunit;

namespace quaroNix.Tests;

public class IndexPageTests
{
    static WebApplicationFactory<Program> App(Dictionary<string, string> settings) =>
        new WebApplicationFactory<Program>().WithWebHostBuilder(b => b
            .ConfigureAppConfiguration((_, config) => { config.Sources.Clear(); config.AddInMemoryCollection(settings); })
            .ConfigureLogging(logging => logging.AddFakeLogging()));

    [Fact]
    public async Task PageShowsTheLicenceStateAndLogsItWhenInactive()
    {
        // An empty company with this subscription makes decoding fail, so the page should show
        // UNLICENSED and a log entry should record the exception error.
        using var app = App(new()
        {
            ["Settings:Company"] = "",
            ["Settings:SubscriptionID"] = "1582800111111",
            ["ConnectionStrings:EnvironmentLabelFilter"] = "Staging",
            ["ConnectionStrings:ManagedIdentity"] = "test-identity",
        });
        var page = await app.CreateClient().GetStringAsync("/");
        Assert.Contains("UNLICENSED", page);
        Assert.Contains("Staging", page);
        Assert.Contains("test-identity", page);
        Assert.Contains(app.Services.GetFakeLogCollector().GetSnapshot(),
            r => r.Message.StartsWith("LicenseMessage:Subscription: 1582800111111 exception error"));
    }

    [Fact]
    public async Task PageRendersWithoutManagedIdentity()
    {
        // With no ConnectionStrings entries the page must still render, and this subscription code
        // makes it show Not Configured.
        using var app = App(new() { ["Settings:SubscriptionID"] = "1000000000000000000000001" });
        var page = await app.CreateClient().GetStringAsync("/");
        Assert.Contains("Not Configured", page);
    }
}
