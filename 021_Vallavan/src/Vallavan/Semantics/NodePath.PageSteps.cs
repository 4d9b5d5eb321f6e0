/*
 * Defines the page, action, view, value, assembly, type and event-subscriber cases of the NodePath
 * union, plus debugger proxies for several earlier cases. Each case wraps exactly one Step
 * payload: its internal constructor stores the payload in a readonly field and passes a distinct
 * integer, from 51 to 65 in this file, to the NodePath base constructor. Each case exposes that
 * payload only through its Item property. The debugger attributes hide the raw field. They send
 * inspection to a proxy, which holds the case instance and re-exposes the same field, so the
 * payload appears once under the name Item.
 */
namespace Vallavan.Semantics {
  using System;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.CompilerServices;
  using Microsoft.FSharp.Core;
  using Vallavan.Syntax;
  using static Vallavan.Syntax.Extensions;
  
  /// <summary>
  /// A reference that identifies a node within a tree. Root paths are represented by the union case `Top`.
  /// </summary>
  public abstract partial class NodePath {
    
    public partial class PageControlStep : NodePath {
      
      /// <summary>
      /// A step within a `PageControl`.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageControlStep> Item {
        // Marked non-user code so that stepping in the debugger passes over this accessor instead
        // of stopping in it.
        [DebuggerNonUserCode]
        get {
          // Returns the stored step reference as it is, with no copy and no null check.
          return this.item;
        }
      }
    }
    
    /// <summary>
    /// A control area within a `PageControl`.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(PageControlAreaStepProxy))]
    public class PageControlAreaStep : NodePath {
      
      /// <summary>
      /// A control area within a `PageControl`.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal PageControlAreaStep(Step<Syntax.Identifier> item) : 
              base(51) {
        // The payload is stored without validation, so a null step passed here comes back
        // unchanged from Item. Because the constructor is internal, only code in this assembly can
        // create the case.
        this.item = item;
      }
      
      /// <summary>
      /// The public read-only view of the payload. The field is hidden from the debugger, so this
      /// property is the only place the value is shown.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Syntax.Identifier> Item {
        // Each accessor in this file is a plain field read, with no side effects and no
        // allocation.
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Hidden from debugger views so the value is not listed twice, once as the field and once as
      /// Item. It is internal rather than private so that the proxy classes in this type can read
      /// it directly.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Step<Syntax.Identifier> item;
    }
    
    /// <summary>
    /// A step within a data model's variables, navigated to via data source.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(PageControlChangeStepProxy))]
    public class PageControlChangeStep : NodePath {
      
      /// <summary>
      /// A step within a data model's variables, navigated to via data source.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal PageControlChangeStep(Step<Vallavan.Semantics.PageControlChangeStep> item) : 
              base(52) {
        // The type argument is fully qualified because, inside NodePath, the bare name
        // PageControlChangeStep would resolve to this nested class rather than to the
        // Vallavan.Semantics step type.
        this.item = item;
      }
      
      /// <summary>
      /// Returns the change step this path case was built with. Nothing else can replace it,
      /// because the backing field is readonly.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageControlChangeStep> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Readonly, so the payload is fixed for the life of the path node. Two cases built from the
      /// same step share the same reference.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Semantics.PageControlChangeStep> item;
    }
    
    /// <summary>
    /// An action within a `PageControl`.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(PageActionStepProxy))]
    public class PageActionStep : NodePath {
      
      /// <summary>
      /// An action within a `PageControl`.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal PageActionStep(Step<Vallavan.Semantics.PageActionStep> item) : 
              base(53) {
        // Assigned once. The wrapped step type shares this class's name but lives in
        // Vallavan.Semantics.
        this.item = item;
      }
      
      /// <summary>
      /// Exposes the wrapped action step. The value is the one given to the constructor.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageActionStep> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Written only by the constructor. The Serializable attribute on the class means formatters
      /// that honour it include this field.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Semantics.PageActionStep> item;
    }
    
    /// <summary>
    /// An action reference within a `PageControl`.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(PageActionRefStepProxy))]
    public class PageActionRefStep : NodePath {
      
      /// <summary>
      /// An action reference within a `PageControl`.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal PageActionRefStep(Step<Vallavan.Semantics.PageActionRefStep> item) : 
              base(54) {
        // Assigned once. The wrapped step type shares this class's name but lives in
        // Vallavan.Semantics.
        this.item = item;
      }
      
      /// <summary>
      /// Exposes the action reference step exactly as it was supplied when the case was built.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageActionRefStep> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Readonly field holding this case's payload. The generic argument is the Vallavan.Semantics
      /// type, not this nested class of the same name.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Semantics.PageActionRefStep> item;
    }
    
    /// <summary>
    /// An action area within a `PageControl`.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(PageActionAreaStepProxy))]
    public class PageActionAreaStep : NodePath {
      
