namespace Vallavan.Basis
{
    /// Writes one JSON document per line to a stream.
    public partial class JsonLineWriter
    {
        /// <summary>
        /// Serializes the value, then appends the newline, so each call produces exactly one line.
        /// </summary>
        public async System.Threading.Tasks.ValueTask WriteAsync<T>(T value, System.Threading.CancellationToken cancellationToken)
        {
            await System.Text.Json.JsonSerializer.SerializeAsync(stream, value, jsonOptions, cancellationToken);
            await stream.WriteAsync(newLineBytes, cancellationToken);
        }
    } // :> class JsonLineWriter
}
