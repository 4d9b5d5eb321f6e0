// Stand-in for a Business Central service, as a program: serves on 127.0.0.1 until stopped (Ctrl+C, SIGTERM).
// Usage: BusinessCentral [--port N] [--instance BC] [--user U] [--password P] [--company NAME]
//                        [--extension ID,PUBLISHER,NAME,VERSION]...
using BusinessCentral.StandIn;

var options = new StandInOptions { Port = 7048 };
for (int i = 0; i + 1 < args.Length; i += 2)
{
    string value = args[i + 1];
    switch (args[i])
    {
        case "--port": options.Port = int.Parse(value); break;
        case "--instance": options.Instance = value; break;
        case "--user": options.UserName = value; break;
        case "--password": options.Password = value; break;
        case "--company": options.CompanyName = value; break;
        case "--extension":
            var parts = value.Split(',');
            options.Extensions.Add(new Extension(Guid.Parse(parts[0]), parts[1], parts[2], Version.Parse(parts[3])));
            break;
        default:
            Console.Error.WriteLine("Unknown option " + args[i]);
            return 2;
    }
}
await using var server = await StandInServer.StartAsync(options);
Console.WriteLine("Business Central stand-in listening on " + server.Address + options.Instance + "/");
// The host turns Ctrl+C and SIGTERM into a stop; the program ends once it is stopping.
var stop = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
server.Stopping.Register(() => stop.TrySetResult());
await stop.Task;
return 0;