      /// <summary>
      /// An action area within a `PageControl`.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal PageActionAreaStep(Step<Vallavan.Syntax.Identifier> item) : 
              base(55) {
        // The action area is addressed by a syntax Identifier step, the same payload shape used by
        // the control area, view, analysis view, enum value and assembly cases. The payload type
        // alone therefore does not tell these cases apart; the concrete class and the integer
        // passed to the base constructor do.
        this.item = item;
      }
      
      /// <summary>
      /// Returns the identifier step naming the action area.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Hidden from the debugger, like the field in every other case here.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Syntax.Identifier> item;
    }
    
    /// <summary>
    /// A step within a data model's variables, navigated to via data source.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(PageActionChangeStepProxy))]
    public class PageActionChangeStep : NodePath {
      
      /// <summary>
      /// A step within a data model's variables, navigated to via data source.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal PageActionChangeStep(Step<Vallavan.Semantics.PageActionChangeStep> item) : 
              base(56) {
        // Stores the change step. The parameter type is fully qualified to reach the Semantics
        // type rather than this nested class of the same name.
        this.item = item;
      }
      
      /// <summary>
      /// Gives the change step for an action, as passed in at construction.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageActionChangeStep> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Its type differs from PageActionStep's field only in the generic argument, so the two
      /// cases cannot be confused at compile time.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Semantics.PageActionChangeStep> item;
    }
    
    /// <summary>
    /// A view within a `PageControl`.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(PageViewStepProxy))]
    public class PageViewStep : NodePath {
      
      /// <summary>
      /// A view within a `PageControl`.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal PageViewStep(Step<Vallavan.Syntax.Identifier> item) : 
              base(57) {
        // The view is identified by a syntax Identifier step, not by a Semantics step type.
        this.item = item;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Internal readonly storage for the view identifier step.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Syntax.Identifier> item;
    }
    
    /// <summary>
    /// A step within a data model's variables, navigated to via data source.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(PageViewChangeStepProxy))]
    public class PageViewChangeStep : NodePath {
      
      /// <summary>
      /// A step within a data model's variables, navigated to via data source.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal PageViewChangeStep(Step<Vallavan.Semantics.PageViewChangeStep> item) : 
              base(58) {
        // Same pattern as the other change cases: a Semantics step wrapped in Step<T>, qualified
        // to avoid the nested-name clash.
        this.item = item;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageViewChangeStep> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Holds the view change step for the life of this path node.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Semantics.PageViewChangeStep> item;
    }
    
    /// <summary>
    /// A view within a `AnalysisControl`.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(AnalysisViewStepProxy))]
    public class AnalysisViewStep : NodePath {
      
      /// <summary>
      /// A view within a `AnalysisControl`.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal AnalysisViewStep(Step<Vallavan.Syntax.Identifier> item) : 
              base(59) {
        // An analysis view is keyed by an Identifier step, like a page view, but it is a separate
        // case so that paths through the two control kinds stay distinct.
        this.item = item;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Readonly identifier step for the analysis view.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Syntax.Identifier> item;
    }
    
    /// <summary>
    /// A step within a data model's variables, navigated to via data source.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(AnalysisViewChangeStepProxy))]
    public class AnalysisViewChangeStep : NodePath {
      
      /// <summary>
      /// A step within a data model's variables, navigated to via data source.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal AnalysisViewChangeStep(Step<Vallavan.Semantics.AnalysisViewChangeStep> item) : 
              base(60) {
        // Stores the analysis view change step without checking it.
        this.item = item;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.AnalysisViewChangeStep> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Semantics.AnalysisViewChangeStep> item;
    }
    
    /// <summary>
    /// An enum value within an element in the current data context.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(EnumValueStepProxy))]
    public class EnumValueStep : NodePath {
      
      /// <summary>
      /// An enum value within an element in the current data context.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal EnumValueStep(Step<Vallavan.Syntax.Identifier> item) : 
              base(61) {
        // An enum value within the current data context is keyed by an Identifier step.
        this.item = item;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Syntax.Identifier> item;
    }
    
    /// <summary>
    /// An option value within an element in the current data context.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(OptionValueStepProxy))]
    public class OptionValueStep : NodePath {
      
      /// <summary>
      /// An option value within an element in the current data context.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal OptionValueStep(Step<Vallavan.Syntax.OptionValue> item) : 
              base(62) {
        // Unlike the enum case, an option value is keyed by a syntax OptionValue step rather than
        // an Identifier.
        this.item = item;
      }
      
      /// <summary>
      /// Exposes the option value step given at construction.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.OptionValue> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Syntax.OptionValue> item;
    }
    
    /// <summary>
    /// An assembly within a project.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(DotNetAssemblyStepProxy))]
    public class DotNetAssemblyStep : NodePath {
      
      /// <summary>
      /// An assembly within a project.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal DotNetAssemblyStep(Step<Vallavan.Syntax.Identifier> item) : 
              base(63) {
        // Assemblies are located by an Identifier step.
        this.item = item;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Syntax.Identifier> item;
    }
    
    /// <summary>
    /// A path case for a .NET type. It wraps a Vallavan.Semantics.DotNetTypeStep and has the same
    /// debugger and trimming attributes as the other cases.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(DotNetTypeStepProxy))]
    public class DotNetTypeStep : NodePath {
      
