/*
 * Helpers that read commonly needed parts out of parsed AL syntax: objects, statements,
 * annotations, properties and sort directions. Most match on the AlObject union case and read a
 * positional tuple field whose index differs by object kind. A kind with nothing to give gets,
 * depending on the method, an empty F# list, ValueNone, None (null), an empty sequence or an
 * exception. GetExtendedOrOwnReference builds on TryGetExtendedObject. Annotation checks compare
 * the identifier text without regard to case.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Extensions
    {
        /// <summary>
        /// Only Codeunit and Enum carry an interfaces list. Every other kind gets the empty F# list
        /// rather than null, so callers can iterate the result without checking it first.
        /// </summary>
        public static FSharpList<ObjectReference> GetImplementedInterfaces(AlObject a)
        {
            switch (a)
            {
                case AlObject.Codeunit codeunit:
                    return codeunit.interfaces;
                case AlObject.Enum enumObject:
                    return enumObject.interfaces;
                default:
                    return FSharpList<ObjectReference>.Empty;
            }
        }

        /// <summary>
        /// Returns a list so that single-target extensions and multi-parent interfaces are handled
        /// the same way. Each extension kind gives a one-element list, and an Interface gives its
        /// extends list unchanged, which may be empty. PageCustomization is not matched here and
        /// falls to the empty default, unlike in TryGetExtendedObject.
        /// </summary>
        public static FSharpList<ObjectReference> GetExtendedObjects(AlObject a)
        {
            ObjectReference extended;
            switch (a)
            {
                case AlObject.TableExtension tableExtension:
                    extended = tableExtension.Item3;
                    break;
                case AlObject.PageExtension pageExtension:
                    extended = pageExtension.Item3;
                    break;
                case AlObject.ReportExtension reportExtension:
                    extended = reportExtension.Item3;
                    break;
                case AlObject.EnumExtension enumExtension:
                    extended = enumExtension.Item3;
                    break;
                // ProfileExtension holds its target at Item2, one position earlier than the other
                // extension kinds.
                case AlObject.ProfileExtension profileExtension:
                    extended = profileExtension.Item2;
                    break;
                case AlObject.PermissionSetExtension permissionSetExtension:
                    extended = permissionSetExtension.Item3;
                    break;
                // Returns at once, so the interface's list is not wrapped by the single-element
                // Cons at the end.
                case AlObject.Interface interfaceObject:
                    return interfaceObject.extends;
                default:
                    return FSharpList<ObjectReference>.Empty;
            }
            // For example, a TableExtension whose Item3 is reference R gives the list [R].
            return FSharpList<ObjectReference>.Cons(extended, FSharpList<ObjectReference>.Empty);
        }

        /// <summary>
        /// Only PageCustomization has a target, read from Item2, the same field
        /// TryGetExtendedObject reads. Every other kind gives ValueNone.
        /// </summary>
        public static FSharpValueOption<ObjectReference> GetPageCustomizationTarget(AlObject a)
        {
            if (a is AlObject.PageCustomization pageCustomization)
            {
                return FSharpValueOption<ObjectReference>.NewValueSome(pageCustomization.Item2);
            }
            return FSharpValueOption<ObjectReference>.ValueNone;
        }

        /// <summary>
        /// Each supported object kind keeps its declaration tuple at a different position, and that
        /// tuple is passed through to DeclarationTupleVariables. Object kinds without such a tuple give an empty sequence
        /// and not an error.
        /// </summary>
        public static IEnumerable<VariableDeclarationMeta> GetVariableDeclarations(AlObject a)
        {
            switch (a)
            {
                // Table and TableExtension keep the declaration tuple in the fifth field of their
                // body tuple. Page, PageExtension, Report and ReportExtension keep it in the
                // sixth. Codeunit, Query and XmlPort keep it in the second, third and fourth
                // fields respectively.
                case AlObject.Table table:
                {
                    var declarations = table.Item3.Item5;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                case AlObject.TableExtension tableExtension:
                {
                    var declarations = tableExtension.Item4.Item5;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                case AlObject.Page page:
                {
                    var declarations = page.Item3.Item6;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                case AlObject.PageExtension pageExtension:
                {
                    var declarations = pageExtension.Item4.Item6;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                case AlObject.Report report:
                {
                    var declarations = report.Item3.Item6;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                case AlObject.ReportExtension reportExtension:
                {
                    var declarations = reportExtension.Item4.Item6;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                case AlObject.Codeunit codeunit:
                {
                    var declarations = codeunit.Item4.Item2;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                case AlObject.Query query:
                {
                    var declarations = query.Item3.Item3;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                case AlObject.XmlPort xmlPort:
                {
                    var declarations = xmlPort.Item3.Item4;
                    return DeclarationTupleVariables(declarations.Item1, declarations.Item2, declarations.Item3, declarations.Item4);
                }
                // Every kind not matched above reaches this default, including Interface and Enum.
                default:
                    return SeqModule.Empty<VariableDeclarationMeta>();
            }
        }

        /// <summary>
        /// Where an object has a body tuple, its leading property is that tuple's Item1.
        /// PermissionSet, PermissionSetExtension, Entitlement, Profile and ProfileExtension hold
        /// the Property directly in a case field. Any kind not listed throws
        /// ArgumentOutOfRangeException naming the parameter.
        /// </summary>
        public static Property GetLeadingProperty(AlObject a)
        {
            switch (a)
            {
                case AlObject.Table table:
                    return table.Item3.Item1;
                case AlObject.TableExtension tableExtension:
                    return tableExtension.Item4.Item1;
                case AlObject.Page page:
                    return page.Item3.Item1;
                case AlObject.PageExtension pageExtension:
                    return pageExtension.Item4.Item1;
                case AlObject.Report report:
                    return report.Item3.Item1;
                case AlObject.ReportExtension reportExtension:
                    return reportExtension.Item4.Item1;
                case AlObject.Codeunit codeunit:
                    return codeunit.Item4.Item1;
                case AlObject.Query query:
                    return query.Item3.Item1;
                case AlObject.XmlPort xmlPort:
                    return xmlPort.Item3.Item1;
                case AlObject.Interface interfaceObject:
                    return interfaceObject.Item3.Item1;
                case AlObject.PermissionSet permissionSet:
                    return permissionSet.Item3;
                case AlObject.PermissionSetExtension permissionSetExtension:
                    return permissionSetExtension.Item4;
                case AlObject.Entitlement entitlement:
                    return entitlement.Item2;
                case AlObject.ControlAddIn controlAddIn:
                    return controlAddIn.Item2.Item1;
                case AlObject.Enum enumObject:
                    return enumObject.Item4.Item1;
                case AlObject.EnumExtension enumExtension:
                    return enumExtension.Item4.Item1;
                case AlObject.PageCustomization pageCustomization:
                    return pageCustomization.Item3.Item1;
                case AlObject.Profile profile:
                    return profile.Item2;
                case AlObject.ProfileExtension profileExtension:
                    return profileExtension.Item3;
                case AlObject.DotNet dotNet:
                    return dotNet.Item2.Item1;
                default:
                    throw new ArgumentOutOfRangeException(nameof(a));
            }
        }

        /// <summary>
        /// Reads Item2 of the same declaration tuple that GetVariableDeclarations passes on. The
        /// one exception is Interface, which has no such tuple and takes Item2 of its body tuple.
        /// Kinds not listed throw a plain Exception, not the ArgumentOutOfRangeException that
        /// GetLeadingProperty throws.
        /// </summary>
        public static ProcedureDeclaration GetProcedure(AlObject a)
        {
            switch (a)
            {
                case AlObject.Table table:
                    return table.Item3.Item5.Item2;
                case AlObject.TableExtension tableExtension:
                    return tableExtension.Item4.Item5.Item2;
                case AlObject.Page page:
                    return page.Item3.Item6.Item2;
                case AlObject.PageExtension pageExtension:
                    return pageExtension.Item4.Item6.Item2;
                case AlObject.Report report:
                    return report.Item3.Item6.Item2;
                case AlObject.ReportExtension reportExtension:
                    return reportExtension.Item4.Item6.Item2;
                case AlObject.Codeunit codeunit:
                    return codeunit.Item4.Item2.Item2;
                case AlObject.Query query:
                    return query.Item3.Item3.Item2;
                case AlObject.XmlPort xmlPort:
                    return xmlPort.Item3.Item4.Item2;
                case AlObject.Interface interfaceObject:
                    return interfaceObject.Item3.Item2;
                default:
                    throw new Exception("TODO-AL");
            }
        }

        public static IEnumerable<Property> GetProperties(AlObject a)
        {
            return new PropertyEnumerator(a, 0, null);
        }

        /// <summary>
        /// Covers a different set of kinds from GetExtendedObjects: PageCustomization is included
        /// and Interface is left out. The result is a single optional reference, not a list.
        /// </summary>
        public static FSharpOption<ObjectReference> TryGetExtendedObject(AlObject a)
        {
            ObjectReference extended;
            switch (a)
            {
                case AlObject.TableExtension tableExtension:
                    extended = tableExtension.Item3;
                    break;
                case AlObject.PageExtension pageExtension:
                    extended = pageExtension.Item3;
                    break;
                case AlObject.ReportExtension reportExtension:
                    extended = reportExtension.Item3;
                    break;
                case AlObject.EnumExtension enumExtension:
                    extended = enumExtension.Item3;
                    break;
                case AlObject.ProfileExtension profileExtension:
                    extended = profileExtension.Item2;
                    break;
                case AlObject.PermissionSetExtension permissionSetExtension:
                    extended = permissionSetExtension.Item3;
                    break;
                case AlObject.PageCustomization pageCustomization:
                    extended = pageCustomization.Item2;
                    break;
                default:
                    // A null FSharpOption is how F# represents None, so F# callers see None here.
                    return null;
            }
            return FSharpOption<ObjectReference>.Some(extended);
        }

        /// <summary>
        /// Extension-like objects resolve to their target, and every other object resolves to its
        /// own NameReference. For example, a PageCustomization of page P gives P's reference, while
        /// a plain Table gives its own name reference.
        /// </summary>
        public static ObjectReference GetExtendedOrOwnReference(AlObject a)
        {
            FSharpOption<ObjectReference> extended = TryGetExtendedObject(a);
            // The check is against null because None of an FSharpOption is null at runtime.
            if (extended == null)
            {
                return a.NameReference;
            }
            return extended.Value;
        }

        /// <summary>
        /// Only the StmtExp case is accepted. Any other statement throws.
        /// </summary>
        public static Expression GetStatementExpression(Statement a)
        {
            if (a is Statement.StmtExp stmtExp)
            {
                return stmtExp.Item;
            }
            throw new Exception("Unexpected disciminator, StmtExp expected");
        }

        /// <summary>
        /// Folds a sequence of (statement, optional position) pairs into one nested statement. The
        /// positions are dropped.
        /// </summary>
        public static Statement BuildStatementBlock(IEnumerable<Tuple<Statement, FSharpOption<Position>>> ss)
        {
            // Caching lets IsEmpty, Length, Last and Take each walk the sequence without
            // enumerating the source again.
            var statements = SeqModule.Cache(ss);
            if (SeqModule.IsEmpty(statements))
            {
                // Empty input gives StmtEmpty rather than throwing from Last.
                return Statement.StmtEmpty;
            }
            int count = SeqModule.Length(statements);
            // The last statement seeds the fold. With a single statement, Take(0) yields nothing
            // and the result is that statement alone.
            Statement last = SeqModule.Last(statements).Item1;
            // FoldBack over the first count - 1 items nests from the end. For three statements s1,
            // s2, s3 this is PrependStatement(s1, PrependStatement(s2, s3)).
            return SeqModule.FoldBack(StatementCombiner.PrependStatement, SeqModule.Take(count - 1, statements), last);
        }

        public static bool IsEventSubscriber(Annotation a)
        {
            // The comparison ignores case, so an annotation written as eventsubscriber also
            // matches. The predicates below follow the same rule.
            return string.Equals(a.identifier.act, "EventSubscriber", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsIntegrationEvent(Annotation a)
        {
            return string.Equals(a.identifier.act, "IntegrationEvent", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsBusinessEvent(Annotation a)
        {
            return string.Equals(a.identifier.act, "BusinessEvent", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsExternalBusinessEvent(Annotation a)
        {
            return string.Equals(a.identifier.act, "ExternalBusinessEvent", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsInternalEvent(Annotation a)
        {
            return string.Equals(a.identifier.act, "InternalEvent", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsObsolete(Annotation a)
        {
            return string.Equals(a.identifier.act, "Obsolete", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// TryPick stops at the first argument that StringArgumentPicker.StringText accepts. It
        /// gives None if no argument is accepted, including when there are no arguments.
        /// </summary>
        public static FSharpOption<string> TryGetFirstStringArgument(Annotation a)
        {
            return SeqModule.TryPick(StringArgumentPicker.StringText, AnnotationArguments(a.arguments));
        }

        /// <summary>
        /// Counts IntegrationEvent, BusinessEvent and InternalEvent. ExternalBusinessEvent is not
        /// counted, although IsExternalBusinessEvent recognises it.
        /// </summary>
        public static bool IsPublicEvent(Annotation a)
        {
            return string.Equals(a.identifier.act, "IntegrationEvent", StringComparison.OrdinalIgnoreCase)
                || string.Equals(a.identifier.act, "BusinessEvent", StringComparison.OrdinalIgnoreCase)
                || string.Equals(a.identifier.act, "InternalEvent", StringComparison.OrdinalIgnoreCase);
        }

        public static FSharpOption<EventSubscriberReference> TryGetEventSubscriberReference(Annotation a)
        {
            // Truncate limits reading to the first four arguments, so any arguments after the
            // fourth are ignored.
            FSharpList<Expression> arguments = SeqModule.ToList(SeqModule.Truncate(4, AnnotationArguments(a.arguments)));
            // Fewer than four arguments gives None (null) without calling
            // EventSubscriberReferenceOf.
            if (arguments.Length < 4)
            {
                return null;
            }
            return EventSubscriberReferenceOf(arguments, null);
        }

        public static FSharpOption<ObjectReference> TryGetRunObjectReference(Property a)
        {
            // Both RunObjectType and RunObjectID must be present. If either is missing, the result
            // is None.
            FSharpOption<string> runObjectType = TryTextValue(a, "RunObjectType");
            FSharpOption<int> runObjectId = TryNumberValue(a, "RunObjectID");
            if (runObjectType == null || runObjectId == null)
            {
                return null;
            }
            // The number is wrapped as an id reference, not a name reference. TryCreate's own
            // option result is returned unchanged, so it can still be None.
            return Typex_ObjectReference.TryCreate(runObjectType.Value, Reference.NewIdReference(runObjectId.Value));
        }

        public static string GetSortDirectionName(SortDirection a)
        {
            // Any value that is not IsDescending maps to "Ascending".
            if (a.IsDescending)
            {
                return "Descending";
            }
            return "Ascending";
        }
    }
}
