using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Trial;

/// <summary>
/// What the user enters to request a trial licence; TrialLicenseClient.requestAsync copies it into
/// the request body. The fields keep the names Analysis.TrialLicenseComparer reads.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TrialLicenseOptions
{
    internal string eww;
    internal string ewx;
    internal string ewy;
    internal string ewz;
    internal string exa;
    internal string exb;
    internal string exc;

    public string Name => eww;
    public string Email => ewx;
    public string Company => ewy;
    public string Phone => ewz;
    public string HowDidYouLearn => exa;
    public string Version => exb;
    public string MachineCode => exc;

    public TrialLicenseOptions(string name, string email, string company, string phone, string howDidYouLearn, string version, string machineCode)
    {
        eww = name;
        ewx = email;
        ewy = company;
        ewz = phone;
        exa = howDidYouLearn;
        exb = version;
        exc = machineCode;
    }
}
