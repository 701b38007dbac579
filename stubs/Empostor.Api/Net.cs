// Stand-in for the Empostor server's API: only the members that the plug-in uses.
using System.Threading.Tasks;
using Empostor.Api.Innersloth;

namespace Empostor.Api.Net;

/// <summary>
/// A client connected to the server.
/// </summary>
public interface IClient
{
    string Name { get; }

    Language Language { get; }

    /// <summary>
    /// The client's friend code, or null when it sent none.
    /// </summary>
    string? FriendCode { get; }

    /// <summary>
    /// Disconnects the client, with the reason and a message that the client shows.
    /// </summary>
    ValueTask DisconnectAsync(DisconnectReason reason, string? message = null);
}
