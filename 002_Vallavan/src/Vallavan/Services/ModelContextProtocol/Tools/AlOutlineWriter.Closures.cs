/*
 * Holds the small records and single-purpose F# function objects that the outline writer hands to
 * collection functions while it renders an outline. Two records carry state between steps: one
 * pairs a string builder with an indent depth, and one groups trigger events by field, by action
 * and by the object itself. Classes with no fields each keep one shared instance, built in their
 * static constructor, which every caller reuses. Classes with a field capture it per instance: a
 * displacement, a host set or a path step kind. Several classes do identical work, such as the
 * five node name quoters and the two classifier, counter and rank chains.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;
using static global::Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
  internal static partial class AlOutlineWriter
  {
    /// <summary>
    /// Pairs the output builder with the current indent depth; the builder is held by reference, so
    /// every writer made from the same builder appends to the same text, while the depth is a plain
    /// value kept per writer.
    /// </summary>
    [Serializable]
    [NoEquality]
    [NoComparison]
    [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
    internal sealed class IndentedWriter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal StringBuilder writerBuilder;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int indentDepth;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      internal StringBuilder Builder
      {
        [DebuggerNonUserCode]
        get
        {
          return writerBuilder;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      internal int Depth
      {
        [DebuggerNonUserCode]
        get
        {
          return indentDepth;
        }
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AlOutlineWriter.IndentedWriter))]
      internal IndentedWriter(StringBuilder sb, int depth)
      {
        this.writerBuilder = sb;
        this.indentDepth = depth;
      }

      /// <summary>
      /// Uses the F# structured %+A format, which prints the record's fields by name with their
      /// values, so this text is not what the outline writes into the builder.
      /// </summary>
      public override string ToString()
      {
        return PrintFormatToString<FSharpFunc<IndentedWriter, string>>(new PrintfFormat<FSharpFunc<IndentedWriter, string>, Unit, string, string, IndentedWriter>("%+A")).Invoke(this);
      }
    }

    internal sealed partial class ProcSymbolNameLookup : FSharpFunc<OutlineProcInfo, FSharpOption<string>>
    {
      /// <summary>
      /// Resolves a procedure's symbol name and returns None, represented as null, when the
      /// procedure has no local key or when the name table has no entry for that key.
      /// </summary>
      public override FSharpOption<string> Invoke(OutlineProcInfo p)
      {
        FSharpOption<int> localKey = p.LocalKeyValue;
        if (localKey == null)
        {
          return null;
        }

        // The local key picks the entry and the object id picks the table; for example, key Some 7
        // with SourceLine None and objectSymbol 50000 looks up entry 7 in the names of object
        // 50000.
        int symbolId = localKey.Value;
        FSharpOption<int> sourceLine = p.SourceLine;
        // SourceLine, when present, overrides objectSymbol as the object id whose names are
        // searched.
        int objectId = sourceLine == null ? objectSymbol : sourceLine.Value;
        string text;
        // A miss leaves text null, so this branch decides the result instead of wrapping a null
        // string in Some.
        if (getObjectSymbolNames(symbols, byObject, objectId).TryGetValue(symbolId, out text))
        {
          return FSharpOption<string>.Some(text);
        }

        return null;
      }
    }

    /// <summary>
    /// Groups trigger events at three levels: two maps from a string key to event lists, labelled
    /// field level and action level, plus one flat list at object level. F# maps are immutable and
    /// ordered by key, so enumerating them yields keys in sorted order rather than in insertion
    /// order.
    /// </summary>
    [Serializable]
    [NoEquality]
    [NoComparison]
    [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
    internal sealed class TriggerBucket
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpMap<string, FSharpList<OutlineTriggerEventInfo>> fieldTriggers;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpMap<string, FSharpList<OutlineTriggerEventInfo>> actionTriggers;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpList<OutlineTriggerEventInfo> objectTriggers;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      internal FSharpMap<string, FSharpList<OutlineTriggerEventInfo>> FieldLevel
      {
        [DebuggerNonUserCode]
        get
        {
          return fieldTriggers;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      internal FSharpMap<string, FSharpList<OutlineTriggerEventInfo>> ActionLevel
      {
        [DebuggerNonUserCode]
        get
        {
          return actionTriggers;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      internal FSharpList<OutlineTriggerEventInfo> ObjectLevel
      {
        [DebuggerNonUserCode]
        get
        {
          return objectTriggers;
        }
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AlOutlineWriter.TriggerBucket))]
      internal TriggerBucket(FSharpMap<string, FSharpList<OutlineTriggerEventInfo>> fieldLevel, FSharpMap<string, FSharpList<OutlineTriggerEventInfo>> actionLevel, FSharpList<OutlineTriggerEventInfo> objectLevel)
      {
        this.fieldTriggers = fieldLevel;
        this.actionTriggers = actionLevel;
        this.objectTriggers = objectLevel;
      }

      /// <summary>
      /// Uses the same %+A structured format as IndentedWriter, listing all three levels with their
      /// contents.
      /// </summary>
      public override string ToString()
      {
        return PrintFormatToString<FSharpFunc<TriggerBucket, string>>(new PrintfFormat<FSharpFunc<TriggerBucket, string>, Unit, string, string, TriggerBucket>("%+A")).Invoke(this);
      }
    }

    /// <summary>
    /// Converts one dictionary group, a key with a mutable List, into a tuple holding an immutable
    /// F# list; SeqModule.ToList copies the elements in order, so later changes to the source List
    /// do not reach the tuple.
    /// </summary>
    [Serializable]
    internal sealed class TriggerGroupToTuple : FSharpFunc<KeyValuePair<string, List<OutlineTriggerEventInfo>>, Tuple<string, FSharpList<OutlineTriggerEventInfo>>>
    {
      internal static readonly TriggerGroupToTuple SharedTriggerGroupToTuple;

      [DebuggerNonUserCode]
      internal TriggerGroupToTuple()
      {
      }

      /// <summary>
      /// The function has no fields, so this one instance, built when the type is first used,
      /// serves every call.
      /// </summary>
      static TriggerGroupToTuple()
      {
        SharedTriggerGroupToTuple = new TriggerGroupToTuple();
      }

      public override Tuple<string, FSharpList<OutlineTriggerEventInfo>> Invoke(KeyValuePair<string, List<OutlineTriggerEventInfo>> kv)
      {
        return new Tuple<string, FSharpList<OutlineTriggerEventInfo>>(kv.Key, SeqModule.ToList(kv.Value));
      }
    }

    /// <summary>
    /// Performs exactly the same conversion as TriggerGroupToTuple under a separate shared
    /// instance; an edit to one does not carry over to the other.
    /// </summary>
    [Serializable]
    internal sealed class TriggerEntryMapper : FSharpFunc<KeyValuePair<string, List<OutlineTriggerEventInfo>>, Tuple<string, FSharpList<OutlineTriggerEventInfo>>>
    {
      internal static readonly TriggerEntryMapper SharedTriggerGroupToTupleCopy;

      [DebuggerNonUserCode]
      internal TriggerEntryMapper()
      {
      }

      static TriggerEntryMapper()
      {
        SharedTriggerGroupToTupleCopy = new TriggerEntryMapper();
      }

      public override Tuple<string, FSharpList<OutlineTriggerEventInfo>> Invoke(KeyValuePair<string, List<OutlineTriggerEventInfo>> kv)
      {
        return new Tuple<string, FSharpList<OutlineTriggerEventInfo>>(kv.Key, SeqModule.ToList(kv.Value));
      }
    }

    /// <summary>
    /// Reduces a trigger event to an integer code taken from the item of whichever event kind it
    /// carries.
    /// </summary>
    [Serializable]
    internal sealed class TriggerKindCode : FSharpFunc<OutlineTriggerEventInfo, int>
    {
      internal static readonly TriggerKindCode SharedTriggerKindCode;

      [DebuggerNonUserCode]
      internal TriggerKindCode()
      {
      }

      static TriggerKindCode()
      {
        SharedTriggerKindCode = new TriggerKindCode();
      }

      public override int Invoke(OutlineTriggerEventInfo tei)
      {
        OutlineTriggerEventKind eventKind = tei.eventKind;
        OutlineTriggerEventKind.DatabaseTrigger databaseTrigger;
        // Only PageTrigger is tested; every other kind takes the cast to DatabaseTrigger, so a
        // kind that is neither would throw InvalidCastException there.
        if (!(eventKind is OutlineTriggerEventKind.PageTrigger))
        {
          databaseTrigger = (OutlineTriggerEventKind.DatabaseTrigger)eventKind;
          // The database trigger's item is converted to int, the same way as the page trigger's
          // item below.
          return (int)databaseTrigger.item;
        }

        OutlineTriggerEventKind.PageTrigger pageTrigger = (OutlineTriggerEventKind.PageTrigger)eventKind;
        return (int)pageTrigger.item;
      }
    }

    /// <summary>
    /// Quotes one name through QuoteIdentifier, with a single shared instance serving every call.
    /// </summary>
    [Serializable]
    internal sealed class KeyNameFormatter : FSharpFunc<string, string>
    {
      internal static readonly KeyNameFormatter SharedNameQuoter;

      [DebuggerNonUserCode]
      internal KeyNameFormatter()
      {
      }

      static KeyNameFormatter()
      {
        SharedNameQuoter = new KeyNameFormatter();
      }

      public override string Invoke(string name)
      {
        return AlOutlineWriter.QuoteIdentifier(name);
      }
    }

    /// <summary>
    /// Does the same quoting as KeyNameFormatter through its own shared instance, so both give
    /// identical text for the same name.
    /// </summary>
    [Serializable]
    internal sealed class FieldGroupNameFormatter : FSharpFunc<string, string>
    {
      internal static readonly FieldGroupNameFormatter SharedNameQuoterAlt;

      [DebuggerNonUserCode]
      internal FieldGroupNameFormatter()
      {
      }

      static FieldGroupNameFormatter()
      {
        SharedNameQuoterAlt = new FieldGroupNameFormatter();
      }

      public override string Invoke(string name)
      {
        return AlOutlineWriter.QuoteIdentifier(name);
      }
    }

    /// <summary>
    /// Classifies the label half of an (int, label) pair through RecordOperationOf; the result
    /// depends on the label alone, so two pairs with equal labels classify alike whatever their
    /// numbers.
    /// </summary>
    [Serializable]
    internal sealed class NodeLabelClassifier : FSharpFunc<Tuple<int, NodeLabel>, FSharpValueOption<RimdPlus>>
    {
      internal static readonly NodeLabelClassifier SharedNodeLabelClassifier;

      [DebuggerNonUserCode]
      internal NodeLabelClassifier()
      {
      }

      static NodeLabelClassifier()
      {
        SharedNodeLabelClassifier = new NodeLabelClassifier();
      }

      public override FSharpValueOption<RimdPlus> Invoke(Tuple<int, NodeLabel> tupledArg)
      {
        int item = tupledArg.Item1;
        NodeLabel item2 = tupledArg.Item2;
        return Typex_NodeLabel_Classification.RecordOperationOf(item2);
      }
    }

    /// <summary>
    /// Turns one (classification, group) pair into Some(classification, group size), and drops
    /// groups whose classification is ValueNone.
    /// </summary>
    [Serializable]
    internal sealed class ClassifiedNodeCountPairer : FSharpFunc<Tuple<FSharpValueOption<RimdPlus>, FSharpList<Tuple<int, NodeLabel>>>, FSharpOption<Tuple<RimdPlus, int>>>
    {
      internal static readonly ClassifiedNodeCountPairer SharedClassifiedNodeCountPairer;

      [DebuggerNonUserCode]
      internal ClassifiedNodeCountPairer()
      {
      }

      static ClassifiedNodeCountPairer()
      {
        SharedClassifiedNodeCountPairer = new ClassifiedNodeCountPairer();
      }

      public override FSharpOption<Tuple<RimdPlus, int>> Invoke(Tuple<FSharpValueOption<RimdPlus>, FSharpList<Tuple<int, NodeLabel>>> tupledArg)
      {
        FSharpValueOption<RimdPlus> item = tupledArg.Item1;
        FSharpList<Tuple<int, NodeLabel>> item2 = tupledArg.Item2;
        // Tag 0 of an F# value option is ValueNone, so unclassified groups yield None here.
        if (item.Tag == 0)
        {
          return null;
        }

        RimdPlus item3 = item.Item;
        // Length walks the whole F# list; for example, (ValueSome r, [a; b; c]) gives Some(r, 3).
        return FSharpOption<Tuple<RimdPlus, int>>.Some(new Tuple<RimdPlus, int>(item3, item2.Length));
      }
    }

    /// <summary>
    /// Maps a classified pair to a number picked by the classification's case tag alone, and
    /// ignores the count.
    /// </summary>
    [Serializable]
    internal sealed class RimdPlusRankMapper : FSharpFunc<Tuple<RimdPlus, int>, int>
    {
      internal static readonly RimdPlusRankMapper SharedRimdPlusRankMapper;

      [DebuggerNonUserCode]
      internal RimdPlusRankMapper()
      {
      }

      static RimdPlusRankMapper()
      {
        SharedRimdPlusRankMapper = new RimdPlusRankMapper();
      }

      public override int Invoke(Tuple<RimdPlus, int> tupledArg)
      {
        RimdPlus item = tupledArg.Item1;
        int item2 = tupledArg.Item2;
        // Tag 0 gives 1, tag 3 gives 2, tag 4 gives 3 and tag 2 gives 4; tag 1 and any other tag
        // fall through to 0, so they get the lowest value.
        switch (item.Tag)
        {
          case 0:
            return 1;
          case 2:
            return 4;
          case 3:
            return 2;
          case 4:
            return 3;
        }
        return 0;
      }
    }

    /// <summary>
    /// Keeps a body match line only when shifting its line number by the captured displacement
    /// leaves it non-negative.
    /// </summary>
    [Serializable]
    internal sealed class BodyLineFilter : FSharpFunc<BodyMatchLine, bool>
    {
      public int displacement;

      [DebuggerNonUserCode]
      internal BodyLineFilter(int displacement)
      {
        this.displacement = displacement;
      }

      public override bool Invoke(BodyMatchLine bml)
      {
        return bml.lineNo + displacement >= 0;
      }
    }

    /// <summary>
    /// Matches outline nodes whose union case tag is 2; NotTagTwoPredicate tests the opposite, so
    /// each node satisfies exactly one of the two.
    /// </summary>
    [Serializable]
    internal sealed class TagTwoPredicate : FSharpFunc<OutlineTree, bool>
    {
      internal static readonly TagTwoPredicate SharedTagTwoPredicate;

      [DebuggerNonUserCode]
      internal TagTwoPredicate()
      {
      }

      static TagTwoPredicate()
      {
        SharedTagTwoPredicate = new TagTwoPredicate();
      }

      public override bool Invoke(OutlineTree _arg1)
      {
        return _arg1.Tag == 2;
      }
    }

    /// <summary>
    /// Renders a node as its quoted name by passing outlineNodeName through QuoteIdentifier; the
    /// four classes after it run the identical steps, so all five give the same text for the same
    /// node.
    /// </summary>
    [Serializable]
    internal sealed class OutlineNodeLabelQuoter : FSharpFunc<OutlineTree, string>
    {
      internal static readonly OutlineNodeLabelQuoter SharedOutlineNodeLabelQuoter;

      [DebuggerNonUserCode]
      internal OutlineNodeLabelQuoter()
      {
      }

      static OutlineNodeLabelQuoter()
      {
        SharedOutlineNodeLabelQuoter = new OutlineNodeLabelQuoter();
      }

      public override string Invoke(OutlineTree x)
      {
        return AlOutlineWriter.QuoteIdentifier(AlOutlineWriter.outlineNodeName(x));
      }
    }

    [Serializable]
    internal sealed class OutlineNodeNameQuoter : FSharpFunc<OutlineTree, string>
    {
      internal static readonly OutlineNodeNameQuoter SharedOutlineNodeNameQuoter;

      [DebuggerNonUserCode]
      internal OutlineNodeNameQuoter()
      {
      }

      static OutlineNodeNameQuoter()
      {
        SharedOutlineNodeNameQuoter = new OutlineNodeNameQuoter();
      }

      public override string Invoke(OutlineTree x)
      {
        return AlOutlineWriter.QuoteIdentifier(AlOutlineWriter.outlineNodeName(x));
      }
    }

    [Serializable]
    internal sealed class OutlineNodeKeyQuoter : FSharpFunc<OutlineTree, string>
    {
      internal static readonly OutlineNodeKeyQuoter SharedOutlineNodeKeyQuoter;

      [DebuggerNonUserCode]
      internal OutlineNodeKeyQuoter()
      {
      }

      static OutlineNodeKeyQuoter()
      {
        SharedOutlineNodeKeyQuoter = new OutlineNodeKeyQuoter();
      }

      public override string Invoke(OutlineTree x)
      {
        return AlOutlineWriter.QuoteIdentifier(AlOutlineWriter.outlineNodeName(x));
      }
    }

    [Serializable]
    internal sealed class OutlineNodeIdQuoter : FSharpFunc<OutlineTree, string>
    {
      internal static readonly OutlineNodeIdQuoter SharedOutlineNodeIdQuoter;

      [DebuggerNonUserCode]
      internal OutlineNodeIdQuoter()
      {
      }

      static OutlineNodeIdQuoter()
      {
        SharedOutlineNodeIdQuoter = new OutlineNodeIdQuoter();
      }

      public override string Invoke(OutlineTree x)
      {
        return AlOutlineWriter.QuoteIdentifier(AlOutlineWriter.outlineNodeName(x));
      }
    }

    [Serializable]
    internal sealed class OutlineNodeTitleQuoter : FSharpFunc<OutlineTree, string>
    {
      internal static readonly OutlineNodeTitleQuoter SharedOutlineNodeTitleQuoter;

      [DebuggerNonUserCode]
      internal OutlineNodeTitleQuoter()
      {
      }

      static OutlineNodeTitleQuoter()
      {
        SharedOutlineNodeTitleQuoter = new OutlineNodeTitleQuoter();
      }

      public override string Invoke(OutlineTree x)
      {
        return AlOutlineWriter.QuoteIdentifier(AlOutlineWriter.outlineNodeName(x));
      }
    }

    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static partial class MemberKeyModule
    {
      /// <summary>
      /// Turns an optional number into text: None gives the empty string and Some 42 gives "42".
      /// </summary>
      internal static string source(FSharpOption<int> src)
      {
        if (src == null)
        {
          return "";
        }

        FSharpOption<int> fsharpOption = src;
        int value = fsharpOption.Value;
        // The invariant culture keeps the output independent of the current thread culture, so the
        // same number always yields the same text.
        return value.ToString(null, CultureInfo.InvariantCulture);
      }
    }

    /// <summary>
    /// Does the same classification as NodeLabelClassifier, looking only at the label and passing
    /// it to RecordOperationOf.
    /// </summary>
    [Serializable]
    internal sealed class NodeLabelTupleClassifier : FSharpFunc<Tuple<int, NodeLabel>, FSharpValueOption<RimdPlus>>
    {
      internal static readonly NodeLabelTupleClassifier SharedNodeLabelTupleClassifier;

      [DebuggerNonUserCode]
      internal NodeLabelTupleClassifier()
      {
      }

      static NodeLabelTupleClassifier()
      {
        SharedNodeLabelTupleClassifier = new NodeLabelTupleClassifier();
      }

      public override FSharpValueOption<RimdPlus> Invoke(Tuple<int, NodeLabel> tupledArg)
      {
        int item = tupledArg.Item1;
        NodeLabel item2 = tupledArg.Item2;
        return Typex_NodeLabel_Classification.RecordOperationOf(item2);
      }
    }

    /// <summary>
    /// Does the same work as ClassifiedNodeCountPairer: ValueNone groups are dropped, and the rest
    /// become Some(classification, list length).
    /// </summary>
    [Serializable]
    internal sealed class ClassifiedNodeCountSelector : FSharpFunc<Tuple<FSharpValueOption<RimdPlus>, FSharpList<Tuple<int, NodeLabel>>>, FSharpOption<Tuple<RimdPlus, int>>>
    {
      internal static readonly ClassifiedNodeCountSelector SharedClassifiedNodeCountSelector;

      [DebuggerNonUserCode]
      internal ClassifiedNodeCountSelector()
      {
      }

      static ClassifiedNodeCountSelector()
      {
        SharedClassifiedNodeCountSelector = new ClassifiedNodeCountSelector();
      }

      public override FSharpOption<Tuple<RimdPlus, int>> Invoke(Tuple<FSharpValueOption<RimdPlus>, FSharpList<Tuple<int, NodeLabel>>> tupledArg)
      {
        FSharpValueOption<RimdPlus> item = tupledArg.Item1;
        FSharpList<Tuple<int, NodeLabel>> item2 = tupledArg.Item2;
        // As in ClassifiedNodeCountPairer, tag 0 is ValueNone, which yields None.
        if (item.Tag == 0)
        {
          return null;
        }

        RimdPlus item3 = item.Item;
        return FSharpOption<Tuple<RimdPlus, int>>.Some(new Tuple<RimdPlus, int>(item3, item2.Length));
      }
    }

    /// <summary>
    /// Gives the same numbers as RimdPlusRankMapper, so the two stay interchangeable only while
    /// their switch tables match.
    /// </summary>
    [Serializable]
    internal sealed class RimdPlusRankSelector : FSharpFunc<Tuple<RimdPlus, int>, int>
    {
      internal static readonly RimdPlusRankSelector SharedRimdPlusRankSelector;

      [DebuggerNonUserCode]
      internal RimdPlusRankSelector()
      {
      }

      static RimdPlusRankSelector()
      {
        SharedRimdPlusRankSelector = new RimdPlusRankSelector();
      }

      public override int Invoke(Tuple<RimdPlus, int> tupledArg)
      {
        RimdPlus item = tupledArg.Item1;
        int item2 = tupledArg.Item2;
        // Tag 0 gives 1, tag 3 gives 2, tag 4 gives 3 and tag 2 gives 4; any other tag, including
        // 1, returns 0.
        switch (item.Tag)
        {
          case 0:
            return 1;
          case 2:
            return 4;
          case 3:
            return 2;
          case 4:
            return 3;
        }
        return 0;
      }
    }

    /// <summary>
    /// Matches outline nodes whose union case tag is 14; NotTagFourteenPredicate tests the
    /// opposite, so the pair splits any node list into two disjoint parts that cover it.
    /// </summary>
    [Serializable]
    internal sealed class TagFourteenPredicate : FSharpFunc<OutlineTree, bool>
    {
      internal static readonly TagFourteenPredicate SharedTagFourteenPredicate;

      [DebuggerNonUserCode]
      internal TagFourteenPredicate()
      {
      }

      static TagFourteenPredicate()
      {
        SharedTagFourteenPredicate = new TagFourteenPredicate();
      }

      public override bool Invoke(OutlineTree _arg7)
      {
        return _arg7.Tag == 14;
      }
    }

    /// <summary>
    /// Tests the exact opposite of TagFourteenPredicate, so a node passes here only if it fails
    /// there.
    /// </summary>
    [Serializable]
    internal sealed class NotTagFourteenPredicate : FSharpFunc<OutlineTree, bool>
    {
      internal static readonly NotTagFourteenPredicate SharedNotTagFourteenPredicate;

      [DebuggerNonUserCode]
      internal NotTagFourteenPredicate()
      {
      }

      static NotTagFourteenPredicate()
      {
        SharedNotTagFourteenPredicate = new NotTagFourteenPredicate();
      }

      public override bool Invoke(OutlineTree x)
      {
        return x.Tag != 14;
      }
    }

    /// <summary>
    /// Runs the same tag 2 test as TagTwoPredicate through its own shared instance.
    /// </summary>
    [Serializable]
    internal sealed class TagTwoMatchPredicate : FSharpFunc<OutlineTree, bool>
    {
      internal static readonly TagTwoMatchPredicate SharedTagTwoMatchPredicate;

      [DebuggerNonUserCode]
      internal TagTwoMatchPredicate()
      {
      }

      static TagTwoMatchPredicate()
      {
        SharedTagTwoMatchPredicate = new TagTwoMatchPredicate();
      }

      public override bool Invoke(OutlineTree _arg9)
      {
        return _arg9.Tag == 2;
      }
    }

    /// <summary>
    /// Tests the exact opposite of the tag 2 predicates, so a node passes here only if it fails
    /// both of them.
    /// </summary>
    [Serializable]
    internal sealed class NotTagTwoPredicate : FSharpFunc<OutlineTree, bool>
    {
      internal static readonly NotTagTwoPredicate SharedNotTagTwoPredicate;

      [DebuggerNonUserCode]
      internal NotTagTwoPredicate()
      {
      }

      static NotTagTwoPredicate()
      {
        SharedNotTagTwoPredicate = new NotTagTwoPredicate();
      }

      public override bool Invoke(OutlineTree x)
      {
        return x.Tag != 2;
      }
    }

    /// <summary>
    /// Projects a node to the integer that sectionRenderOrder gives it; every ordering decision
    /// rests in that method.
    /// </summary>
    [Serializable]
    internal sealed class SectionRenderOrderSelector : FSharpFunc<OutlineTree, int>
    {
      internal static readonly SectionRenderOrderSelector SharedSectionRenderOrderSelector;

      [DebuggerNonUserCode]
      internal SectionRenderOrderSelector()
      {
      }

      static SectionRenderOrderSelector()
      {
        SharedSectionRenderOrderSelector = new SectionRenderOrderSelector();
      }

      public override int Invoke(OutlineTree _arg1)
      {
        return AlOutlineWriter.sectionRenderOrder(_arg1);
      }
    }

    /// <summary>
    /// Keeps a (key, triggers) group only when its key is absent from the captured set; the trigger
    /// list is not inspected, so an empty list is kept or dropped by its key alone.
    /// </summary>
    [Serializable]
    internal sealed class ExcludeHostsPredicate : FSharpFunc<Tuple<string, FSharpList<OutlineTriggerEventInfo>>, bool>
    {
      public HashSet<string> hosts;

      [DebuggerNonUserCode]
      internal ExcludeHostsPredicate(HashSet<string> hosts)
      {
        this.hosts = hosts;
      }

      public override bool Invoke(Tuple<string, FSharpList<OutlineTriggerEventInfo>> tupledArg)
      {
        string item = tupledArg.Item1;
        FSharpList<OutlineTriggerEventInfo> item2 = tupledArg.Item2;
        // Membership follows the equality comparer that the set was built with, so whether letter
        // case matters depends on that set.
        return !hosts.Contains(item);
      }
    }

    /// <summary>
    /// Turns each (name, triggers) group into a path step of the captured kind whose value is the
    /// name, and passes the trigger list through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class PrismPathStepMapper : FSharpFunc<Tuple<string, FSharpList<OutlineTriggerEventInfo>>, Tuple<PrismPathStep, FSharpList<OutlineTriggerEventInfo>>>
    {
      public PrismPathStepKind kind;

      [DebuggerNonUserCode]
      internal PrismPathStepMapper(PrismPathStepKind kind)
      {
        this.kind = kind;
      }

      public override Tuple<PrismPathStep, FSharpList<OutlineTriggerEventInfo>> Invoke(Tuple<string, FSharpList<OutlineTriggerEventInfo>> tupledArg)
      {
        string item = tupledArg.Item1;
        FSharpList<OutlineTriggerEventInfo> item2 = tupledArg.Item2;
        // For example, ("Amount", [t1]) with kind k gives (step(k, Name "Amount"), [t1]); every
        // group mapped by one instance gets the same kind.
        return new Tuple<PrismPathStep, FSharpList<OutlineTriggerEventInfo>>(new PrismPathStep(kind, PrismPathStepValue.NewName(item)), item2);
      }
    }
  }
}
