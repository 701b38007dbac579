// Stand-in for the Empostor server's API: only the members that the plug-in uses.
using Microsoft.Extensions.DependencyInjection;

namespace Empostor.Api.Plugins;

/// <summary>
/// A plug-in's start: the server creates it and lets it register its services.
/// </summary>
public interface IPluginStartup
{
    void ConfigureServices(IServiceCollection services);
}
