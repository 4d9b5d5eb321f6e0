/*
 * Converts PageTriggerEvent values to and from their names. ToBaseName holds the single name
 * table, and ToEventName, ToDispatchName and BaseName add suffixes to its result. ParseEvent goes
 * the other way through TryParseEarlyEvent, which checks four names and hands the rest to
 * TryParseLateEvent; both match the "Event"-suffixed spelling without regard to case.
 * IsValidationEvent, IsActionEvent and IsPlainEvent split the events into validation, action and
 * the rest.
 */
namespace Vallavan.Index
{
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    [Microsoft.FSharp.Core.AutoOpenAttribute]
    public static class Typex_PageTriggerEvent
    {
        /// <summary>
        /// Appends "Event" to the base name, so OnOpenPageEvent gives "OnOpenPage" + "Event" =
        /// "OnOpenPageEvent", the same text TryParseEarlyEvent accepts. A value outside
        /// ToBaseName's table throws there.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static string ToEventName(PageTriggerEvent a) {
            return ToBaseName(a) + "Event";
        }

        /// <summary>
        /// Maps each of the 13 listed members to its name without the "Event" suffix. Any other
        /// value, such as an integer cast to the enum, reaches the default branch and throws
        /// MatchFailureException, so callers of ToEventName, ToDispatchName and BaseName see that
        /// exception as well.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static string ToBaseName(PageTriggerEvent a) {
            switch (a)
            {
                case PageTriggerEvent.OnOpenPageEvent:
                    return "OnOpenPage";
                case PageTriggerEvent.OnClosePageEvent:
                    return "OnClosePage";
                case PageTriggerEvent.OnAfterGetCurrRecordEvent:
                    return "OnAfterGetCurrRecord";
                case PageTriggerEvent.OnAfterGetRecordEvent:
                    return "OnAfterGetRecord";
                case PageTriggerEvent.OnNewRecordEvent:
                    return "OnNewRecord";
                case PageTriggerEvent.OnInsertRecordEvent:
                    return "OnInsertRecord";
                case PageTriggerEvent.OnModifyRecordEvent:
                    return "OnModifyRecord";
                case PageTriggerEvent.OnDeleteRecordEvent:
                    return "OnDeleteRecord";
                case PageTriggerEvent.OnQueryClosePageEvent:
                    return "OnQueryClosePage";
                case PageTriggerEvent.OnBeforeValidateEvent:
                    return "OnBeforeValidate";
                case PageTriggerEvent.OnAfterValidateEvent:
                    return "OnAfterValidate";
                case PageTriggerEvent.OnBeforeActionEvent:
                    return "OnBeforeAction";
                case PageTriggerEvent.OnAfterActionEvent:
                    return "OnAfterAction";
                default:
                    throw new Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\prism\\PrismForAL\\src\\Index\\PageTriggerEvent.fs", 30, 18);
            }
        }

        /// <summary>
        /// Uses a case-insensitive ordinal match against the suffixed names: "onopenpageevent"
        /// gives ValueSome(OnOpenPageEvent), but the base name "OnOpenPage" matches nothing. The
        /// first four names are checked here and the other nine in TryParseLateEvent. A null name
        /// equals none of them and ends as ValueNone.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent> TryParseEarlyEvent(string name) {
            bool flag = string.Equals("OnOpenPageEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnOpenPageEvent);
            }
            bool flag2 = string.Equals("OnClosePageEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag2)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnClosePageEvent);
            }
            bool flag3 = string.Equals("OnAfterGetCurrRecordEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag3)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnAfterGetCurrRecordEvent);
            }
            bool flag4 = string.Equals("OnAfterGetRecordEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag4)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnAfterGetRecordEvent);
            }
            return TryParseLateEvent(name, null);
        }

        /// <summary>
        /// An unknown name raises a plain System.Exception whose message ends with the name:
        /// "OnOpenPage" gives "No such page trigger event: OnOpenPage".
        /// </summary>
        public static Vallavan.Index.PageTriggerEvent ParseEvent(string name) {
            Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent> fSharpValueOption = TryParseEarlyEvent(name);
            if (fSharpValueOption.IsSome)
            {
                return fSharpValueOption.Item;
            }
            throw new System.Exception("No such page trigger event: " + name);
        }

        /// <summary>
        /// Validation events are the only ones to which ToDispatchName gives the
        /// "PageEventDispatch" suffix.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static bool IsValidationEvent(PageTriggerEvent a) {
            switch (a)
            {
                case PageTriggerEvent.OnBeforeValidateEvent:
                case PageTriggerEvent.OnAfterValidateEvent:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// IsPlainEvent excludes these two together with the validation events.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static bool IsActionEvent(PageTriggerEvent a) {
            switch (a)
            {
                case PageTriggerEvent.OnBeforeActionEvent:
                case PageTriggerEvent.OnAfterActionEvent:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The method checks first for a validation event (num) and then for an action event
        /// (num2), so of the 13 listed members the other nine return true. Unlike ToBaseName it
        /// never throws, and an undefined value also returns true.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static bool IsPlainEvent(PageTriggerEvent a) {
            int num;
            switch (a)
            {
                case PageTriggerEvent.OnBeforeValidateEvent:
                case PageTriggerEvent.OnAfterValidateEvent:
                    num = 1;
                    break;
                default:
                    num = 0;
                    break;
            }
            if (num == 0)
            {
                int num2;
                switch (a)
                {
                    case PageTriggerEvent.OnBeforeActionEvent:
                    case PageTriggerEvent.OnAfterActionEvent:
                        num2 = 1;
                        break;
                    default:
                        num2 = 0;
                        break;
                }
                return num2 == 0;
            }
            return false;
        }

        /// <summary>
        /// Validation events get "PageEventDispatch" after the base name and every other event gets
        /// "EventDispatch". For example, OnBeforeValidateEvent gives
        /// "OnBeforeValidatePageEventDispatch" and OnBeforeActionEvent gives
        /// "OnBeforeActionEventDispatch". An undefined value throws in ToBaseName.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static string ToDispatchName(PageTriggerEvent a) {
            int num;
            switch (a)
            {
                case PageTriggerEvent.OnBeforeValidateEvent:
                case PageTriggerEvent.OnAfterValidateEvent:
                    num = 1;
                    break;
                default:
                    num = 0;
                    break;
            }
            if (num != 0)
            {
                return ToBaseName(a) + "PageEventDispatch";
            }
            return ToBaseName(a) + "EventDispatch";
        }

        /// <summary>
        /// Covers the nine names from OnNewRecordEvent to OnAfterActionEvent with the same
        /// case-insensitive ordinal test as TryParseEarlyEvent. The unit argument is unused.
        /// Reached through TryParseEarlyEvent, ValueNone means that no name in either method
        /// matched.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent> TryParseLateEvent(string name, Microsoft.FSharp.Core.Unit unitVar) {
            bool flag = string.Equals("OnNewRecordEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnNewRecordEvent);
            }
            bool flag2 = string.Equals("OnInsertRecordEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag2)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnInsertRecordEvent);
            }
            bool flag3 = string.Equals("OnModifyRecordEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag3)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnModifyRecordEvent);
            }
            bool flag4 = string.Equals("OnDeleteRecordEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag4)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnDeleteRecordEvent);
            }
            bool flag5 = string.Equals("OnQueryClosePageEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag5)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnQueryClosePageEvent);
            }
            bool flag6 = string.Equals("OnBeforeValidateEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag6)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnBeforeValidateEvent);
            }
            bool flag7 = string.Equals("OnAfterValidateEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag7)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnAfterValidateEvent);
            }
            bool flag8 = string.Equals("OnBeforeActionEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag8)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnBeforeActionEvent);
            }
            bool flag9 = string.Equals("OnAfterActionEvent", name, System.StringComparison.OrdinalIgnoreCase);
            if (flag9)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnAfterActionEvent);
            }
            return Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.PageTriggerEvent>.ValueNone;
        }
    
        /// <summary>The trigger's base name, e.g. "OnOpenPage" (outline member keys append "Event").</summary>
        public static string BaseName(PageTriggerEvent a) => ToBaseName(a);

        /// <summary>True for the page-level events, the ones not tied to a field or an action.</summary>
        public static bool IsPageLevelEvent(PageTriggerEvent a) => IsPlainEvent(a);
    }
}
