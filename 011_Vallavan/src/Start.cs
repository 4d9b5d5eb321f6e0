/// <summary>
/// The program's entry point. SelviTo.main carries F#'s [EntryPoint], which C# does not honour,
/// so this start calls it.
/// </summary>
internal static class Start
{
    private static int Main(string[] args) => SelviTo.main(args);
}
