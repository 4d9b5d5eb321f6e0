using System;
using System.Collections.Frozen;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.Index;

/// <summary>
/// Implicit (virtual) declarations and their synthetic positions.
/// </summary>
public static class VirtualDeclarations {
  /// <summary>
  /// The largest start index of a physical source position.
  /// </summary>
  public const int MaxPhysical = 8388607;

  /// <summary>
  /// The smallest start index of a virtual position.
  /// </summary>
  public const int MinVirtual = 8388608;

  /// <summary>
  /// When false, callers can exclude virtual declarations from find-usage results; being const, its
  /// value is compiled into calling code.
  /// </summary>
  public const bool EnableFindUsages = false;

  /// <summary>
  /// The set of all virtual declaration kinds.
  /// </summary>
  public static FSharpSet<VirtualDeclarationKind> allKinds { get; } =
    SetModule.OfSeq(
      Enum.GetValues<DatabaseTriggerEvent>()
        .Select(VirtualDeclarationKind.NewForDatabaseTriggerEvent)
        .Concat(
          Enum.GetValues<PageTriggerEvent>()
            .Select(VirtualDeclarationKind.NewForPageTriggerEvent)
        )
        .Concat(
          SystemFields.AllKinds.Select(VirtualDeclarationKind.NewForSystemField)
        )
        .Concat(
          Reflection
            .getAllUnionCases<KnownControlArea>()
            .Select(VirtualDeclarationKind.NewForControlArea)
        )
        .Concat(
          KnownActionArea.All.Select(VirtualDeclarationKind.NewForActionArea)
        )
    );

  /// <summary>
  /// Maps a control-area name to its known control area.
  /// </summary>
  internal static System.Collections.Frozen.FrozenDictionary<
    string,
    KnownControlArea
  >
    knownControlAreasByName { get; } =
    Reflection
      .getAllUnionCases<KnownControlArea>()
      .Select(x => Tuple.Create(x.AreaName, x))
      .ToFrozenDictionary(t => t.Item1, t => t.Item2);

  /// <summary>
  /// Maps an action-area name to its known action area.
  /// </summary>
  internal static System.Collections.Frozen.FrozenDictionary<
    string,
    KnownActionArea
  > knownActionAreasByName { get; } =
    KnownActionArea
      .All.Select(x => Tuple.Create(x.AreaName, x))
      .ToFrozenDictionary(t => t.Item1, t => t.Item2);

  /// <summary>
  /// Looks up a known control-area by name.
  /// </summary>
  public static FSharpOption<KnownControlArea> tryKnownControlArea(string name) {
    // Absence is returned as null, which is how the F# option type represents None.
    return knownControlAreasByName.TryGetValue(name, out var value)
      ? FSharpOption<KnownControlArea>.Some(value)
        : null;
  }

  /// <summary>
  /// Looks up a known action-area by name.
  /// </summary>
  public static FSharpOption<KnownActionArea> tryKnownActionArea(string name) {
    // Absence is returned as null, which is how the F# option type represents None.
    return knownActionAreasByName.TryGetValue(name, out var value)
      ? FSharpOption<KnownActionArea>.Some(value)
        : null;
  }

