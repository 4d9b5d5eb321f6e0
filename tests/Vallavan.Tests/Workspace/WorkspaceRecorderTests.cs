using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Vallavan.Workspace.Recorder;

namespace Vallavan.Tests.Workspace;

public class WorkspaceRecorderTests
{
    [Fact]
    public async Task RecordCommandRecordsAFolderWithItsLaunchSecretRedactedAndPlayBringsItBack()
    {
        string root = Directory.CreateTempSubdirectory("rec-").FullName;
        try
        {
            string app = Path.Combine(root, "App");
            Directory.CreateDirectory(Path.Combine(app, ".vscode"));
            File.WriteAllText(Path.Combine(app, "app.json"), """{ "id": "11111111-1111-1111-1111-111111111111", "name": "App", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(app, "Hello.al"), "codeunit 50100 Hello { }");
            File.WriteAllText(Path.Combine(app, ".vscode", "launch.json"), """{ "configurations": [ { "name": "Sandbox", "password": "hunter2-very-secret" } ] }""");
            string cache = Directory.CreateDirectory(Path.Combine(root, "cache")).FullName;
            string output = Path.Combine(root, "app.prismrec");

            int code = await Vallavan.PrismCmd.Record.recordAsync(app, output, cache, Path.Combine(root, "no-settings.json"), false, CancellationToken.None);

            Assert.Equal(0, code);
            string xml = File.ReadAllText(output);
            var fileRefs = XDocument.Parse(xml).Descendants("FileRef").ToList();
            Assert.Contains(fileRefs, f => (string)f.Attribute("kind") == "AppJson");
            Assert.Contains(fileRefs, f => (string)f.Attribute("kind") == "LaunchJson");
            Assert.DoesNotContain(fileRefs, f => (string)f.Attribute("kind") == "Al");
            string contents = string.Concat(XDocument.Parse(xml).Descendants("FileContent")
                .Select(c => Encoding.UTF8.GetString(Convert.FromBase64String(c.Value))));
            Assert.Contains("\"publisher\": \"Me\"", contents);
            Assert.DoesNotContain("hunter2-very-secret", contents);
            Assert.Contains("Files redacted : 1", File.ReadAllText(output + ".redactions.txt"));

            string played = Path.Combine(root, "played");
            var result = await WorkspacePlayer.playAsync(output, played, CancellationToken.None);
            string replayedApp = WorkspacePlayer.CombinePath(Path.Combine(played, "workspace"), result.WorkspaceRoot);
            Assert.Equal(File.ReadAllText(Path.Combine(app, "app.json")), File.ReadAllText(Path.Combine(replayedApp, "app.json")));
            string replayedLaunch = File.ReadAllText(Path.Combine(replayedApp, ".vscode", "launch.json"));
            Assert.Contains("Sandbox", replayedLaunch);
            Assert.DoesNotContain("hunter2-very-secret", replayedLaunch);
            Assert.False(File.Exists(Path.Combine(replayedApp, "Hello.al")));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
