// Stand-in for the Empostor server's API: only the members that the plug-in uses.
namespace Empostor.Api.Innersloth;

/// <summary>
/// Why a client was disconnected.
/// </summary>
public enum DisconnectReason
{
    Kicked,
}

/// <summary>
/// A client's language: those that the plug-in ships its texts in.
/// </summary>
public enum Language
{
    English,
    French,
    German,
    Spanish,
}
