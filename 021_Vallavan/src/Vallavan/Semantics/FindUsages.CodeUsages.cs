/*
 * Finds the places in one AL object's code where a target object is referenced through a built-in
 * function call, and collects each hit as a Link in a shared results list. The two entry points
 * copy the caller's fold combiners, swap in a few expression slots (and, in the second, one
 * property slot) with closures that hold the search state, and fold the whole object recursively.
 * The static helpers each take a candidate identifier at a node path and resolve it to an object
 * symbol in one of several ways. Each helper appends to the same list and returns no value, so a
 * hit is recorded only by adding to results. Resolution of a symbol goes through the workspace
 * symbol index held in options.eaq.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics {
    public static partial class FindUsages {
        /// <summary>
        /// Handles a name such as a qualified codeunit reference: it builds a qualified name from
        /// the scope's optional qualifier plus codeunitId, resolves it against the codeunit data
        /// type and adds a link when the resolved symbol equals targetSymbol. It expects scopeOpt
        /// to hold a value, which its caller in this file checks before calling.
        /// </summary>
        internal static void FindQualifiedCodeunitUsage(global::Vallavan.Semantics.FindUsages.FindUsageOptions options, int targetSymbol, global::Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, global::System.Collections.Generic.List<global::Vallavan.Semantics.Link> results, global::Vallavan.Syntax.Identifier potentialUsage, global::Vallavan.Semantics.NodePath nodePath, global::Vallavan.Syntax.Identifier codeunitId, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.ScopeModule.Scope> scopeOpt, global::Microsoft.FSharp.Core.Unit unitVar){
            global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.ScopeModule.Scope> matchValue = scopeOpt;
            // No None check is made here; the caller checks that the option is non-null before
            // passing it in.
            global::Vallavan.Semantics.ScopeModule.Scope scope = matchValue.Value;
            // The result is a value option holding a data type and an optional qualifier name; Tag
            // 1 is the F# ValueSome case, so nothing is done when the scope yields no such pair.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Tuple<global::Vallavan.Syntax.DataType, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.QualifiedName>>> matchValue_1 = global::Vallavan.Semantics.ScopeModule.fhf(scope);
            if (1 == matchValue_1.Tag) {
                // Only data types whose name equals CODEUNIT, ignoring case, go on; any other type
                // falls out of both ifs and returns with no result added.
                if (global::System.String.Equals(matchValue_1.Item.Item1.Name, "CODEUNIT", global::System.StringComparison.OrdinalIgnoreCase)) {
                    global::Vallavan.Syntax.DataType codeunitType = matchValue_1.Item.Item1;
                    global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.QualifiedName> optionalQualifiedCodeunitName = matchValue_1.Item.Item2;
                    global::Vallavan.Syntax.QualifiedName qualifiedCodeunitName;
                    // With no qualifier the name is just the identifier itself, so codeunitId B
                    // gives the one-part name [B].
                    if (0 == optionalQualifiedCodeunitName.Tag) {
                        qualifiedCodeunitName = new global::Vallavan.Syntax.QualifiedName(global::System.Collections.Immutable.ImmutableArray.Create<global::Vallavan.Syntax.Identifier>(codeunitId));
                    } else {
                        global::Vallavan.Syntax.QualifiedName some = optionalQualifiedCodeunitName.Item;
                        global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Identifier> identifiers = some.Identifiers;
                        // ImmutableArray.Add returns a new array and leaves the qualifier's array
                        // unchanged; a qualifier [A] with codeunitId B gives the two-part name [A,
                        // B].
                        qualifiedCodeunitName = new global::Vallavan.Syntax.QualifiedName(identifiers.Add(codeunitId));
                    }
                    
                    global::Vallavan.Syntax.QualifiedName qualifiedCodeunit = qualifiedCodeunitName;
                    // The codeunit data type turns the qualified name into an object reference; if
                    // it cannot, the method returns without adding a link.
                    global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference> tryGetObjectNameReference = codeunitType.TryGetObjectNameReference(qualifiedCodeunit);
                    if (1 == tryGetObjectNameReference.Tag) {
                        global::Vallavan.Syntax.ObjectReference codeunitObjRef = tryGetObjectNameReference.Item;
                        // The reference is resolved to an int symbol in the context of the object
                        // that owns the current node path, so the same name can resolve
                        // differently in different objects.
                        global::Microsoft.FSharp.Core.FSharpValueOption<int> matchValue_2 = options.eaq.TryObjectSymbol(nodePath.ObjectSymbol, codeunitObjRef);
                        if (1 == matchValue_2.Tag) {
                            // A resolved symbol that differs from targetSymbol is not a usage, and
                            // control falls through to the plain return below.
                            if (matchValue_2.Item == targetSymbol) {
                                // The link is built from the node path, the searching object and
                                // the identifier, with the last two arguments left null; the early
                                // return keeps one call from adding more than one link.
                                results.Add(global::Vallavan.Semantics.SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>.Some(potentialUsage), null, null));
                                return;
                            }
                            
                        }
                        
                    }
                    
                    // Every codeunit-typed scope ends here whether or not a link was added.
                    return;
                }
                
            }
            
        }
        
        /// <summary>
        /// Looks at the first argument of a call on a codeunit data type and checks whether it
        /// names the target. An integer literal is taken as an object id, and a member or scope
        /// expression with an identifier on its right is passed on to FindQualifiedCodeunitUsage.
        /// </summary>
        internal static void FindCodeunitArgumentUsage(global::Vallavan.Semantics.FindUsages.FindUsageOptions options, int targetSymbol, global::Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, global::System.Collections.Generic.List<global::Vallavan.Semantics.Link> results, global::Vallavan.Syntax.Identifier potentialUsage, global::Vallavan.Semantics.NodePath nodePath, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> argsOpt, global::Vallavan.Syntax.DataType sfns, global::Microsoft.FSharp.Core.Unit unitVar){
            // A missing argument list becomes an empty sequence, so the head lookup below finds
            // nothing and the method returns.
            global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Expression> toLoop = ((object)(argsOpt) != null)? ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Expression>)(object)global::Vallavan.Syntax.Extensions.EnumerateArguments(argsOpt.Value)) : ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Expression>)(object)global::Microsoft.FSharp.Collections.SeqModule.Empty<global::Vallavan.Syntax.Expression>());
            // Only the head of the argument sequence is read; any later arguments are never
            // examined.
            global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> matchValue = global::Microsoft.FSharp.Collections.SeqModule.TryHead<global::Vallavan.Syntax.Expression>(toLoop);
            if ((object)(matchValue) == null) {
                return;
            }
            
            // Expression tag 5 is the Integer case, as the cast on the next line shows.
            if (5 == matchValue.Value.Tag) {
                global::Vallavan.Syntax.Expression.Integer integer = (global::Vallavan.Syntax.Expression.Integer)(object)matchValue.Value;
                int objId = integer.Item.Item1;
                // The integer is looked up as an object id on the data type, so a first argument
                // of 80 asks sfns for the object with id 80; an id that maps to no object adds
                // nothing.
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference> optObjectReference = sfns.TryGetObjectIdReference(objId);
                if (1 == optObjectReference.Tag) {
                    global::Vallavan.Syntax.ObjectReference objRef = optObjectReference.Item;
                    global::Microsoft.FSharp.Core.FSharpValueOption<int> matchValue_1 = options.eaq.TryObjectSymbol(nodePath.ObjectSymbol, objRef);
                    if (1 == matchValue_1.Tag) {
                        if (matchValue_1.Item == targetSymbol) {
                            results.Add(global::Vallavan.Semantics.SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>.Some(potentialUsage), null, null));
                            return;
                        }
                        
                    }
                    
                }
                
                // An integer first argument always stops here, matched or not, so the
                // binary-operator check below is skipped.
                return;
            }
            
            // Expression tag 15 is the BinaryOp case; any other kind of first argument falls out
            // of the method with no result.
            if (15 == matchValue.Value.Tag) {
                global::Vallavan.Syntax.Expression.BinaryOp bar = (global::Vallavan.Syntax.Expression.BinaryOp)(object)matchValue.Value;
                global::Vallavan.Syntax.BinaryOperator op = bar.Item.Item2;
                // Both the Member and Scope operators qualify, but the right side must be the
                // Identifier case (tag 2); other right sides, such as a further nested expression,
                // are ignored.
                if ((op == global::Vallavan.Syntax.BinaryOperator.Member || op == global::Vallavan.Syntax.BinaryOperator.Scope) && 2 == bar.Item.Item3.Tag) {
                    global::Vallavan.Syntax.Identifier rightId = ((global::Vallavan.Syntax.Expression.Identifier)(object)bar.Item.Item3).Item;
                    global::Vallavan.Syntax.Expression e0 = bar.Item.Item1;
                    // The left side is resolved to a scope; when that scope is None nothing is
                    // searched and the method returns.
                    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.ScopeModule.Scope> scopeOpt = global::Vallavan.Semantics.SemanticAnalysis.eyu(nodePath, e0, options.eaq);
                    if ((object)scopeOpt != null){
                        // The right-hand identifier becomes codeunitId, so for Left::Right the
                        // name Right is combined with the qualifier that Left's scope provides.
                        global::Vallavan.Semantics.FindUsages.FindQualifiedCodeunitUsage(options, targetSymbol, sourceObjectRef, results, potentialUsage, nodePath, rightId, scopeOpt, null);
                        return;
                        
                    }
                    
                }
                
                return;
                
            }
            
        }
        
        /// <summary>
        /// Works out what object a RUN call runs, trying three shapes of the built-in function's
        /// scope in a fixed order: a type definition with an object reference, a data item's
        /// qualified object reference, then a codeunit data type whose first argument names the
        /// object. The first shape that matches decides the result, even when no link is added.
        /// </summary>
        internal static void FindRunFunctionUsage(global::Vallavan.Semantics.FindUsages.FindUsageOptions options, int targetSymbol, global::Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, global::System.Collections.Generic.List<global::Vallavan.Semantics.Link> results, global::Vallavan.Syntax.Identifier potentialUsage, global::Vallavan.Semantics.NodePath nodePath, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> argsOpt, global::Microsoft.FSharp.Core.Unit unitVar){
            // The identifier is resolved to its declaration from the current node path; only
            // built-in function declarations are handled below.
            global::Vallavan.Semantics.DeclarationReference reference = global::Vallavan.Semantics.SemanticAnalysis.DeclarationOfIdentifier(nodePath, potentialUsage, options.eaq);
            // DeclarationReference tag 15 is the BuiltInFunctionDeclarationReference case, as the
            // cast shows; user-defined or other declarations add nothing.
            if (15 == reference.Tag) {
                global::Vallavan.Semantics.DeclarationReference.BuiltInFunctionDeclarationReference builtIn = (global::Vallavan.Semantics.DeclarationReference.BuiltInFunctionDeclarationReference)(object)reference;
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.ScopeModule.Scope> scopeOpt = builtIn.item2;
                
                // A built-in function with no scope, such as one that is not called on a variable,
                // gives nothing to resolve.
                if ((object)(scopeOpt) != null){
                    global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Tuple<global::Vallavan.Syntax.TypeDefinition, int, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.ScopeModule.ScopeMetadata>>> matchValue = global::Vallavan.Semantics.ScopeModule.fhe(scopeOpt.Value);
                    if (1 == matchValue.Tag) {
                        // The type definition is asked for an object reference; types that carry
                        // none add no link but still return at the end of this branch.
                        global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference> matchValue_1 = global::Vallavan.Syntax.Extensions.TryGetObjectReferenceValue(matchValue.Item.Item1);
                        if (1 == matchValue_1.Tag) {
                            global::Vallavan.Syntax.ObjectReference objRef = matchValue_1.Item;
                            // This resolution uses the node path's own object symbol as context,
                            // unlike FindBuiltInFunctionUsage, which uses the symbol returned with
                            // the type definition.
                            global::Microsoft.FSharp.Core.FSharpValueOption<int> matchValue_2 = options.eaq.TryObjectSymbol(nodePath.ObjectSymbol, objRef);
                            if (1 == matchValue_2.Tag) {
                                if (matchValue_2.Item == targetSymbol) {
                                    results.Add(global::Vallavan.Semantics.SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>.Some(potentialUsage), null, null));
                                    return;
                                    
                                }
                                
                            }
                            
                        }
                        
                        // Once the scope has yielded a type definition, the data item and codeunit
                        // checks below are not tried even if no link was added.
                        return;
                        
                    }
                    
                    // Second shape: the scope is tied to a data item that carries a fully
                    // qualified object reference.
                    global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Workspace.QualifiedObjectReference> matchValue_3 = global::Vallavan.Semantics.ScopeModule.fhh(scopeOpt.Value);
                    if (1 == matchValue_3.Tag) {
                        global::Vallavan.Workspace.QualifiedObjectReference qorDataItem = matchValue_3.Item;
                        // A qualified reference needs no surrounding object context, so the
                        // context-free lookup is used here rather than TryObjectSymbol.
                        int objSym = options.eaq.ContextFreeObjectSymbol(qorDataItem);
                        if (objSym == targetSymbol) {
                            results.Add(global::Vallavan.Semantics.SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>.Some(potentialUsage), null, null));
                            return;
                            
                        }
                        
                        return;
                        
                    }
                    
                    // Third shape: a codeunit-typed value whose RUN call takes the object to run
                    // as an argument, so the argument list is checked rather than the scope.
                    global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Tuple<global::Vallavan.Syntax.DataType, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.QualifiedName>>> matchValue_4 = global::Vallavan.Semantics.ScopeModule.fhf(scopeOpt.Value);
                    if (1 == matchValue_4.Tag) {
                        if (global::System.String.Equals(matchValue_4.Item.Item1.Name, "CODEUNIT", global::System.StringComparison.OrdinalIgnoreCase)) {
                            global::Vallavan.Syntax.DataType sfns = matchValue_4.Item.Item1;
                            
                            // The data type is passed as sfns so that an integer argument can be
                            // looked up as an object id of that type.
                            global::Vallavan.Semantics.FindUsages.FindCodeunitArgumentUsage(options, targetSymbol, sourceObjectRef, results, potentialUsage, nodePath, argsOpt, sfns, null);
                            return;
                            
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Entry point for RUN calls: it filters on the identifier name and hands the call to
        /// FindRunFunctionUsage. Note that its parameter order differs from the other helpers, with
        /// nodePath before potentialUsage and results last.
        /// </summary>
        internal static void FindCodeunitRunUsage(global::Vallavan.Semantics.FindUsages.FindUsageOptions options, int targetSymbol, global::Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, global::Vallavan.Semantics.NodePath nodePath, global::Vallavan.Syntax.Identifier potentialUsage, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> argsOpt, global::System.Collections.Generic.List<global::Vallavan.Semantics.Link> results){
            // Comparison ignores case, so Run, RUN and run all pass; any other name returns at
            // once.
            if (global::System.String.Equals(potentialUsage.Name, "RUN", global::System.StringComparison.OrdinalIgnoreCase)) {
            } else {
                return;
                
            }
            
            global::Vallavan.Semantics.FindUsages.FindRunFunctionUsage(options, targetSymbol, sourceObjectRef, results, potentialUsage, nodePath, argsOpt, null);
        }
        
        /// <summary>
        /// Returns whether the identifier's name matches any entry of the F# list, ignoring case,
        /// by walking the list in a loop instead of recursing.
        /// </summary>
        internal static bool IsSystemFunctionName(global::Vallavan.Syntax.Identifier potentialUsage, global::Microsoft.FSharp.Collections.FSharpList<string> list){
            while (true) {
                // In an F# list the empty list has a null tail, so reaching it means no entry
                // matched and the result is false; an empty list gives false at once.
                if ((object)list.TailOrNull != null){
                    global::Microsoft.FSharp.Collections.FSharpList<string> l = list;
                    global::Microsoft.FSharp.Collections.FSharpList<string> tl = l.TailOrNull;
                    string hd = l.HeadOrDefault;
                    // The first entry that matches ends the walk, so duplicates later in the list
                    // are never reached.
                    if (global::System.String.Equals(hd, potentialUsage.Name, global::System.StringComparison.OrdinalIgnoreCase)) {
                        return true;
                
                    }
                    
                    // Steps to the rest of the list; each pass drops one head until a match or the
                    // empty list.
                    list = tl;
                } else { return false; }
                
            }
            
        }
        
        /// <summary>
        /// Checks a built-in function call on the identifier for a reference to targetObject. RUN
        /// goes to the codeunit-run path; any other name is resolved through its declaration's
        /// scope, and a type-definition hit is tagged with usage flags. Unlike the RUN path, it has
        /// no codeunit-argument check.
        /// </summary>
        internal static void FindBuiltInFunctionUsage(global::Vallavan.Semantics.FindUsages.FindUsageOptions options, global::System.Collections.Generic.List<global::Vallavan.Semantics.Link> results, int targetObject, global::Vallavan.Workspace.QualifiedObjectReference sourceObjectRef, global::Vallavan.Syntax.Identifier potentialUsage, global::Vallavan.Semantics.NodePath nodePath, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> argsOpt, global::Microsoft.FSharp.Core.Unit unitVar){
            // A name equal to RUN, ignoring case, is handled wholly by FindCodeunitRunUsage, which
            // checks the name again before going on.
            if (global::System.String.Equals(potentialUsage.Name, "RUN", global::System.StringComparison.OrdinalIgnoreCase)) {
                global::Vallavan.Semantics.FindUsages.FindCodeunitRunUsage(options, targetObject, sourceObjectRef, nodePath, potentialUsage, argsOpt, results);
                return;
                
            } else {
                // Non-RUN calls resolve the identifier to its declaration from the current node
                // path; only the built-in function case (tag 15) goes on.
                global::Vallavan.Semantics.DeclarationReference reference = global::Vallavan.Semantics.SemanticAnalysis.DeclarationOfIdentifier(nodePath, potentialUsage, options.eaq);
                if (15 == reference.Tag) {
                    global::Vallavan.Semantics.DeclarationReference.BuiltInFunctionDeclarationReference builtIn = (global::Vallavan.Semantics.DeclarationReference.BuiltInFunctionDeclarationReference)(object)reference;
                    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.ScopeModule.Scope> scopeOpt = builtIn.item2;
                    if ((object)(scopeOpt) != null){
                        // As in FindRunFunctionUsage, the type-definition shape is tried before
                        // the data item shape, and a match here returns before the data item
                        // check.
                        global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Tuple<global::Vallavan.Syntax.TypeDefinition, int, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.ScopeModule.ScopeMetadata>>> matchValue = global::Vallavan.Semantics.ScopeModule.fhe(scopeOpt.Value);
                        if (1 == matchValue.Tag) {
                            // The int in the tuple is used below as the context symbol for
                            // resolving the reference, in place of the node path's object symbol.
                            int objSym = matchValue.Item.Item2;
                            global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.ScopeModule.ScopeMetadata> dt = matchValue.Item.Item3;
                            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference> matchValue_1 = global::Vallavan.Syntax.Extensions.TryGetObjectReferenceValue(matchValue.Item.Item1);
                            if (1 == matchValue_1.Tag) {
                                global::Vallavan.Syntax.ObjectReference objRef = matchValue_1.Item;
                                // Resolution fails or misses when the reference does not name an
                                // object reachable from objSym; in either case the branch returns
                                // with no link.
                                global::Microsoft.FSharp.Core.FSharpValueOption<int> matchValue_2 = options.eaq.TryObjectSymbol(objSym, objRef);
                                if (1 == matchValue_2.Tag) {
                                    if (matchValue_2.Item == targetObject) {
                                        // Type definition tag 37 is what selects the
                                        // Reregistration flag below.
                                        bool rb = 37 == matchValue.Item.Item1.Tag;
                                        bool flag_1;
                                        // Metadata is optional; with none, the implicit flag stays
                                        // false.
                                        if ((object)dt != null){
                                            flag_1 = dt.Value.fhk;
                                        } else {
                                            flag_1 = false;
                                        }
                                        
                                        bool rc = flag_1;
                                        global::Vallavan.Semantics.CodeUsageFlags flags;
                                        // Flags start at 0 or Reregistration and then gain
                                        // Implicit by a bitwise OR, so tag 37 with fhk true gives
                                        // Implicit | Reregistration, while neither gives 0.
                                        if (!rb) {
                                            flags = 0;
                                        } else {
                                            flags = global::Vallavan.Semantics.CodeUsageFlags.Reregistration;
                                        }
                                        
                                        if (rc) {
                                            flags = global::Vallavan.Semantics.CodeUsageFlags.Implicit | flags;
                                        }
                                        
                                        // This is the only link in this file built with flags; the
                                        // others pass null there.
                                        results.Add(global::Vallavan.Semantics.SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>.Some(potentialUsage), global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.CodeUsageFlags>.Some(flags), null));
                                        return;
                                        
                                    }
                                    
                                }
                                
                            }
                            
                            return;
                            
                        }
                        
                        // Data item shape: compared through the context-free symbol lookup and
                        // recorded with no flags.
                        global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Workspace.QualifiedObjectReference> matchValue_3 = global::Vallavan.Semantics.ScopeModule.fhh(scopeOpt.Value);
                        if (1 == matchValue_3.Tag) {
                            global::Vallavan.Workspace.QualifiedObjectReference qorDataItem = matchValue_3.Item;
                            int objSym_1 = options.eaq.ContextFreeObjectSymbol(qorDataItem);
                            if (objSym_1 == targetObject) {
                                results.Add(global::Vallavan.Semantics.SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>.Some(potentialUsage), null, null));
                                return;
                                
                            }
                            
                            // A data item scope that resolves to another object returns here with
                            // no link.
                            return;
                            
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Searches the code of options.ean for usages of the target object by folding the object
        /// with combiners that match expressions. systemFunctionNames is held by the closures built
        /// here; results collects every Link found during the fold.
        /// </summary>
        internal static void FindUsagesInCode(global::Vallavan.Semantics.FindUsages.FindUsageOptions options, global::Vallavan.Semantics.NodePath top, global::Vallavan.Folder.Combiners<global::Vallavan.Semantics.NodePath, global::Microsoft.FSharp.Core.Unit> nodePathUnitCombiners, global::Microsoft.FSharp.Collections.FSharpList<string> systemFunctionNames, global::System.Collections.Generic.List<global::Vallavan.Semantics.Link> results){
            // options.eal must hold a value here; its int is the target object symbol that each
            // helper compares against.
            int targetObject = options.eal.Value;
            global::Vallavan.Syntax.AlObject curObj = options.ean;
            // The reference to the object being searched is built once and shared by every link
            // added during the fold.
            global::Vallavan.Workspace.QualifiedObjectReference sourceObjectRef = new global::Vallavan.Workspace.QualifiedObjectReference(options.eap, curObj.NameReference);
            // Every combiner is copied from nodePathUnitCombiners except two expression slots,
            // which take closures holding the search state; the replaced slots run the usage
            // checks as the fold visits those expression nodes, while statements, properties and
            // object parts fold as before.
            Combiners<global::Vallavan.Semantics.NodePath, Microsoft.FSharp.Core.Unit> combiners = new Combiners<NodePath, global::Microsoft.FSharp.Core.Unit>(nodePathUnitCombiners.StmtCombiners, new ExpCombiners<NodePath, global::Microsoft.FSharp.Core.Unit>(nodePathUnitCombiners.ExpCombiners.fExpressionEmpty, nodePathUnitCombiners.ExpCombiners.fIdentifierSequence, nodePathUnitCombiners.ExpCombiners.fExpressionSequence, new FindUsages.bru(options, systemFunctionNames, results, targetObject, sourceObjectRef), nodePathUnitCombiners.ExpCombiners.fQualifiedName, nodePathUnitCombiners.ExpCombiners.fBigInt, nodePathUnitCombiners.ExpCombiners.fBracketedExp, new FindUsages.brv(options, systemFunctionNames, results, targetObject, sourceObjectRef), nodePathUnitCombiners.ExpCombiners.fDate, nodePathUnitCombiners.ExpCombiners.fDateTime, nodePathUnitCombiners.ExpCombiners.fFalse, nodePathUnitCombiners.ExpCombiners.fInt, nodePathUnitCombiners.ExpCombiners.fUnaryOp, nodePathUnitCombiners.ExpCombiners.fBinaryOp, nodePathUnitCombiners.ExpCombiners.fConditional, nodePathUnitCombiners.ExpCombiners.fArrayRef, nodePathUnitCombiners.ExpCombiners.fIn, nodePathUnitCombiners.ExpCombiners.fReal, nodePathUnitCombiners.ExpCombiners.fString, nodePathUnitCombiners.ExpCombiners.fTime, nodePathUnitCombiners.ExpCombiners.fTrue), nodePathUnitCombiners.CodeCombiners, nodePathUnitCombiners.PropertyCombiners, nodePathUnitCombiners.PageCombiners, nodePathUnitCombiners.ReportCombiners, nodePathUnitCombiners.TableCombiners, nodePathUnitCombiners.QueryCombiners, nodePathUnitCombiners.XmlPortCombiners, nodePathUnitCombiners.EnumCombiners, nodePathUnitCombiners.DotNetCombiners, nodePathUnitCombiners.ObjectCombiners);
            Vallavan.Syntax.AlObject obj = curObj;
            Vallavan.Semantics.NodePath path = top;
            global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symIndex = options.eaq;
            // The fold runs fully recursively with the symbol index in the context builder
            // options; its result is Unit, so the output is what the closures add to results.
            Vallavan.Folder.Folder.FoldAlObject<Vallavan.Semantics.NodePath, global::Microsoft.FSharp.Core.Unit>(obj, path, Vallavan.Semantics.NodePathContextBuilder.enm(new Vallavan.Semantics.NodePathContextBuilder.NodePathContextBuilderOptions(true, false, false, true, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Index.Symbol.WorkspaceSymbolIndex>.Some(symIndex), null)), RecursionControlModule.FullyRecursive, SystemFields.None, null, combiners);
        }
        
        /// <summary>
        /// Same search as FindUsagesInCode, with no system function name list, and it also checks
        /// properties by replacing one property combiner, so references made in property values are
        /// found as well as those in code.
        /// </summary>
        internal static void FindUsagesInCodeAndProperties(global::Vallavan.Semantics.FindUsages.FindUsageOptions options, global::Vallavan.Semantics.NodePath top, global::Vallavan.Folder.Combiners<global::Vallavan.Semantics.NodePath, global::Microsoft.FSharp.Core.Unit> nodePathUnitCombiners, global::System.Collections.Generic.List<global::Vallavan.Semantics.Link> results){
            int targetObject = options.eal.Value;
            global::Vallavan.Syntax.AlObject curObj = options.ean;
            global::Vallavan.Workspace.QualifiedObjectReference sourceObjectRef = new global::Vallavan.Workspace.QualifiedObjectReference(options.eap, curObj.NameReference);
            // The two expression slots get closures of their own, and the property combiner slot
            // between the boolean and object-references properties is replaced too; all other
            // combiners are copied unchanged from nodePathUnitCombiners.
            Combiners<global::Vallavan.Semantics.NodePath, Microsoft.FSharp.Core.Unit> combiners = new Combiners<NodePath, global::Microsoft.FSharp.Core.Unit>(nodePathUnitCombiners.StmtCombiners, new ExpCombiners<NodePath, global::Microsoft.FSharp.Core.Unit>(nodePathUnitCombiners.ExpCombiners.fExpressionEmpty, nodePathUnitCombiners.ExpCombiners.fIdentifierSequence, nodePathUnitCombiners.ExpCombiners.fExpressionSequence, new FindUsages.brw(options, results, targetObject, sourceObjectRef), nodePathUnitCombiners.ExpCombiners.fQualifiedName, nodePathUnitCombiners.ExpCombiners.fBigInt, nodePathUnitCombiners.ExpCombiners.fBracketedExp, new FindUsages.brx(options, results, targetObject, sourceObjectRef), nodePathUnitCombiners.ExpCombiners.fDate, nodePathUnitCombiners.ExpCombiners.fDateTime, nodePathUnitCombiners.ExpCombiners.fFalse, nodePathUnitCombiners.ExpCombiners.fInt, nodePathUnitCombiners.ExpCombiners.fUnaryOp, nodePathUnitCombiners.ExpCombiners.fBinaryOp, nodePathUnitCombiners.ExpCombiners.fConditional, nodePathUnitCombiners.ExpCombiners.fArrayRef, nodePathUnitCombiners.ExpCombiners.fIn, nodePathUnitCombiners.ExpCombiners.fReal, nodePathUnitCombiners.ExpCombiners.fString, nodePathUnitCombiners.ExpCombiners.fTime, nodePathUnitCombiners.ExpCombiners.fTrue), nodePathUnitCombiners.CodeCombiners, new PropertyCombiners<NodePath, global::Microsoft.FSharp.Core.Unit>(nodePathUnitCombiners.PropertyCombiners.fPermissionEmpty, nodePathUnitCombiners.PropertyCombiners.fPermissionSequence, nodePathUnitCombiners.PropertyCombiners.fPermission, nodePathUnitCombiners.PropertyCombiners.fPropertyEmpty, nodePathUnitCombiners.PropertyCombiners.fPropertySequence, nodePathUnitCombiners.PropertyCombiners.fPropertyNull, nodePathUnitCombiners.PropertyCombiners.fStringProperty, nodePathUnitCombiners.PropertyCombiners.fEnumLiteralProperty, nodePathUnitCombiners.PropertyCombiners.fEnumLiteralsProperty, nodePathUnitCombiners.PropertyCombiners.fLabelProperty, nodePathUnitCombiners.PropertyCombiners.fOptionValuesProperty, nodePathUnitCombiners.PropertyCombiners.fMultiLanguageProperty, nodePathUnitCombiners.PropertyCombiners.fInterfaceImplementationsProperty, nodePathUnitCombiners.PropertyCombiners.fIntProperty, nodePathUnitCombiners.PropertyCombiners.fBooleanProperty, new FindUsages.bry(options, results, targetObject, sourceObjectRef), nodePathUnitCombiners.PropertyCombiners.fObjectReferencesProperty, nodePathUnitCombiners.PropertyCombiners.fPermissionProperty, nodePathUnitCombiners.PropertyCombiners.fExpressionProperty, nodePathUnitCombiners.PropertyCombiners.fLiteralOrEnumLiteralProperty, nodePathUnitCombiners.PropertyCombiners.fTableRelationProperty, nodePathUnitCombiners.PropertyCombiners.fViewProperty, nodePathUnitCombiners.PropertyCombiners.fOrderByProperty, nodePathUnitCombiners.PropertyCombiners.fLinkProperty, nodePathUnitCombiners.PropertyCombiners.fCalcFormulaProperty, nodePathUnitCombiners.PropertyCombiners.fFieldListProperty, nodePathUnitCombiners.PropertyCombiners.fPageFieldReferenceProperty, nodePathUnitCombiners.PropertyCombiners.fTrigger, nodePathUnitCombiners.PropertyCombiners.fProperties, nodePathUnitCombiners.PropertyCombiners.fTableRelationList, nodePathUnitCombiners.PropertyCombiners.fTableRelation, nodePathUnitCombiners.PropertyCombiners.fConditionList, nodePathUnitCombiners.PropertyCombiners.fCondition, nodePathUnitCombiners.PropertyCombiners.fConditionExpressionConst, nodePathUnitCombiners.PropertyCombiners.fConditionExpressionFilter, nodePathUnitCombiners.PropertyCombiners.fAtomicFilterExpression, nodePathUnitCombiners.PropertyCombiners.fUnaryFilterExpression, nodePathUnitCombiners.PropertyCombiners.fRangeFromFilterExpression, nodePathUnitCombiners.PropertyCombiners.fSimpleBinaryFilterExpression, nodePathUnitCombiners.PropertyCombiners.fCompositeBinaryFilterExpression, nodePathUnitCombiners.PropertyCombiners.fConditionExpressionField, nodePathUnitCombiners.PropertyCombiners.fConditionExpressionDataItemField, nodePathUnitCombiners.PropertyCombiners.fCalcFormula, nodePathUnitCombiners.PropertyCombiners.fOrderByExpressionList, nodePathUnitCombiners.PropertyCombiners.fOrderByExpression, nodePathUnitCombiners.PropertyCombiners.fViewExpression), nodePathUnitCombiners.PageCombiners, nodePathUnitCombiners.ReportCombiners, nodePathUnitCombiners.TableCombiners, nodePathUnitCombiners.QueryCombiners, nodePathUnitCombiners.XmlPortCombiners, nodePathUnitCombiners.EnumCombiners, nodePathUnitCombiners.DotNetCombiners, nodePathUnitCombiners.ObjectCombiners);
            Vallavan.Syntax.AlObject obj = curObj;
            Vallavan.Semantics.NodePath path = top;
            global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symIndex = options.eaq;
            // As in FindUsagesInCode, the fold itself returns Unit, so all hits reach the caller
            // only through the results list.
            Vallavan.Folder.Folder.FoldAlObject<Vallavan.Semantics.NodePath, global::Microsoft.FSharp.Core.Unit>(obj, path, Vallavan.Semantics.NodePathContextBuilder.enm(new Vallavan.Semantics.NodePathContextBuilder.NodePathContextBuilderOptions(true, false, false, true, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Index.Symbol.WorkspaceSymbolIndex>.Some(symIndex), null)), RecursionControlModule.FullyRecursive, SystemFields.None, null, combiners);
        }
    }
}
