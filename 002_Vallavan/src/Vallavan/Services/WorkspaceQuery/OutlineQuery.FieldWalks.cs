/*
 * Flattens binary-sequence syntax trees into F# lists of outline records, each tagged with the
 * optional source number passed in. The trees cover view changes, keys, events, enum values,
 * fields and field modifications. Each walker uses an explicit Stack instead of recursion, so
 * deeply nested sequences do not grow the call stack. Most walkers prepend onto a caller-supplied
 * accumulator, so results from several trees can be chained. Field walks also gather trigger
 * children through walkTriggers and modify sections through modifySection, and
 * attachModifySections regroups a finished node list, passing anchored change sections to
 * tryHostTriggers.
 */
namespace Vallavan.Services.WorkspaceQuery;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Runtime.CompilerServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System.Collections.Immutable;
using System.Collections.Generic;
using Vallavan.Index;
using Vallavan.Syntax;

public static partial class OutlineQuery

{
    /// <summary>
    /// Collects, for each modified anchor, the Caption and SharedLayout overrides found in Modify
    /// view changes and skips every other change kind. Results are prepended to acc, so the
    /// returned list holds this tree's entries in source order followed by acc.
    /// </summary>
    [CompilationArgumentCounts([1, 1, 1])]
internal static FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> walkViewMods(ViewChange root, FSharpOption<int> srcOpt, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> acc) {
    Stack<ViewChange> work = new Stack<ViewChange>();
    work.Push(root);
    var result = acc;
    while ((work.Count > 0)) {
        var current = work.Pop();
        {
            var matchValue = current;
            if (matchValue is ViewChange.ViewChangeSequence) {
                ViewChange.ViewChangeSequence vs = (ViewChange.ViewChangeSequence)current;
                (ViewChange a, ViewChange b) = vs.Item;
                // Pushing a before b means b is popped first, and because each hit is consed onto
                // the front, a ends up ahead of b. For Sequence(x, y) the pops go y then x, giving
                // [x; y; ...acc].
                work.Push(a);
                work.Push(b);
            } else if (matchValue is ViewChange._ViewChange) {
                ViewChange._ViewChange v = (ViewChange._ViewChange)current;
                var item = v.Item;
                var concrete = item.Item1;
                if (concrete is ConcreteViewChange.Modify) {
                    ConcreteViewChange.Modify mod = (ConcreteViewChange.Modify)concrete;
                    var prop = mod.modification;
                    var ident = mod.anchor;
                    // An F# None option is null, so with no source number nothing is collected,
                    // even when the properties are present.
                    if (srcOpt != null) {
                        var src = srcOpt.Value;
                        var collected = new List<OutlinePropertyPatch>();
                        var caption = tryLabelText(prop, "Caption");
                        if (caption != null) {
                            collected.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewCaption(caption.Value), src));
                        }
                        var sharedLayout = Vallavan.Syntax.Extensions.TryFindBooleanProperty(prop, "SharedLayout");
                        if (sharedLayout != null) {
                            collected.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewSharedLayout(sharedLayout.Value), src));
                        }
                        var patches = ListModule.OfSeq<OutlinePropertyPatch>(collected);
                        // An anchor whose modification sets neither property adds no entry, rather
                        // than an entry with an empty list.
                        if (!patches.IsEmpty) {
                            result = FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Cons(new Tuple<string, FSharpList<OutlinePropertyPatch>>(ident.Name, patches), result);
                        }
                    }
                }
            }
        }
    }
    return result;
}

/// <summary>
/// Maps each analysis view change through CaptionPatchSelector and concatenates the lists it yields
/// in input order; every selector call gets the same srcOpt.
/// </summary>
[CompilationArgumentCounts([1, 1])]
internal static FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> walkAnalysisViewMods(FSharpList<AnalysisViewChange> changes, FSharpOption<int> srcOpt) {
    return ListModule.Collect<AnalysisViewChange, Tuple<string, FSharpList<OutlinePropertyPatch>>>(new CaptionPatchSelector(srcOpt), changes);
}

