// Stand-in for the Empostor server's API: only the members that the plug-in uses.
using Empostor.Api.Innersloth;

namespace Empostor.Api.Localization;

/// <summary>
/// Names one text: the namespace of the resource that holds it, and its key there.
/// </summary>
public readonly record struct LocalizedMessageKey(string Namespace, string Key);

/// <summary>
/// Looks up the texts that plug-ins ship, in a client's language.
/// </summary>
public interface ILocalizationService
{
    string Get(LocalizedMessageKey key, Language language);
}
