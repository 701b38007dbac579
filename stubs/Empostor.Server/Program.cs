// Stand-in for the Empostor game server: loads the plug-in, connects each client given on the
// command line as NAME:LANGUAGE:FRIENDCODE (the code may be empty) and prints what happened.
using System;
using Empostor.Api.Innersloth;
using Empostor.Server;
using Microsoft.Extensions.Logging;

// Disposing the services at the end flushes the console logger.
using var services = PluginHost.Start(logging => logging.AddConsole());
foreach (var arg in args)
{
    var parts = arg.Split(':', 3);
    var client = new Client(parts[0], Enum.Parse<Language>(parts[1], ignoreCase: true), parts[2]);
    await PluginHost.RaiseClientConnectedAsync(services, client);
    Console.WriteLine(client.Reason is { } reason
        ? $"{client.Name}: kicked ({reason}): {client.Message}"
        : $"{client.Name}: stays connected");
}