/// <summary>
/// Builds key records in source order ahead of acc, then rebuilds the first record of the combined
/// list with its second constructor argument set to true; every other record carries false.
/// </summary>
[CompilationArgumentCounts([1, 1, 1])]
internal static FSharpList<OutlineKeyInfo> walkKeys(Key root, FSharpOption<int> src, FSharpList<OutlineKeyInfo> acc) {
    Stack<Key> work = new Stack<Key>();
    work.Push(root);
    var result = acc;
    while ((work.Count > 0)) {
        var current = work.Pop();
        {
            var matchValue = current;
            if (matchValue is Key.KeySequence) {
                Key.KeySequence ks = (Key.KeySequence)current;
                (Key a, Key b) = ks.Item;
                work.Push(a);
                work.Push(b);
            } else if (matchValue is Key._Key) {
                Key._Key kd = (Key._Key)current;
                var item = kd.Item;
                var props = item.Item4;
                var name = item.Item2;
                var fields = item.Item3;
                // Key fields become their identifier names, and Unique and Clustered stay None
                // when the property is absent.
                result = FSharpList<OutlineKeyInfo>.Cons(new OutlineKeyInfo(name.Name, false, ListModule.Map<Identifier, string>(IdentifierNameMapper.SharedInstance, fields), Vallavan.Syntax.Extensions.TryFindBooleanProperty(props, "Unique"), Vallavan.Syntax.Extensions.TryFindBooleanProperty(props, "Clustered"), src), result);
            }
        }
    }
    FSharpList<OutlineKeyInfo> parities = result;
    // TailOrNull is null only for the empty list, so this branch runs whenever at least one record
    // exists. If the tree yielded no key but acc is non-empty, acc's head is the record marked.
    if (!(parities.TailOrNull is null)) {
        FSharpList<OutlineKeyInfo> parity = parities;
        FSharpList<OutlineKeyInfo> tail = parity.TailOrNull;
        OutlineKeyInfo head = parity.HeadOrDefault;
        return FSharpList<OutlineKeyInfo>.Cons(new OutlineKeyInfo(head.keyName, true, head.fieldList, head.uniqueOption, head.clusteredOption, head.keySource), tail);
    } else {
        return result;
    }
}

/// <summary>
/// Returns the smallest annotation index kept by StartIndexFilter, which is built from the
/// identifier's start, or the identifier start itself when no index is kept. Example: start 120
/// with kept indices 95 and 80 returns 80, and with none kept it returns 120.
/// </summary>
[CompilationArgumentCounts([1, 1])]
internal static int declarationStart(FSharpList<Annotation> annotations, Identifier id) {
    int start = id.Position.StartIndex;
    FSharpList<int> usable = ListModule.Filter<int>(new StartIndexFilter(start), ListModule.Map<Annotation, int>(AnnotationIndexSelector.SharedInstance, annotations));
    if (usable.TailOrNull is null) {
        return start;
    } else {
        // Computes the minimum by hand over the non-empty list, seeded with its head.
        int acc = usable.HeadOrDefault;
        var t = usable.TailOrNull;
        while (!t.IsEmpty) {
            int current = t.HeadOrDefault;
            if (current < acc) {
                acc = current;
            }
            t = t.TailOrNull;
        }
        return acc;
    }
}

/// <summary>
/// Turns each event declaration into a record that always has global scope, and prepends the
/// records in source order ahead of acc, as walkViewMods does.
/// </summary>
[CompilationArgumentCounts([1, 1, 1])]
internal static FSharpList<OutlineEventInfo> walkEvents(EventDeclaration root, FSharpOption<int> src, FSharpList<OutlineEventInfo> acc) {
    Stack<EventDeclaration> work = new Stack<EventDeclaration>();
    work.Push(root);
    var result = acc;
    while ((work.Count > 0)) {
        var current = work.Pop();
        {
            var matchValue = current;
            if (matchValue is EventDeclaration.EventDeclarationSequence) {
                EventDeclaration.EventDeclarationSequence es = (EventDeclaration.EventDeclarationSequence)current;
                (EventDeclaration a, EventDeclaration b) = es.Item;
                work.Push(a);
                work.Push(b);
            } else if (matchValue is EventDeclaration._EventDeclaration) {
                EventDeclaration._EventDeclaration ed = (EventDeclaration._EventDeclaration)current;
                var item = ed.Item;
                var annotations = item.Item1;
                var nameIdentifier = item.Item2;
                var parameterDeclaration = item.Item3;
                // Annotations are read twice: once to test for the integration-event marker and
                // once to render every annotation as a label string.
                result = FSharpList<OutlineEventInfo>.Cons(new OutlineEventInfo(nameIdentifier.Name, ProcedureScope.Global, parameterDeclaration, HasIntegrationEventMarker(annotations), ListModule.Map<Annotation, string>(AnnotationLabelFormatter.SharedInstance, annotations), src), result);
            }
        }
    }
    return result;
}

