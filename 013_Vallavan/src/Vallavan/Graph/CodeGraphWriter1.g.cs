#pragma warning disable 1182
namespace Vallavan.Graph;

using System;
using System.Collections.Generic;

public static partial class Typex_CodeGraphWriter 
{
    public static void WriteObjectEdge(ICodeGraphWriter @this, int sourceId, EdgeLabel label, int target, IReadOnlyDictionary<int, int> objectIndex) 
    {
        int objectIndexEntryObjectIdx = default;
        if (objectIndex.TryGetValue(target, out objectIndexEntryObjectIdx) == true) 
        {
            var objectIdx = objectIndexEntryObjectIdx;
            @this.StartWriteEdge(sourceId, label, objectIdx);
            @this.StopWriteEdge();
        }
    }
    public static void WriteTypeEdge(ICodeGraphWriter @this, int sourceId, EdgeLabel label, Vallavan.Syntax.TypeDefinition td, int targetId) 
    {
        switch(label)
        {
            case EdgeLabel.Is: break;
            case EdgeLabel.IsNullableOf: break;
            case EdgeLabel.IsArrayOf: break;
            case EdgeLabel.IsAdblTableOf: break;
            default: switch(label)
                {
                    case EdgeLabel.IsActionOf: break;
                    default: Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThenFail<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string, Microsoft.FSharp.Core.Unit, EdgeLabel>("Unexpected label for type edge: %A%P()", new object[] { label }, new System.Type[] { typeof(EdgeLabel) })); break;
                }
                break;
        }
        @this.StartWriteEdge(sourceId, label, targetId);
        Vallavan.Syntax.TypeDefinition td2;
        if(td is Vallavan.Syntax.TypeDefinition.TypeArray _)
        {
            var td3 = (Vallavan.Syntax.TypeDefinition.TypeArray) td;
            var itemTypeDefinition = td3.Item2;
            var dimensions = td3.Item1;
            @this.WriteProperty(EdgePropertyName.Dimensions, dimensions);
            td2 = itemTypeDefinition;
        }
        else
        {
            td2 = td;
        }
        var td4 = td2;
        switch(td4.Tag)
        {
            case Vallavan.Syntax.TypeDefinition.Tags.TypeCode:
            {
                var typeCode = (Vallavan.Syntax.TypeDefinition.TypeCode) td4;
                var maxLength = typeCode.Item1;
                @this.WriteProperty(EdgePropertyName.MaxLength, maxLength);
                break;
            }
            case Vallavan.Syntax.TypeDefinition.Tags.TypeText:
            {
                var typeText = (Vallavan.Syntax.TypeDefinition.TypeText) td4;
                var maxLengthOpt = typeText.Item1;
                if (maxLengthOpt != null)
                {
                    @this.WriteProperty(EdgePropertyName.MaxLength, maxLengthOpt.Value);
                }
                break;
            }
            case Vallavan.Syntax.TypeDefinition.Tags.TypeSecretText:
            {
                var typeSecretText = (Vallavan.Syntax.TypeDefinition.TypeSecretText) td4;
                var maxLengthOpt = typeSecretText.Item1;
                if (maxLengthOpt != null)
                {
                    @this.WriteProperty(EdgePropertyName.MaxLength, maxLengthOpt.Value);
                }
                break;
            }
            case Vallavan.Syntax.TypeDefinition.Tags.TypeTemporaryRecord:
            {
                @this.WriteProperty(EdgePropertyName.Temporary, true); break;
            }
            default:
            {
                break;
            }
        }
        @this.StopWriteEdge();
    }
    public static int WriteProcedureNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Vallavan.Syntax.ProcedureScope ps, Microsoft.FSharp.Collections.FSharpList<ProcedureKind> kinds, Microsoft.FSharp.Core.FSharpOption<CommitBehavior> commitBehavior) 
    {
        @this.StartWriteNode(NodeLabel.Procedure);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        if (ps.Tag != Vallavan.Syntax.ProcedureScope.Tags.Public)
        {
            @this.WriteProperty(NodePropertyName.AccessModifier, NodePropertyValues.ProcedureAccessModifier.toSemanticString(ps));
        }
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        for (var unmatchedKind = kinds; unmatchedKind.TailOrNull is Microsoft.FSharp.Collections.FSharpList<ProcedureKind> tail2;)
        {
            @this.WriteProperty(NodePropertyName.Kind, unmatchedKind.HeadOrDefault.Tag == ProcedureKind.Tags.EventSubscriber ? "eventSubscriber" : "eventPublisher");
            unmatchedKind = tail2;
        }
        if (commitBehavior != null)
        {
            @this.WriteProperty(NodePropertyName.CommitBehavior, commitBehavior.Value.Tag == CommitBehavior.Tags.Ignore ? "ignore" : "error");
        }
        return @this.StopWriteNode();
    }
    public static int WriteEventNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id) 
    {
        @this.StartWriteNode(NodeLabel.Event);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteTriggerNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id) 
    {
        @this.StartWriteNode(NodeLabel.Trigger);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteAnnotationNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id) 
    {
        @this.StartWriteNode(NodeLabel.Annotation);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteObjectTypeNode(ICodeGraphWriter @this, Vallavan.Syntax.ObjectType objectType, string name, Microsoft.FSharp.Core.FSharpValueOption<int> no) 
    {
        @this.StartWriteNode(Typex_AlSyntax.dsx(objectType));
        @this.WriteProperty(NodePropertyName.Name, name);
        if(no.IsSome)
        {
            var xx = no.Value;
            @this.WriteProperty(NodePropertyName.No, xx);
        }
        return @this.StopWriteNode();
    }
    public static int WriteVariableNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Vallavan.Syntax.VariableScope scope) 
    {
        @this.StartWriteNode(NodeLabel.Variable);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        if (!scope.IsLocal)
        {
            var scope1 = (Vallavan.Syntax.VariableScope.Global) scope;
            if (scope1.Item != null)
            {
                @this.WriteProperty(NodePropertyName.AccessModifier, "protected");
            }
        }
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteReturnVariableNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id) 
    {
        @this.StartWriteNode(NodeLabel.ReturnVariable);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteParameterNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Vallavan.Syntax.ParameterEvaluation pe) 
    {
        @this.StartWriteNode(NodeLabel.Parameter);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        if(pe.Tag != Vallavan.Syntax.ParameterEvaluation.Tags.ByValue)
        {
            @this.WriteProperty(NodePropertyName.IsVar, true);
        }
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteFieldNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, int no) 
    {
        @this.StartWriteNode(NodeLabel.Field);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        @this.WriteProperty(NodePropertyName.No, no);
        return @this.StopWriteNode();
    }
    public static int WriteKeyNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, bool enabled) 
    {
        @this.StartWriteNode(NodeLabel.Key);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        @this.WriteProperty(NodePropertyName.Enabled, enabled);
        return @this.StopWriteNode();
    }
    public static int WriteFieldGroupNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Microsoft.FSharp.Core.FSharpOption<int> no) 
    {
        @this.StartWriteNode(NodeLabel.FieldGroup);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        if (no != null)
        {
            var item = no.Value;
            @this.WriteProperty(NodePropertyName.No, item);
        }
        return @this.StopWriteNode();
    }
    public static int WriteChartPartControlNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Vallavan.Syntax.Identifier typ) 
    {
        @this.StartWriteNode(NodeLabel.ChartPartControl);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        @this.WriteProperty(NodePropertyName.Type, typ.Name);
        return @this.StopWriteNode();
    }
    public static int WriteSystemPartControlNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Vallavan.Syntax.Identifier typ) 
    {
        @this.StartWriteNode(NodeLabel.SystemPartControl);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        @this.WriteProperty(NodePropertyName.Type, typ.Name);
        return @this.StopWriteNode();
    }
    public static int WriteControlPositionNode(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng, Vallavan.Syntax.Identifier id) 
    {
        NodeLabel nodeLabel;
        switch (psng.Tag)
        {
            case Vallavan.Syntax.Positioning.Tags.Absolute:
                nodeLabel = NodeLabel.ControlAbsolute;
                break;
            case Vallavan.Syntax.Positioning.Tags.Relative:
                nodeLabel = NodeLabel.ControlRelative;
                break;
            case Vallavan.Syntax.Positioning.Tags.Unspecified:
                nodeLabel = NodeLabel.ControlUnspecified;
                break;
            default:
                nodeLabel = NodeLabel.Control;
                break;
        }
        @this.StartWriteNode(nodeLabel);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteSectionPositionNode(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng, Vallavan.Syntax.Identifier id) 
    {
        NodeLabel nodeLabel;
        switch (psng.Tag)
        {
            case Vallavan.Syntax.Positioning.Tags.Absolute:
                nodeLabel = NodeLabel.SectionAbsolute;
                break;
            case Vallavan.Syntax.Positioning.Tags.Relative:
                nodeLabel = NodeLabel.SectionRelative;
                break;
            case Vallavan.Syntax.Positioning.Tags.Unspecified:
                nodeLabel = NodeLabel.SectionUnspecified;
                break;
            default:
                nodeLabel = NodeLabel.Section;
                break;
        }
        @this.StartWriteNode(nodeLabel);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteFooterPositionNode(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng, Vallavan.Syntax.Identifier id) 
    {
        NodeLabel nodeLabel;
        switch (psng.Tag)
        {
            case Vallavan.Syntax.Positioning.Tags.Absolute:
                nodeLabel = NodeLabel.FooterAbsolute;
                break;
            case Vallavan.Syntax.Positioning.Tags.Relative:
                nodeLabel = NodeLabel.FooterRelative;
                break;
            case Vallavan.Syntax.Positioning.Tags.Unspecified:
                nodeLabel = NodeLabel.FooterUnspecified;
                break;
            default:
                nodeLabel = NodeLabel.Footer;
                break;
        }
        @this.StartWriteNode(nodeLabel);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteHeaderPositionNode(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng, Vallavan.Syntax.Identifier id) 
    {
        NodeLabel nodeLabel;
        switch (psng.Tag)
        {
            case Vallavan.Syntax.Positioning.Tags.Absolute:
                nodeLabel = NodeLabel.HeaderAbsolute;
                break;
            case Vallavan.Syntax.Positioning.Tags.Relative:
                nodeLabel = NodeLabel.HeaderRelative;
                break;
            case Vallavan.Syntax.Positioning.Tags.Unspecified:
                nodeLabel = NodeLabel.HeaderUnspecified;
                break;
            default:
                nodeLabel = NodeLabel.Header;
                break;
        }
        @this.StartWriteNode(nodeLabel);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteKeywordNodeA(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> idOpt, Vallavan.Syntax.Identifier keywordId) 
    {
        NodeLabel nodeLabel;
        switch (psng.Tag)
        {
            case Vallavan.Syntax.Positioning.Tags.Absolute:
                nodeLabel = NodeLabel.KeywordAAbsolute;
                break;
            case Vallavan.Syntax.Positioning.Tags.Relative:
                nodeLabel = NodeLabel.KeywordARelative;
                break;
            case Vallavan.Syntax.Positioning.Tags.Unspecified:
                nodeLabel = NodeLabel.KeywordAUnspecified;
                break;
            default:
                nodeLabel = NodeLabel.KeywordA;
                break;
        }
        @this.StartWriteNode(nodeLabel);
        if(idOpt != null)
        {
            @this.WriteProperty(NodePropertyName.Name, idOpt.Value.Name);
            @this.WriteProperty(NodePropertyName.StartPosition, idOpt.Value.Position.StartIndex);
        }
        else
        {
            @this.WriteProperty(NodePropertyName.StartPosition, keywordId.Position.StartIndex);
        }
        return @this.StopWriteNode();
    }
    public static int WriteKeywordNodeB(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> idOpt, Vallavan.Syntax.Identifier keywordId) 
    {
        NodeLabel nodeLabel;
        switch (psng.Tag)
        {
            case Vallavan.Syntax.Positioning.Tags.Absolute:
                nodeLabel = NodeLabel.KeywordBAbsolute;
                break;
            case Vallavan.Syntax.Positioning.Tags.Relative:
                nodeLabel = NodeLabel.KeywordBRelative;
                break;
            case Vallavan.Syntax.Positioning.Tags.Unspecified:
                nodeLabel = NodeLabel.KeywordBUnspecified;
                break;
            default:
                nodeLabel = NodeLabel.KeywordB;
                break;
        }
        @this.StartWriteNode(nodeLabel);
        if(idOpt != null)
        {
            @this.WriteProperty(NodePropertyName.Name, idOpt.Value.Name);
            @this.WriteProperty(NodePropertyName.StartPosition, idOpt.Value.Position.StartIndex);
        }
        else
        {
            @this.WriteProperty(NodePropertyName.StartPosition, keywordId.Position.StartIndex);
        }
        return @this.StopWriteNode();
    }
    public static int WriteKeywordNodeC(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> idOpt, Vallavan.Syntax.Identifier keywordId) 
    {
        NodeLabel nodeLabel;
        switch (psng.Tag)
        {
            case Vallavan.Syntax.Positioning.Tags.Absolute:
                nodeLabel = NodeLabel.KeywordCAbsolute;
                break;
            case Vallavan.Syntax.Positioning.Tags.Relative:
                nodeLabel = NodeLabel.KeywordCRelative;
                break;
            case Vallavan.Syntax.Positioning.Tags.Unspecified:
                nodeLabel = NodeLabel.KeywordCUnspecified;
                break;
            default:
                nodeLabel = NodeLabel.KeywordC;
                break;
        }
        @this.StartWriteNode(nodeLabel);
        if(idOpt != null)
        {
            @this.WriteProperty(NodePropertyName.Name, idOpt.Value.Name);
            @this.WriteProperty(NodePropertyName.StartPosition, idOpt.Value.Position.StartIndex);
        }
        else
        {
            @this.WriteProperty(NodePropertyName.StartPosition, keywordId.Position.StartIndex);
        }
        return @this.StopWriteNode();
    }
    public static int WriteKeywordNodeD(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> idOpt, Vallavan.Syntax.Identifier keywordId) 
    {
        NodeLabel nodeLabel;
        switch (psng.Tag)
        {
            case Vallavan.Syntax.Positioning.Tags.Absolute:
                nodeLabel = NodeLabel.KeywordDAbsolute;
                break;
            case Vallavan.Syntax.Positioning.Tags.Relative:
                nodeLabel = NodeLabel.KeywordDRelative;
                break;
            case Vallavan.Syntax.Positioning.Tags.Unspecified:
                nodeLabel = NodeLabel.KeywordDUnspecified;
                break;
            default:
                nodeLabel = NodeLabel.KeywordD;
                break;
        }
        @this.StartWriteNode(nodeLabel);
        if(idOpt != null)
        {
            @this.WriteProperty(NodePropertyName.Name, idOpt.Value.Name);
            @this.WriteProperty(NodePropertyName.StartPosition, idOpt.Value.Position.StartIndex);
        }
        else
        {
            @this.WriteProperty(NodePropertyName.StartPosition, keywordId.Position.StartIndex);
        }
        return @this.StopWriteNode();
    }
    public static int WriteLabelNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Microsoft.FSharp.Core.FSharpValueOption<string> str, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes> attrsOpt) 
    {
        @this.StartWriteNode(NodeLabel.Label);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        if(str.IsSome)
        {
            var str2 = str.Value;
            @this.WriteProperty(NodePropertyName.StringValue, str2);
        }
        Typex_CodeGraphWriter.dql(@this, attrsOpt);
        return @this.StopWriteNode();
    }
    public static int WritePositionOnlyNode(ICodeGraphWriter @this, Vallavan.Syntax.Positioning psng) 
    {
        var nodeLabel = psng.Tag switch 
        {
            Vallavan.Syntax.Positioning.Tags.Absolute => NodeLabel.StartPositionAbsolute, 
            Vallavan.Syntax.Positioning.Tags.Relative => NodeLabel.StartPositionRelative, 
            Vallavan.Syntax.Positioning.Tags.Unspecified => NodeLabel.StartPositionUnspecified, 
            _ => NodeLabel.StartPositionEmpty, 
        };
        @this.StartWriteNode(nodeLabel);
        return @this.StopWriteNode();
    }
    public static int WriteEnumValueNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, int value) 
    {
        @this.StartWriteNode(NodeLabel.EnumValue);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        @this.WriteProperty(NodePropertyName.IntegerValue, value);
        return @this.StopWriteNode();
    }
    public static int WriteDotNetTypeNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> alias, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> referenceId) 
    {
        @this.StartWriteNode(NodeLabel.DotNetType);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        if(referenceId is not null)
        {
            var v2 = referenceId.Value;
            @this.WriteProperty(NodePropertyName.ReferenceIdentifier, v2.Name);
        }
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        if (alias != null)
        {
            @this.WriteProperty(NodePropertyName.Alias, alias.Value.Name);
        }
        return @this.StopWriteNode();
    }
    internal static int WriteLabeledNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, NodeLabel label) 
    {
        @this.StartWriteNode(label);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteOptionIdentifierNode(ICodeGraphWriter @this, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> idOpt) 
    {
        if(idOpt == null)
        {
            @this.StartWriteNode(NodeLabel.OptionEmpty);
            return @this.StopWriteNode();
        }
        else
        {
            var id = idOpt.Value;
            @this.StartWriteNode(NodeLabel.OptionIdentifier);
            @this.WriteProperty(NodePropertyName.Name, id.Name);
            @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
            return @this.StopWriteNode();
        }
    }
    public static int WriteManipulationDispatchNode(ICodeGraphWriter @this, TableManipulation manipulation, Vallavan.Basis.ThreeValuedLogic runTrigger, int owner) 
    {
        NodeLabel nodeLabel;
        switch (manipulation)
        {
            case TableManipulation.Create:
                switch (runTrigger.Tag)
                {
                    case Vallavan.Basis.ThreeValuedLogic.Tags.True:
                        nodeLabel = NodeLabel.CreateDispatcherRunTrigger;
                        break;
                    case Vallavan.Basis.ThreeValuedLogic.Tags.False:
                        nodeLabel = NodeLabel.CreateDispatcherNoRunTrigger;
                        break;
                    default:
                        nodeLabel = NodeLabel.CreateDispatcher;
                        break;
                }
                break;
            case TableManipulation.Update:
                switch (runTrigger.Tag)
                {
                    case Vallavan.Basis.ThreeValuedLogic.Tags.True:
                        nodeLabel = NodeLabel.UpdateDispatcherRunTrigger;
                        break;
                    case Vallavan.Basis.ThreeValuedLogic.Tags.False:
                        nodeLabel = NodeLabel.UpdateDispatcherNoRunTrigger;
                        break;
                    default:
                        nodeLabel = NodeLabel.UpdateDispatcher;
                        break;
                }
                break;
            case TableManipulation.Delete:
                switch (runTrigger.Tag)
                {
                    case Vallavan.Basis.ThreeValuedLogic.Tags.True:
                        nodeLabel = NodeLabel.DeleteDispatcherRunTrigger;
                        break;
                    case Vallavan.Basis.ThreeValuedLogic.Tags.False:
                        nodeLabel = NodeLabel.DeleteDispatcherNoRunTrigger;
                        break;
                    default:
                        nodeLabel = NodeLabel.DeleteDispatcher;
                        break;
                }
                break;
            case TableManipulation.Rename:
                if (runTrigger.Tag == Vallavan.Basis.ThreeValuedLogic.Tags.Unspecified)
                {
                    nodeLabel = NodeLabel.RenameDispatcher;
                    break;
                }
                else
                {
                    throw new System.Exception("Rename dispatch not intended for this method");
                }
            default:
                nodeLabel = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThenFail<NodeLabel, NodeLabel>(new Microsoft.FSharp.Core.PrintfFormat<NodeLabel, Microsoft.FSharp.Core.Unit, string, NodeLabel, TableManipulation>("Unexpected discriminator: %A%P()", new object[] { manipulation }, new System.Type[] { typeof(TableManipulation) }));
                break;
        }
        @this.StartWriteNode(nodeLabel);
        var dispatchNodeId = @this.StopWriteNode();
        @this.StartWriteEdge(owner, EdgeLabel.Dispatcher, dispatchNodeId);
        @this.StopWriteEdge();
        return dispatchNodeId;
    }
    public static int WriteTimedManipulationNode(ICodeGraphWriter @this, TableManipulation manipulation, EventPublisherTiming timing, int owner) 
    {
        NodeLabel nodeLabel;
        switch (manipulation)
        {
            case TableManipulation.Create:
                nodeLabel = timing.Tag == EventPublisherTiming.Tags.Before ? NodeLabel.OnBeforeCreate : NodeLabel.OnAfterCreate;
                break;
            case TableManipulation.Update:
                nodeLabel = timing.Tag == EventPublisherTiming.Tags.Before ? NodeLabel.OnBeforeUpdate : NodeLabel.OnAfterUpdate;
                break;
            case TableManipulation.Delete:
                nodeLabel = timing.Tag == EventPublisherTiming.Tags.Before ? NodeLabel.OnBeforeDelete : NodeLabel.OnAfterDelete;
                break;
            case TableManipulation.Rename:
                nodeLabel = timing.Tag == EventPublisherTiming.Tags.Before ? NodeLabel.OnBeforeRename : NodeLabel.OnAfterRename;
                break;
            default:
                nodeLabel = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThenFail<NodeLabel, NodeLabel>(new Microsoft.FSharp.Core.PrintfFormat<NodeLabel, Microsoft.FSharp.Core.Unit, string, NodeLabel, System.Tuple<TableManipulation, EventPublisherTiming>>("Unexpected input: %A%P() %A%P()", new object[] { manipulation, timing }, new System.Type[] { typeof(TableManipulation), typeof(EventPublisherTiming) }));
                break;
        }
        return Typex_CodeGraphWriter.dpw(@this, nodeLabel, owner);
    }
    public static int WritePropertyNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id) 
    {
        @this.StartWriteNode(NodeLabel.Property);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteStringPropertyNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, string value) 
    {
        @this.StartWriteNode(NodeLabel.Property);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StringValue, value.Trim('\''));
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteQuotedStringPropertyNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, string value) 
    {
        @this.StartWriteNode(NodeLabel.Property);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StringValue, value.Trim('\''));
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteListPropertyNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, Microsoft.FSharp.Collections.FSharpList<string> value) 
    {
        @this.StartWriteNode(NodeLabel.Property);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StringValue, "...");
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteAttributedPropertyNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, string value, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes> attributesOpt) 
    {
        @this.StartWriteNode(NodeLabel.Property);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.StringValue, value.Trim('\''));
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        Typex_CodeGraphWriter.dql(@this, attributesOpt);
        return @this.StopWriteNode();
    }
    public static int WriteIntegerPropertyNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, int value) 
    {
        @this.StartWriteNode(NodeLabel.Property);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.IntegerValue, value);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteBooleanPropertyNode(ICodeGraphWriter @this, Vallavan.Syntax.Identifier id, bool value) 
    {
        @this.StartWriteNode(NodeLabel.Property);
        @this.WriteProperty(NodePropertyName.Name, id.Name);
        @this.WriteProperty(NodePropertyName.BooleanValue, value);
        @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        return @this.StopWriteNode();
    }
    public static int WriteLanguageTextNode(ICodeGraphWriter @this, Vallavan.Syntax.IdentifierEqualsString ies) 
    {
        @this.StartWriteNode(NodeLabel.LanguageText);
        if (ies.Identifier is Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> identifierOpt)
        {
            var id = identifierOpt.Value;
            @this.WriteProperty(NodePropertyName.Name, id.Name);
            @this.WriteProperty(NodePropertyName.StartPosition, id.Position.StartIndex);
        }
        @this.WriteProperty(NodePropertyName.StringValue, ies.String);
        return @this.StopWriteNode();
    }
    public static int WriteConditionFieldNode(ICodeGraphWriter @this, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldFilterExpressionExtra> extraOpt) 
    {
        @this.StartWriteNode(NodeLabel.ConditionExpressionField);
        if(extraOpt != null)
        {
            var extra = extraOpt.Value;
            var upLimit = extra.UpperLimit;
            var filt = extra.Filter;
            if(upLimit)
            {
                @this.WriteProperty(NodePropertyName.UpperLimit, true);
            }
            if(filt)
            {
                @this.WriteProperty(NodePropertyName.Filter, true);
            }
        }
        return @this.StopWriteNode();
    }
    public static int WriteViewExpressionNode(ICodeGraphWriter @this, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.SortDirection> sd) 
    {
        @this.StartWriteNode(NodeLabel.ViewExpression);
        if (sd != null)
        {
            @this.WriteProperty(NodePropertyName.Direction, sd.Value.Tag == Vallavan.Syntax.SortDirection.Tags.Descending ? "descending" : "ascending");
        }
        return @this.StopWriteNode();
    }
    public static int WriteOrderByExpressionNode(ICodeGraphWriter @this, Vallavan.Syntax.SortDirection sd) 
    {
        @this.StartWriteNode(NodeLabel.OrderByExpression);
        @this.WriteProperty(NodePropertyName.Direction, sd.Tag == Vallavan.Syntax.SortDirection.Tags.Descending ? "descending" : "ascending");
        return @this.StopWriteNode();
    }
    [global::System.Serializable]
    public struct SequenceWriter : global::System.IEquatable<Typex_CodeGraphWriter.SequenceWriter>, global::System.Collections.IStructuralEquatable 
    {
        public readonly int SourceId { get => this.sourceNodeId; }
        public readonly EdgeLabel Label { get => this.edgeLabel; }
        public readonly ICodeGraphWriter GraphWriter { get => this.graphWriter; }
        public int SeqNo;
        public int GetHashCode(global::System.Collections.IEqualityComparer comp) 
        {
            var num1 = 0;
            num1 = -1640531527 + (SeqNo + ((num1 << 6) + (num1 >> 2)));
            num1 = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Vallavan.Graph.ICodeGraphWriter>(comp, this.graphWriter) + ((num1 << 6) + (num1 >> 2)));
            num1 = -1640531527 + (((int) this.edgeLabel) + ((num1 << 6) + (num1 >> 2)));
            num1 = -1640531527 + (this.sourceNodeId + ((num1 << 6) + (num1 >> 2)));
            return num1;
        }
        public override int GetHashCode() 
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        public bool Equals(Typex_CodeGraphWriter.SequenceWriter obj, global::System.Collections.IEqualityComparer comp) 
        {
            if (this.sourceNodeId == obj.sourceNodeId) 
            {
                if (this.edgeLabel == obj.edgeLabel) 
                {
                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Vallavan.Graph.ICodeGraphWriter>(comp, this.graphWriter, obj.graphWriter)) 
                    {
                        return this.SeqNo == obj.SeqNo;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) 
        {
            if (obj is Typex_CodeGraphWriter.SequenceWriter) 
            {
                var s = (Typex_CodeGraphWriter.SequenceWriter) obj;
                return this.Equals(s, comp);
            }
            else
            {
                return false;
            }
        }
        internal int sourceNodeId;
        internal EdgeLabel edgeLabel;
        internal ICodeGraphWriter graphWriter;
        public SequenceWriter(int sourceId, EdgeLabel label, ICodeGraphWriter graphWriter) 
        {
            this.sourceNodeId = sourceId;
            this.edgeLabel = label;
            this.graphWriter = graphWriter;
            this.SeqNo = 1;
        }
        public void WriteEdgeTo(int targetId) 
        {
            this.graphWriter.StartWriteEdge(this.sourceNodeId, this.edgeLabel, targetId);
            this.graphWriter.WriteProperty(EdgePropertyName.SeqNo, this.SeqNo);
            this.graphWriter.StopWriteEdge();
            this.SeqNo = this.SeqNo + 1;
        }
        public bool Equals(Typex_CodeGraphWriter.SequenceWriter obj) 
        {
            if (this.sourceNodeId == obj.sourceNodeId) 
            {
                if (this.edgeLabel == obj.edgeLabel) 
                {
                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Vallavan.Graph.ICodeGraphWriter>(this.graphWriter, obj.graphWriter)) 
                    {
                        return this.SeqNo == obj.SeqNo;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public override bool Equals(object obj) 
        {
            if (obj is Typex_CodeGraphWriter.SequenceWriter) 
            {
                return this.Equals((Typex_CodeGraphWriter.SequenceWriter) obj);
            }
            else
            {
                return false;
            }
        }
    }
}
#pragma warning restore 1182
