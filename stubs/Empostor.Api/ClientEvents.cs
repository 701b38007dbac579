// Stand-in for the Empostor server's API: only the members that the plug-in uses.
using Empostor.Api.Net;

namespace Empostor.Api.Events.Client;

/// <summary>
/// Raised when a client has connected to the server.
/// </summary>
public interface IClientConnectedEvent
{
    IClient Client { get; }
}