/// <summary>
/// Enum values keep their declared index rather than their position, and the records come out in
/// source order ahead of acc.
/// </summary>
[CompilationArgumentCounts([1, 1, 1])]
internal static FSharpList<OutlineEnumValueInfo> walkEnumValues(EnumValue root, FSharpOption<int> src, FSharpList<OutlineEnumValueInfo> acc) {
    Stack<EnumValue> work = new Stack<EnumValue>();
    work.Push(root);
    var result = acc;
    while ((work.Count > 0)) {
        var current = work.Pop();
        {
            var matchValue = current;
            if (matchValue is EnumValue.EnumValueSequence) {
                EnumValue.EnumValueSequence vs = (EnumValue.EnumValueSequence)current;
                (EnumValue a, EnumValue b) = vs.Item;
                work.Push(a);
                work.Push(b);
            } else if (matchValue is EnumValue._EnumValue) {
                EnumValue._EnumValue val = (EnumValue._EnumValue)current;
                var item = val.Item;
                var props = item.Item3;
                var index = item.Item1;
                var name = item.Item2;
                result = FSharpList<OutlineEnumValueInfo>.Cons(new OutlineEnumValueInfo(name.Name, index, tryObsolete(props), src), result);
            }
        }
    }
    return result;
}

/// <summary>
/// Unlike the other walkers this one pushes b before a, so a is popped first and, after consing,
/// this tree's fields come out in reverse source order ahead of acc: Sequence(x, y) gives [y; x;
/// ...acc]. Field modifications and any other cases are ignored here.
/// </summary>
[CompilationArgumentCounts([1, 1, 1])]
internal static FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>> walkFields(Field root, FSharpOption<int> src, FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>> acc) {
    Stack<Field> work = new Stack<Field>();
    work.Push(root);
    var result = acc;
    while ((work.Count > 0)) {
        var current = work.Pop();
        {
            var matchValue = current;
            switch (matchValue) {
                case Field.FieldSequence: {
                    Field.FieldSequence fs = (Field.FieldSequence)current;
                    (Field a, Field b) = fs.Item;
                    work.Push(b);
                    work.Push(a);
                    break;
                }
                case Field._Field: {
                    Field._Field f = (Field._Field)current;
                    var item = f.Item;
                    var ident = item.Item1.Item2;
                    var props = item.Item2;
                    var kase = item.Item1.Item1;
                    var typedef = item.Item1.Item3;
                    // FieldClass stays None when the property is absent or its text does not
                    // parse.
                    FSharpOption<FieldClass> lit = null;
                    var classText = Vallavan.Syntax.Extensions.TryFindEnumProperty(props, "FieldClass");
                    if (classText != null) {
                        var parsed = FieldClass.TryParse(classText.Value);
                        if (parsed.IsSome) {
                            lit = FSharpOption<FieldClass>.Some(parsed.Value);
                        }
                    }
                    var label = tryLabelText(props, "Caption");
                    var relations = Vallavan.Syntax.Extensions.GetTableRelations(props);
                    // An empty relation list gives None rather than an empty formatted string.
                    var relDetail = relations.IsEmpty ? ((FSharpOption<string>)null) : FSharpOption<string>.Some(AlCode.formatTableRelations(relations));
                    var optionMembers = Vallavan.Syntax.Extensions.TryFindIdentifierList(props, "OptionMembers");
                    // Choose drops option members that are None, so this list may be shorter than
                    // the declared one.
                    var optCSV = optionMembers is not null ? FSharpOption<FSharpList<string>>.Some(ListModule.Choose<FSharpOption<Identifier>, string>(OptionIdentifierNameMapper.SharedInstance, optionMembers.Value)) : ((FSharpOption<FSharpList<string>>)null);
                    var editable = tryLiteralBoolean(props, "Editable");
                    var dataClass = Vallavan.Syntax.Extensions.TryFindEnumProperty(props, "DataClassification");
                    // The patch list starts empty, and triggers found in the field's properties
                    // become the field's child outline nodes.
                    result = FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>.Cons(new Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>(new OutlineFieldInfo(kase, ident.Name, Vallavan.Index.Typex_TypeDefinition.ToAlSourceText(typedef), lit, Vallavan.Syntax.Extensions.GetCalcFormula(props), label, relDetail, optCSV, editable, dataClass, tryObsolete(props), FSharpList<OutlinePropertyPatch>.Empty, src), walkTriggers(props, src)), result);
                    break;
                }
                default: {
                    break;
                }
            }
        }
    }
    return result;
}

