using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Record for one table key as the outline query reports it: its name, whether it is the primary
/// (first declared) key, its field names, the Unique and Clustered properties when set, and the
/// index of the source (extension) that declares it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class OutlineKeyInfo
{
  internal string keyName;

  internal bool primaryFlag;

  internal FSharpList<string> fieldList;

  internal FSharpOption<bool> uniqueOption;

  internal FSharpOption<bool> clusteredOption;

  internal FSharpOption<int> keySource;

  public OutlineKeyInfo(string name, bool primary, FSharpList<string> fields, FSharpOption<bool> unique, FSharpOption<bool> clustered, FSharpOption<int> source)
  {
    keyName = name;
    primaryFlag = primary;
    fieldList = fields;
    uniqueOption = unique;
    clusteredOption = clustered;
    keySource = source;
  }
}
