using System.Linq;
using System.Text;
using Vallavan.Workspace.Recorder;

namespace Vallavan.Tests.Workspace;

public class RecorderRedactionTests
{
    private static string Redact(string json, out WorkspaceRecorderRedaction.RedactionEvent[] events)
    {
        var (bytes, found) = WorkspaceRecorderRedaction.redactJsonBytes(Encoding.UTF8.GetBytes(json));
        events = found.ToArray();
        return Encoding.UTF8.GetString(bytes);
    }

    [Fact]
    public void SecretNamedSettingAndSecretShapedValueAreHidden()
    {
        string launch = """
            {
              // launch.json of an AL project
              "configurations": [
                {
                  "name": "Sandbox",
                  "server": "https://bc.example",
                  "password": "hunter2-very-secret",
                  "startupObjectId": 22,
                  "environmentSetupScript": "connect -u admin https://admin:Pa55w0rd@bc.example/path",
                },
              ],
            }
            """;

        string redacted = Redact(launch, out var events);

        Assert.DoesNotContain("hunter2-very-secret", redacted);
        Assert.DoesNotContain("Pa55w0rd", redacted);
        var configuration = System.Text.Json.Nodes.JsonNode.Parse(redacted)!["configurations"]![0]!;
        Assert.Equal(WorkspaceRecorderRedaction.RedactedValue, (string)configuration["password"]!);
        Assert.Equal("https://bc.example", (string)configuration["server"]!);
        Assert.Contains(events, e => e.Path == "configurations[0].password" && e.Rule == "nameSuffix" && !e.Dropped);
        Assert.Contains(events, e => e.Path == "configurations[0].environmentSetupScript" && e.Rule.StartsWith("valueShape:"));
    }

    [Fact]
    public void WordListsAreDroppedAndChoicesNamedLikeSecretsAreKept()
    {
        string settings = """{ "cSpell.words": ["Vallavan"], "sqltools.askForPassword": true, "mssql.savePassword": "yes" }""";

        string redacted = Redact(settings, out var events);

        Assert.DoesNotContain("Vallavan", redacted);
        Assert.Contains("askForPassword", redacted);
        Assert.Contains("\"yes\"", redacted);
        Assert.Single(events);
        Assert.True(events[0].Dropped);
    }

    [Fact]
    public void DocumentWithoutSecretsOrThatDoesNotParseComesBackUnchanged()
    {
        string clean = """{ "al.packageCachePath": ["./.alpackages"] }""";
        Assert.Equal(clean, Redact(clean, out var none));
        Assert.Empty(none);

        string yaml = "password: hunter2\n";
        Assert.Equal(yaml, Redact(yaml, out var noEvents));
        Assert.Empty(noEvents);
    }
}
