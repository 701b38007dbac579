/*
 * Tests for a plug-in that checks a connecting client's friend code. Each test builds a client,
 * raises the client-connected event through the host and then asserts whether the client was
 * kicked, what message it got and what was logged.
 */
using System;
using System.Threading.Tasks;
using Empostor.Api.Innersloth;
using Empostor.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Testing;
using Xunit;

namespace FriendCodeValidator.Tests;

/// <summary>
/// Each test starts the plug-in the way the host stand-in does, connects one client through the
/// client-connected event and reads what happened to it.
/// </summary>
public sealed class FriendCodeValidationTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own provider and an empty
    /// fake log collector.
    /// </summary>
    private readonly ServiceProvider _services = PluginHost.Start(logging => logging.AddFakeLogging());

    private async Task<Client> ConnectAsync(string? friendCode, Language language = Language.English)
    {
        var client = new Client("Bruno", language, friendCode);
        // The client is returned only after the event is awaited, so Reason and Message hold what
        // the handler set.
        await PluginHost.RaiseClientConnectedAsync(_services, client);
        return client;
    }

    /// <summary>
    /// Word order and letter case do not matter here: "aBLEaNT" passes.
    /// </summary>
    [Theory]
    [InlineData("AbleAnt#0001")]
    [InlineData("AntAble#0001")]
    [InlineData("aBLEaNT#1234")]
    public async Task ValidCodesStayConnected(string friendCode)
    {
        var client = await ConnectAsync(friendCode);

        Assert.Null(client.Reason);
    }

    [Fact]
    public async Task InvalidCodeIsKickedWithReasonInClientLanguageAndWarning()
    {
        var client = await ConnectAsync("Bad#12", Language.German);

        Assert.Equal(DisconnectReason.Kicked, client.Reason);
        Assert.Equal("Dein Freundescode ist ungültig.", client.Message);
        // There is exactly one record, a warning naming both the code and the player.
        var record = Assert.Single(_services.GetFakeLogCollector().GetSnapshot());
        Assert.Equal(LogLevel.Warning, record.Level);
        Assert.Contains("Bad#12", record.Message);
        Assert.Contains("Bruno", record.Message);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    public async Task MissingCodeStaysConnectedWithoutLog(string? friendCode)
    {
        // Null and empty mean no code at all, so there is no kick and no log, unlike "   ", which
        // is kicked.
        var client = await ConnectAsync(friendCode);

        Assert.Null(client.Reason);
        Assert.Empty(_services.GetFakeLogCollector().GetSnapshot());
    }

    /// <summary>
    /// These cases cover a missing '#', three or five digits, a space, a hyphen, a digit among the
    /// letters, whitespace only and a lone word.
    /// </summary>
    [Theory]
    [InlineData("AbleAnt0001")]
    [InlineData("AbleAnt#001")]
    [InlineData("AbleAnt#00001")]
    [InlineData("Able Ant#0001")]
    [InlineData("Able-Ant#0001")]
    [InlineData("Able1Ant#0001")]
    [InlineData("   ")]
    [InlineData("Able#0001")]
    public async Task CodesBreakingShapeOrWordRulesAreKicked(string friendCode)
    {
        var client = await ConnectAsync(friendCode);

        Assert.Equal(DisconnectReason.Kicked, client.Reason);
    }
}
