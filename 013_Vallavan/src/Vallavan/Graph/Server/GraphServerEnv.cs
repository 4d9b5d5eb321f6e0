namespace Vallavan.Graph.Server;

using System.Globalization;

/// <summary>
/// Specifies and validates environment for running
/// Code Graph Server.
/// </summary>
public static class GraphServerEnv
{
    /// <summary>
    /// Location of the folder where graph server Jar
    /// is located.
    /// </summary>
    public static string graphServerPath
    {
        get;
    } = Path.Join(Vallavan.Basis.PrismEnv.CommonApplicationDataPath, "GraphServer");

    /// <summary>
    /// Location of "temp-data" folder where service and temporary
    /// repository data are created.
    /// </summary>
    public static string tempDataPath
    {
        get;
    } = Path.Join(Vallavan.Basis.PrismEnv.LocalApplicationDataPath, "CodeGraph-Temp");

    /// <summary>
    /// Location of graph server JAR file within the graph server folder.
    /// </summary>
    public static string jarFilePath
    {
        // Static initializers run in declaration order, so graphServerPath must stay declared
        // above this property.
        get;
    } = Path.Combine(graphServerPath, "graph-server-main.jar");

    /// <summary>
    /// Validates that graph server path and JAR
    /// file can be accessed programmatically.
    /// </summary>
    public static void validate()
    {
        // The folder is checked first, so a missing folder is reported as the path rather than as
        // a missing JAR.
        if (!Directory.Exists(graphServerPath))
        {
            throw new GraphServerEnvException(
                "Path not found " + graphServerPath);
        }

        if (!File.Exists(jarFilePath))
        {
            throw new GraphServerEnvException("JAR file not found " + jarFilePath);
        }
    }

    /// <summary>
    /// Resolves service data path for given service id based
    /// on current environment setup.
    /// </summary>
    public static string resolveServiceDataPath(CodeGraphServiceId serviceId)
    {
        // Formatting with the invariant culture keeps the folder name the same whatever the
        // current culture is.
        var serviceIdText = (object)serviceId is IFormattable formattable
            ? formattable.ToString(null, CultureInfo.InvariantCulture)
            : serviceId.ToString();
        // A null id text falls back to "", which gives tempDataPath itself.
        return Path.Combine(tempDataPath, serviceIdText ?? "");
    }
}
