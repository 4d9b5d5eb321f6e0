using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Record for one table field as the outline query reports it: number, name and type text, the
/// FieldClass/CalcFormula, Caption, TableRelation, OptionMembers, Editable and DataClassification
/// properties when set, its obsolete state, the property overrides extensions apply to it, and the
/// index of the source (extension) that declares it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class OutlineFieldInfo
{
  internal int fieldNumber;

  internal string fieldName;

  internal string typeName;

  internal FSharpOption<Vallavan.Syntax.FieldClass> fieldClassOption;

  internal FSharpOption<Vallavan.Syntax.CalcFormula> calcFormulaOption;

  internal FSharpOption<string> captionOption;

  internal FSharpOption<string> tableRelationOption;

  internal FSharpOption<FSharpList<string>> optionMemberList;

  internal FSharpOption<bool> editableOption;

  internal FSharpOption<string> dataClassificationValue;

  internal FSharpOption<ObsoleteInfo> obsoleteInfo;

  internal FSharpList<OutlinePropertyPatch> propertyOverrideList;

  internal FSharpOption<int> sourceOption;

  public OutlineFieldInfo(int number, string name, string typeText, FSharpOption<Vallavan.Syntax.FieldClass> fieldClass, FSharpOption<Vallavan.Syntax.CalcFormula> calcFormula, FSharpOption<string> caption, FSharpOption<string> tableRelation, FSharpOption<FSharpList<string>> optionMembers, FSharpOption<bool> editable, FSharpOption<string> dataClassification, FSharpOption<ObsoleteInfo> obsolete, FSharpList<OutlinePropertyPatch> propertyOverrides, FSharpOption<int> source)
  {
    fieldNumber = number;
    fieldName = name;
    typeName = typeText;
    fieldClassOption = fieldClass;
    calcFormulaOption = calcFormula;
    captionOption = caption;
    tableRelationOption = tableRelation;
    optionMemberList = optionMembers;
    editableOption = editable;
    dataClassificationValue = dataClassification;
    obsoleteInfo = obsolete;
    propertyOverrideList = propertyOverrides;
    sourceOption = source;
  }
}
