using System.Text.Json.Serialization;

/// <summary>The payload of an EndedHardCrash event: what the event logs said about the crash.</summary>
[System.Serializable]
public sealed class HardCrashDetails<TCause, TExceptionCode, TFaultingModule>
{
    [JsonPropertyName("cause")] public TCause Cause { get; }
    [JsonPropertyName("exception-code")] public TExceptionCode ExceptionCode { get; }
    [JsonPropertyName("faulting-module")] public TFaultingModule FaultingModule { get; }

    public HardCrashDetails(TCause cause, TExceptionCode exceptionCode, TFaultingModule faultingModule)
    {
        Cause = cause;
        ExceptionCode = exceptionCode;
        FaultingModule = faultingModule;
    }
}