/// <summary>
/// Collects modify sections only from FieldModification nodes, starting from an empty list rather
/// than an accumulator. Plain field declarations fall through the switch without effect.
/// </summary>
[CompilationArgumentCounts([1, 1])]
internal static FSharpList<OutlineTree> walkFieldModifySections(Field root, FSharpOption<int> src) {
    Stack<Field> work = new Stack<Field>();
    work.Push(root);
    var result = FSharpList<OutlineTree>.Empty;
    while ((work.Count > 0)) {
        var current = work.Pop();
        {
            var matchValue = current;
            switch (matchValue) {
                case Field.FieldSequence: {
                    Field.FieldSequence fs = (Field.FieldSequence)current;
                    (Field a, Field b) = fs.Item;
                    work.Push(b);
                    work.Push(a);
                    break;
                }
                case Field.FieldModification: {
                    Field.FieldModification m = (Field.FieldModification)current;
                    var item = m.Item;
                    var name = item.Item1;
                    var props = item.Item2;
                    // Each modification's sections go in front of what was already gathered.
                    // Because a is popped first, the modifications appear in reverse source order,
                    // while each section list keeps its own order.
                    result = Operators.op_Append<OutlineTree>(modifySection(name, props, src), result);
                    break;
                }
            }
        }
    }
    return result;
}

/// <summary>
/// Applies ModifySectionAttacher to every node, then splits the result with AnchoredMoveFilter.
/// Nodes for which the filter holds form the base list, and the others are folded into it one at a
/// time.
/// </summary>
internal static FSharpList<OutlineTree> attachModifySections(FSharpList<OutlineTree> nodes) {
    FSharpList<OutlineTree> withChildren = ListModule.Map<OutlineTree, OutlineTree>(ModifySectionAttacher.Instance, nodes);
    Tuple<FSharpList<OutlineTree>, FSharpList<OutlineTree>> partitioned = ListModule.Partition<OutlineTree>(AnchoredMoveFilter.Instance, withChildren);
    FSharpList<OutlineTree> ts = partitioned.Item2;
    FSharpList<OutlineTree> rest = partitioned.Item1;
    FSharpList<OutlineTree> result = rest;
    FSharpList<OutlineTree> source = ts;
    FSharpList<OutlineTree> tail = source.TailOrNull;
    // The loop runs while source is non-empty, and tail is read again after each advance.
    while (tail is not null) {
        FSharpList<OutlineTree> ts_1 = source;
        OutlineTree head = ts_1.HeadOrDefault;
        FSharpList<OutlineTree> emit;
        if (head is OutlineTree.ChangeSection) {
            OutlineTree.ChangeSection cs = (OutlineTree.ChangeSection)head;
            // Only a ChangeSection with verb tag 9 and an anchor contributes. Any other leftover
            // node leaves the result unchanged and so does not appear in the output.
            if (cs._verb.Tag == 9 && cs._anchor is not null) {
                FSharpOption<string> anchor = cs._anchor;
                FSharpList<OutlineTree> children = cs._children;
                string anchorName = anchor.Value;
                FSharpOption<FSharpList<OutlineTree>> matchValue = tryHostTriggers(anchorName, children, result);
                // When tryHostTriggers finds a host it returns the whole updated list, which
                // replaces result. Otherwise the section is appended at the end, after all base
                // nodes and earlier appends.
                emit = (matchValue is null) ? Operators.op_Append<OutlineTree>(result, FSharpList<OutlineTree>.Cons(head, FSharpList<OutlineTree>.Empty)) : matchValue.Value;
            } else {
                emit = result;
            }
        } else {
            emit = result;
        }
        result = emit;
        source = ts_1.TailOrNull;
        tail = source.TailOrNull;
    }
    return result;
}
}
