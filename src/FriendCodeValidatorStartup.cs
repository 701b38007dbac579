using Empostor.Api.Events;
using Empostor.Api.Plugins;
using Microsoft.Extensions.DependencyInjection;

namespace Empostor.Plugins.FriendCodeValidator;

/// <summary>
/// The plug-in's start. The server creates it and calls ConfigureServices, which registers the
/// one listener that checks every connecting client's friend code.
/// </summary>
public sealed class FriendCodeValidatorStartup : IPluginStartup
{
    /// <summary>
    /// Registers FriendCodeValidationListener as a singleton event listener; the server hands it
    /// the logger and the localization service.
    /// </summary>
    public void ConfigureServices(IServiceCollection services)
    {
        services.AddSingleton<IEventListener, FriendCodeValidationListener>();
    }
}