      /// <summary>
      /// The DynamicDependency attribute tells the trimmer to keep NodePath's public and non-public
      /// fields and properties whenever this constructor is kept. The same attribute sits on every
      /// constructor in this file, so reflection-based readers such as the debugger still find
      /// those members after trimming.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal DotNetTypeStep(Step<Vallavan.Semantics.DotNetTypeStep> item) : 
              base(64) {
        // The type step is stored unchanged. The qualified generic argument avoids resolving to
        // this nested DotNetTypeStep class.
        this.item = item;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.DotNetTypeStep> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// Readonly, internal and hidden from the debugger, like the other payload fields here.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Semantics.DotNetTypeStep> item;
    }
    
    /// <summary>
    /// An subscriber within an event.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{DebuggerDisplay}")]
    [DebuggerTypeProxy(typeof(EventSubscriberStepProxy))]
    public class EventSubscriberStep : NodePath {
      
      /// <summary>
      /// An subscriber within an event.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      internal EventSubscriberStep(Step<Vallavan.Syntax.Extensions.EventSubscriberReference> item) : 
              base(65) {
        // Event subscribers are keyed by an EventSubscriberReference nested in
        // Vallavan.Syntax.Extensions; this is the one payload type in this file that comes from a
        // nested type.
        this.item = item;
      }
      
      /// <summary>
      /// Returns the subscriber reference step this case wraps.
      /// </summary>
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Extensions.EventSubscriberReference> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
      
      /// <summary>
      /// The subscriber reference step, fixed at construction.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly Step<Vallavan.Syntax.Extensions.EventSubscriberReference> item;
    }
    
    /// <summary>
    /// The debugger view for the Top root case. Its Item is an ObjectMetadataStep read straight
    /// from the root node, not a Step&lt;T&gt; wrapper.
    /// </summary>
    [SpecialName]
    internal class TopProxy {
      
      /// <summary>
      /// Stores the inspected root node. The debugger creates this proxy and passes it the instance
      /// being shown.
      /// </summary>
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      public TopProxy(Top obj) {
        this._obj = obj;
      }
      
      /// <summary>
      /// Re-exposes the root's item under the same name, Item, as the case classes use, so debugger
      /// views look uniform.
      /// </summary>
      [DebuggerNonUserCode]
      public ObjectMetadataStep Item {
        [DebuggerNonUserCode]
        get {
          // Reads the internal field directly, so this getter depends on Top.item staying visible
          // within the assembly.
          return this._obj.item;
        }
      }
      
      /// <summary>
      /// Hidden so the debugger shows only Item and not the wrapped node itself.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal NodePath.Top _obj;
    }
    
    /// <summary>
    /// The debugger view for ObjectStep, showing the AlObject step that the node wraps.
    /// </summary>
    [SpecialName]
    internal class ObjectStepProxy {
      
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      public ObjectStepProxy(ObjectStep obj) {
        this._obj = obj;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.AlObject> Item {
        [DebuggerNonUserCode]
        get {
          // A plain read of the wrapped node's field; it throws NullReferenceException if the
          // proxy was given a null node.
          return this._obj.item;
        }
      }
      
      /// <summary>
      /// The ObjectStep being shown, hidden from the proxy's own debugger display.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal NodePath.ObjectStep _obj;
    }
    
    /// <summary>
    /// The debugger view for VariableDeclarationsStep, exposing its VariableDeclarations syntax
    /// step as Item.
    /// </summary>
    [SpecialName]
    internal class VariableDeclarationsStepProxy {
      
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      public VariableDeclarationsStepProxy(NodePath.VariableDeclarationsStep obj) {
        this._obj = obj;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.VariableDeclarations> Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal NodePath.VariableDeclarationsStep _obj;
    }
    
    /// <summary>
    /// The debugger view for VariableStep. Its Item type names the Semantics VariableStep, which is
    /// a different type from the nested NodePath.VariableStep held in _obj.
    /// </summary>
    [SpecialName]
    internal class VariableStepProxy {
      
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      public VariableStepProxy(NodePath.VariableStep obj) {
        this._obj = obj;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.VariableStep> Item {
        [DebuggerNonUserCode]
        get {
          // Returns the wrapped node's step directly; the proxy keeps no copy of its own.
          return this._obj.item;
        }
      }
      
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal NodePath.VariableStep _obj;
    }
    
    /// <summary>
    /// The debugger view for ParameterStep. Like VariableStepProxy, it holds the nested NodePath
    /// case and exposes the step of the same-named Semantics type.
    /// </summary>
    [SpecialName]
    internal class ParameterStepProxy {
      
      [DebuggerNonUserCode]
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      public ParameterStepProxy(NodePath.ParameterStep obj) {
        this._obj = obj;
      }
      
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.ParameterStep> Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
      
      /// <summary>
      /// The inspected ParameterStep node, kept hidden so that only its payload appears.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal NodePath.ParameterStep _obj;
    }
  }
}