  /// <summary>
  /// Returns a stable index for a virtual declaration kind.
  /// </summary>
  public static int kindIndex(VirtualDeclarationKind kind) {
    // Indexes must stay stable and must not overlap between kinds, since they feed the synthetic
    // positions from virtualizeId. Renumbering an existing case moves every virtual position
    // derived from it.
    switch (kind) {
      case VirtualDeclarationKind.ForDatabaseTriggerEvent dbEvent:
        switch (dbEvent.item) {
          case DatabaseTriggerEvent.OnBeforeInsertEvent:
            return 1;
          case DatabaseTriggerEvent.OnBeforeModifyEvent:
            return 2;
          case DatabaseTriggerEvent.OnBeforeDeleteEvent:
            return 3;
          case DatabaseTriggerEvent.OnBeforeRenameEvent:
            return 4;
          case DatabaseTriggerEvent.OnBeforeValidateEvent:
            return 5;
          case DatabaseTriggerEvent.OnAfterInsertEvent:
            return 6;
          case DatabaseTriggerEvent.OnAfterModifyEvent:
            return 7;
          case DatabaseTriggerEvent.OnAfterDeleteEvent:
            return 8;
          case DatabaseTriggerEvent.OnAfterRenameEvent:
            return 9;
          case DatabaseTriggerEvent.OnAfterValidateEvent:
            return 10;
          default:
            // Only reached by a trigger event value outside the cases listed above.
            throw new MatchFailureException(
              "C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Index\\VirtualDeclarations.fs",
              77,
              18
            );
        }

      case VirtualDeclarationKind.ForPageTriggerEvent pageEvent:
        switch (pageEvent.item) {
          case PageTriggerEvent.OnOpenPageEvent:
            return 11;
          case PageTriggerEvent.OnClosePageEvent:
            return 12;
          case PageTriggerEvent.OnAfterGetCurrRecordEvent:
            return 13;
          case PageTriggerEvent.OnAfterGetRecordEvent:
            return 14;
          case PageTriggerEvent.OnNewRecordEvent:
            return 15;
          case PageTriggerEvent.OnInsertRecordEvent:
            return 16;
          case PageTriggerEvent.OnModifyRecordEvent:
            return 17;
          case PageTriggerEvent.OnDeleteRecordEvent:
            return 18;
          case PageTriggerEvent.OnQueryClosePageEvent:
            return 19;
          case PageTriggerEvent.OnBeforeValidateEvent:
            return 20;
          case PageTriggerEvent.OnAfterValidateEvent:
            return 21;
          case PageTriggerEvent.OnBeforeActionEvent:
            return 22;
          case PageTriggerEvent.OnAfterActionEvent:
            return 23;
          default:
            throw new MatchFailureException(
              "C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Index\\VirtualDeclarations.fs",
              89,
              18
            );
        }

      // Any system-field case not listed here, and any added later, shares index 29.
      case VirtualDeclarationKind.ForSystemField sysField:
        return sysField.item.Tag switch {
          SystemFieldKind.Tags.Id => 24,
          SystemFieldKind.Tags.CreatedAt => 25,
          SystemFieldKind.Tags.CreatedBy => 26,
          SystemFieldKind.Tags.ModifiedAt => 27,
          SystemFieldKind.Tags.ModifiedBy => 28,
          _ => 29,
        };

      // Any control-area case not listed here shares index 33.
      case VirtualDeclarationKind.ForControlArea ctrl:
        return ctrl.item.Tag switch {
          KnownControlArea.Tags.ContentArea => 30,
          KnownControlArea.Tags.RequestFormArea => 31,
          KnownControlArea.Tags.ProcessingRulesArea => 32,
          _ => 33,
        };

      // Unknown action areas take 44 plus their carried number, so a negative number would land on
      // the indexes of other kinds, and 44 onwards must stay free of fixed indexes.
      case VirtualDeclarationKind.ForActionArea act:
        return act.item switch {
          { Tag: KnownActionArea.Tags.RequestPageActionsArea } => 34,
          { Tag: KnownActionArea.Tags.AreaasPage } => 35,
          { Tag: KnownActionArea.Tags.AreaasRequestPage } => 36,
          { Tag: KnownActionArea.Tags.AreaasProcessingOnly } => 37,
          { Tag: KnownActionArea.Tags.AreaasReportPromptOptions } => 38,
          { Tag: KnownActionArea.Tags.AreaasReportRequestPage } => 39,
          { Tag: KnownActionArea.Tags.AreaasUIStart } => 40,
          { Tag: KnownActionArea.Tags.AreaasUIEnd } => 41,
          { Tag: KnownActionArea.Tags.AreaasWebPage } => 42,
          { Tag: KnownActionArea.Tags.AreaasWebRequestPage } => 43,
          KnownActionArea.AreaasUnknown unknown => 44 + unknown.item,
        };
    }

    // Exhaustive switch should never reach here
    throw new InvalidOperationException(
      "Unknown VirtualDeclarationKind case"
    );
  }

  /// <summary>
  /// Returns the AL identifier text for a virtual declaration kind.
  /// </summary>
  public static string name(VirtualDeclarationKind kind) {
    // Each case returns the identifier text carried by that kind; this is also the name given to
    // identifiers built by virtualizeId.
    switch (kind) {
      case VirtualDeclarationKind.ForDatabaseTriggerEvent dbEvent:
        return Typex_DatabaseTriggerEvent.ToBaseName(dbEvent.item);

      case VirtualDeclarationKind.ForPageTriggerEvent pageEvent:
        return Typex_PageTriggerEvent.ToBaseName(pageEvent.item);

      case VirtualDeclarationKind.ForControlArea ctrl:
        return ctrl.item.AreaName;

      case VirtualDeclarationKind.ForActionArea act:
        return act.item.AreaName;

      case VirtualDeclarationKind.ForSystemField sysField:
        return sysField.item.Name;
    }

    // Only reached by a VirtualDeclarationKind case that is not handled above.
    throw new InvalidOperationException(
      "Unknown VirtualDeclarationKind case"
    );
  }

  /// <summary>
  /// Constructs a virtual identifier position starting at MinVirtual with a
  /// fixed offset derived from the declaration kind, optionally with an extra
  /// offset from the start index of the given identifier.
  /// </summary>
  public static Identifier virtualizeId(VirtualDeclarationKind kind, FSharpValueOption<Identifier> id) {
    // The kind index sets the base offset, so different kinds with no identifier get different
    // positions.
    var p = kindIndex(kind);
    // With an identifier, its physical start index is added, so each source occurrence gets its
    // own virtual position; e.g. kind 5 and start index 120 give 8388608 + 5 + 120 = 8388733. Two
    // pairs whose kind index and start index sum to the same value share a position.
    var q = id.IsValueSome ? MinVirtual + p + id.Value.Position.StartIndex : MinVirtual + p;
    return new(
      name(kind),
      new Position(0, 0, q, 1)
    );
  }

  /// <summary>
  /// Whether <paramref name="pos"/> falls within the virtual-position offset range.
  /// </summary>
  public static bool isVirtualPosition(Position pos) {
    // Position start indices up to MaxPhysical are physical; anything from MinVirtual up is
    // virtual. Positions built by virtualizeId always have a start index above MinVirtual, since
    // kindIndex is at least 1.
    return pos.StartIndex >= VirtualDeclarations.MinVirtual;
  }

  /// <summary>
  /// Whether <paramref name="id"/> falls within the virtual-position offset range.
  /// </summary>
  public static bool isVirtualId(Identifier id) {
    // Uses the same threshold as isVirtualPosition, applied to the identifier's own position.
    return id.Position.StartIndex >= VirtualDeclarations.MinVirtual;
  }
}
