// Stand-in for the Empostor game server, which no registry serves: it loads the plug-in, hands it
// logging and localization, and raises the client-connected event. Nothing more of the server.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Empostor.Api.Events;
using Empostor.Api.Events.Client;
using Empostor.Api.Innersloth;
using Empostor.Api.Localization;
using Empostor.Api.Net;
using Empostor.Api.Plugins;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Empostor.Server;

/// <summary>
/// Loads the plug-in's assembly, lets each of its IPluginStartup classes register its services,
/// and raises events on the registered listeners.
/// </summary>
public static class PluginHost
{
    public const string PluginAssemblyName = "Empostor.Plugins.FriendCodeValidator";

    /// <summary>
    /// Builds the services of the server and the plug-in: logging as configureLogging sets it up,
    /// the localization service, and what each IPluginStartup in the plug-in registers.
    /// </summary>
    public static ServiceProvider Start(Action<ILoggingBuilder> configureLogging)
    {
        var services = new ServiceCollection();
        services.AddLogging(configureLogging);
        services.AddSingleton<ILocalizationService>(new JsonLocalizationService(Path.Combine(AppContext.BaseDirectory, "Localization")));
        var plugin = Assembly.Load(new AssemblyName(PluginAssemblyName));
        foreach (var type in plugin.GetTypes().Where(t => typeof(IPluginStartup).IsAssignableFrom(t) && t is { IsClass: true, IsAbstract: false }))
        {
            var startup = (IPluginStartup)Activator.CreateInstance(type)!;
            startup.ConfigureServices(services);
        }
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// Raises the client-connected event: each [EventListener] method that takes an
    /// IClientConnectedEvent, on every registered listener, is invoked and awaited in turn.
    /// </summary>
    public static async Task RaiseClientConnectedAsync(IServiceProvider services, IClient client)
    {
        var e = new ClientConnectedEvent(client);
        foreach (var listener in services.GetServices<IEventListener>())
        {
            var methods = listener.GetType().GetMethods().Where(m =>
                m.GetCustomAttribute<EventListenerAttribute>() != null &&
                m.GetParameters() is [var p] && p.ParameterType == typeof(IClientConnectedEvent));
            foreach (var method in methods)
            {
                await (ValueTask)method.Invoke(listener, [e])!;
            }
        }
    }

    private sealed record ClientConnectedEvent(IClient Client) : IClientConnectedEvent;
}

/// <summary>
/// Reads a plug-in's texts from Localization/&lt;namespace&gt;.json: under each key, one text per
/// Language member's name.
/// </summary>
public sealed class JsonLocalizationService : ILocalizationService
{
    private readonly string _folder;

    public JsonLocalizationService(string folder)
    {
        _folder = folder;
    }

    public string Get(LocalizedMessageKey key, Language language)
    {
        using var json = JsonDocument.Parse(File.ReadAllText(Path.Combine(_folder, key.Namespace + ".json")));
        return json.RootElement.GetProperty(key.Key).GetProperty(language.ToString()).GetString()!;
    }
}

/// <summary>
/// A connecting client; it records how it was disconnected, if it was.
/// </summary>
public sealed class Client : IClient
{
    public Client(string name, Language language, string? friendCode)
    {
        Name = name;
        Language = language;
        FriendCode = friendCode;
    }

    public string Name { get; }

    public Language Language { get; }

    public string? FriendCode { get; }

    public DisconnectReason? Reason { get; private set; }

    public string? Message { get; private set; }

    public ValueTask DisconnectAsync(DisconnectReason reason, string? message = null)
    {
        Reason = reason;
        Message = message;
        return ValueTask.CompletedTask;
    }
}
