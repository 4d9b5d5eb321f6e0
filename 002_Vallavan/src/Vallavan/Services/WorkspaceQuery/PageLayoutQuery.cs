/*
 * Builds a PageLayout description of an AL page. kindOf maps a page's PageType property to a
 * PageLayoutKind, and computeFromOutline walks outline trees (the layout section's content and
 * factboxes areas plus the actions section) into FastTabs, a repeater with its loose fields,
 * factboxes and action groups. A second path works on parsed ConcretePageControl values:
 * toFastTabItem, collectFields, buildGridCells and scanFactBoxes build the same item types, and
 * balanceTwoColumns with assignColumn spreads items over left and right columns by weight. No
 * mutable state is shared; every step returns new immutable F# lists and records, and
 * computeFromOutline takes the PageLayoutKind that kindOf can supply.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    using System;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Vallavan.Syntax;

    public static partial class PageLayoutQuery { 
        /// <summary>
        /// Property names looked up in a control's or page's property list by the helpers below.
        /// </summary>
        internal const string propImportance = "Importance";
        internal const string propPageType   = "PageType";
        internal const string propCaption    = "Caption";
        internal const string propCaptionML  = "CaptionML";
        /// <summary>
        /// Map the AL PageType property string to the PageLayoutKind discriminated union.
        /// </summary>
        internal static PageLayoutKind toLayoutKind(string pageType) {
        // Matching is case-insensitive because the input is lowered first, so "ListPlus" and
        // "listplus" both reach the first branch and yield VerticalFastTabs.
        string target = pageType.ToLowerInvariant();
        if (target == "card" || target == "document" || target == "listplus" ||
            target == "standarddialog" || target == "confirmationdialog" ||
            target == "navigatepage" || target == "promptdialog" ||
            target == "usercontrolhost" || target == "configurationdialog") {
            return PageLayoutKind.VerticalFastTabs;
        }
        // List and Worksheet pages render as a grid, so computeFromOutline treats their content as
        // before/after tabs around a repeater.
        if (target == "list" || target == "worksheet") {
            return PageLayoutKind.ListGrid;
        }
        if (target == "rolecenter") {
            return PageLayoutKind.RoleCenter;
        }
        if (target == "cardpart" || target == "listpart" || target == "headlinepart") {
            return PageLayoutKind.EmbeddedPart;
        }
            // Any PageType not named above, including values this code does not know, falls back
            // to the card-style FastTab layout.
            return PageLayoutKind.VerticalFastTabs;
        }

        /// <summary>
        /// Retrieve the Caption or CaptionML string from a property list.
        /// CaptionML is preferred when both are present.
        /// </summary>
        internal static FSharpOption<string> tryCaption(Property props) {
            // An absent option is null, so the ?? operator falls back to Caption only when
            // CaptionML is missing entirely, not when it is present but blank.
            FSharpOption<string> captionML = FindStringProperty(props, propCaptionML);
            FSharpOption<string> prop = captionML ?? FindStringProperty(props, propCaption);
            if (prop == null) return null;
            string text = prop.Value;
            // Whitespace-only text is reported as no caption, which lets callers treat an empty
            // caption the same as an absent one.
            if (!string.IsNullOrWhiteSpace(text)) return FSharpOption<string>.Some(text);
            return null;
        }

        /// <summary>
        /// Derive the field visibility zone from Importance = Promoted/Additional.
        /// </summary>
        internal static FieldVisibility toVisibility(Property props) {
            // Matching is case-insensitive; any value other than Promoted or Additional, and a
            // missing property, gives Standard, the same rule that ImportanceToVisibility applies
            // to an option already in hand.
            FSharpOption<string> importance = Extensions.TryFindValue(props, propImportance);
            if (importance != null)
            switch (importance) {
            case var impOpt when string.Equals("Promoted", impOpt.Value, StringComparison.OrdinalIgnoreCase):
                return FieldVisibility.Promoted;
            case var impOpt when string.Equals("Additional", impOpt.Value, StringComparison.OrdinalIgnoreCase):
                return FieldVisibility.Additional;
            }
            return FieldVisibility.Standard;
        }

        /// <summary>
        /// Extract the display name from a Reference: "Name" for named references, the decimal ID otherwise.
        /// Quotes the name when it contains spaces.
        /// </summary>
        internal static string refName(Reference r) {
            // For a name reference only the last identifier of the qualified name is kept; e.g. a
            // last identifier of Sales Line comes back as "Sales Line" with quotes, while Customer
            // stays unquoted.
            if (r.IsNameReference) {
                var qn = r.qname;
                var idents = qn.Identifiers;
                string last = idents[idents.Length - 1].Name;
                return last.Contains(' ') ? $"\"{last}\"" : last;
            }
            // Numeric references are printed with the invariant culture so an ID such as 21 always
            // gives "21" without grouping separators.
            return r.id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Weight approximates how many rows an item takes in a column: a field is 1, a subgroup
        /// counts its fields with a minimum of 1 (0 or 1 field gives 1, 4 fields give 4), a grid is
        /// 2 and a part is 0; any other case counts as 1.
        /// </summary>
        internal static int itemWeight(FastTabItem item) {
            switch (item) {
            case FastTabItem.Field _:
                return 1;
            case FastTabItem.SubGroup sg:
                int fc = sg._fields.Length;
                return fc > 1 ? fc : 1;
            case FastTabItem.Grid _:
                return 2;
            case FastTabItem.Part _:
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Split FastTab items into two weight-balanced columns; parts always go to the left column.
        /// </summary>
        internal static Tuple<FSharpList<FastTabItem>, FSharpList<FastTabItem>> balanceTwoColumns(FSharpList<FastTabItem> items) {
            // Partition keeps the original order in both lists: Item1 holds the parts
            // (ItemTagThreeFilter is true for Part), Item2 everything else, and only the latter is
            // weighed and split.
            Tuple<FSharpList<FastTabItem>, FSharpList<FastTabItem>> partitioned = ListModule.Partition<FastTabItem>(FSharpFunc<FastTabItem, bool>.FromConverter(ItemTagThreeFilter), items);
            FSharpList<FastTabItem> header = partitioned.Item1;
            FSharpList<FastTabItem> body = partitioned.Item2;
            int totalWeight = 0;
            foreach (FastTabItem item in body) {
                // The checked context makes an overflowing total throw OverflowException instead
                // of wrapping to a negative weight.
                totalWeight = checked(totalWeight + itemWeight(item));
            }
            // Integer division rounds down. Example: body weights 1, 3, 1, 2 total 7, half is 3;
            // SplitByWeight puts the first field (left weight 1) and the subgroup (left weight 4)
            // on the left, then stops because 4 >= 3, leaving the last field and the grid on the
            // right.
            int half = totalWeight / 2;
            Tuple<FSharpList<FastTabItem>, FSharpList<FastTabItem>> split = SplitByWeight(half, FSharpList<FastTabItem>.Empty, 0, body);
            // Parts are placed ahead of the weighed left-column items, so they always appear first
            // in the left column whatever their count.
            return new Tuple<FSharpList<FastTabItem>, FSharpList<FastTabItem>>(ListModule.Append<FastTabItem>(header, split.Item1), split.Item2);
        }

        /// <summary>
        /// Create a left-column LayoutField from a control's name, source expression and properties.
        /// </summary>
        internal static LayoutField makeField(Identifier name, FSharpOption<Expression> expr, Property props) {
            // Fields built here always start in the left column; assignColumn or
            // ColumnOverrideMapper moves them later.
            string fieldName = name.Name;
            FSharpOption<string> caption = tryCaption(props);
            FSharpOption<string> sourceExpr;
            if (expr != null) {
                Expression src = expr.Value;
                // The source expression is kept only as its DebuggerDisplay text; labels pass no
                // expression and so get None here.
                sourceExpr = FSharpOption<string>.Some(src.DebuggerDisplay);
            } else {
                sourceExpr = null;
            }
            FieldVisibility visibility = toVisibility(props);
            FSharpOption<Expression> showMandatory = Extensions.TryFindExpressionProperty(props, "ShowMandatory");
            // isMandatory is true only when ShowMandatory is present and its expression is the
            // Boolean case of Expression.
            bool isMandatory = showMandatory != null && showMandatory.Value.IsBoolean;
            // Every field not derivable from the control (visibility override, extension data,
            // move lists, field class, data type, validation, CalcFormula) starts empty, false or
            // None.
            return new LayoutField(fieldName, caption, sourceExpr, visibility, Column.Left, null, false, null, isMandatory, null, FSharpList<Tuple<int, ChangeVerb, string>>.Empty, FSharpList<Tuple<string, FSharpOption<int>>>.Empty, null, null, false, null);
        }

        /// <summary>
        /// Flatten field and label controls into a LayoutField list.
        /// </summary>
        internal static FSharpList<LayoutField> collectFields(PageControl ctrl) {
            // Choose keeps the order of ConcreteControls and drops every control that is neither a
            // field nor a label.
            return SeqModule.ToList<LayoutField>(SeqModule.Choose<ConcretePageControl, LayoutField>(
                FSharpFunc<ConcretePageControl, FSharpOption<LayoutField>>.FromConverter(FieldOrLabelToLayoutField), Extensions.ConcreteControls(ctrl)));
        }

        /// <summary>
        /// Collect FieldControl records into a flat list of LayoutFields.
        /// </summary>
        internal static FSharpList<LayoutField> buildGridCells(PageControl ctrl) {
            // Unlike collectFields, grid cells accept only field controls, so labels inside a Grid
            // or Fixed group are left out.
            return SeqModule.ToList<LayoutField>(SeqModule.Choose<ConcretePageControl, LayoutField>(
                FSharpFunc<ConcretePageControl, FSharpOption<LayoutField>>.FromConverter(FieldControlToLayoutField), Extensions.ConcreteControls(ctrl)));
        }

        /// <summary>
        /// Translate a ConcretePageControl into a FastTabItem, or None for elements with no fasttab presence.
        /// </summary>
        internal static FSharpOption<FastTabItem> toFastTabItem(ConcretePageControl ctrl) {
            switch (ctrl) {
            // Fields carry their source expression into makeField; labels in the next case have
            // none.
            case ConcretePageControl.FieldControl { Properties: var props, Name: var name, Expression: var expr }:
                return FSharpOption<FastTabItem>.Some(FastTabItem.NewField(makeField(name, FSharpOption<Expression>.Some(expr), props)));
            case ConcretePageControl.LabelControl { Properties: var props, Name: var name }:
                return FSharpOption<FastTabItem>.Some(FastTabItem.NewField(makeField(name, null, props)));
            case ConcretePageControl.PagePart { Part: var obj, Name: var name }:
                // The part's display name comes from refName, so it is either the referenced
                // object's last name segment or its numeric ID.
                return FSharpOption<FastTabItem>.Some(FastTabItem.NewPart(name.Name, FSharpOption<string>.Some(refName(obj.Reference))));
            case ConcretePageControl.ChartPartControl { Name: var name, ChartPartType: var ty }:
                return FSharpOption<FastTabItem>.Some(FastTabItem.NewPart(name.Name, FSharpOption<string>.Some(ty.Name)));
            case ConcretePageControl.SystemPartControl { Name: var name, SystemPartType: var ty }:
                return FSharpOption<FastTabItem>.Some(FastTabItem.NewPart(name.Name, FSharpOption<string>.Some(ty.Name)));
            case ConcretePageControl.UserControl { Name: var name }:
                // A user control becomes a part with no related name.
                return FSharpOption<FastTabItem>.Some(FastTabItem.NewPart(name.Name, null));
            case ConcretePageControl.PageGroupControl { Properties: var props, Kind: var kind, Controls: var controls }:
                // Grid and Fixed groups become one grid item whose cells are the group's field
                // controls only.
                if (kind.IsGrid || kind.IsFixed) {
                    return FSharpOption<FastTabItem>.Some(FastTabItem.NewGrid(buildGridCells(controls)));
                }
                // Repeater groups produce no FastTab item here.
                if (kind.IsRepeater) {
                    return null;
                }
                // Any other group kind becomes a subgroup with its caption and its field and label
                // controls; nested groups inside it are not kept as items by collectFields.
                FSharpOption<string> sgCaption = tryCaption(props);
                FSharpList<LayoutField> sgFields = collectFields(controls);
                return FSharpOption<FastTabItem>.Some(FastTabItem.NewSubGroup(sgCaption, sgFields));
            }
            // Controls not matched above, such as actions, have no FastTab presence and yield
            // None.
            return null;
        }

        /// <summary>
        /// Assign a column position to a FastTabItem. Field/SubGroup receive col; other items pass through unchanged.
        /// </summary>
        internal static FastTabItem assignColumn(Column col, FastTabItem item) {
            switch (item) {
            case FastTabItem.Field { item: var f }:
                // LayoutField is rebuilt with every value copied except the column.
                return FastTabItem.NewField(new LayoutField(f.nameValue, f.captionValue, f.sourceExprValue, f.visibilityValue, col, f.visibleValue, f.isFromExtensionValue, f.extensionNameValue, f.showMandatoryValue, f.sourceValue, f.extensionMoveSourcesValue, f.extensionMoveItemsValue, f.fieldClassValue, f.dataTypeValue, f.hasValidateValue, f.calcFormulaValue));
            case FastTabItem.SubGroup { _caption: var cap, _fields: var flds }:
                return FastTabItem.NewSubGroup(cap, ListModule.Map<LayoutField, LayoutField>(FSharpFunc<LayoutField, LayoutField>.FromConverter(f => ColumnOverrideMapper(col, f)), flds));
            default:
                // Grids and parts are returned as the same object, so their contents keep whatever
                // column they already had.
                return item;
            }
        }

        /// <summary>
        /// Walk Area(Factboxes) raw children, collecting part, system-part and user controls as typed FactBox records.
        /// </summary>
        internal static FSharpList<FactBox> scanFactBoxes(PageControl ctrl) {
            // Each kept control becomes a factbox sized SizeToContentWithLimits; other control
            // kinds are dropped, in source order.
            return SeqModule.ToList<FactBox>(SeqModule.Choose<ConcretePageControl, FactBox>(
                FSharpFunc<ConcretePageControl, FSharpOption<FactBox>>.FromConverter(ControlToFactBox), Extensions.ConcreteControls(ctrl)));
        }

        /// <summary>
        /// Derive a PageLayoutKind from a page object's PageType property; None for other objects.
        /// </summary>
        public static FSharpOption<PageLayoutKind> kindOf(AlObject obj) {
            if (obj is AlObject.Page pg) {
                // The first item of the page's third tuple component is the property list searched
                // for PageType.
                Property props = pg.Item3.Item1;
                FSharpOption<string> pageType = Extensions.TryFindValue(props, propPageType);
                // A page without a PageType is treated as a Card page, which toLayoutKind maps to
                // VerticalFastTabs.
                string pt = pageType != null ? pageType.Value : "Card";
                return FSharpOption<PageLayoutKind>.Some(toLayoutKind(pt));
            }
            // Non-page objects have no layout kind and give None.
            return null;
        }

        /// <summary>
        /// Derive a PageLayout from the outline trees of a page.
        /// </summary>
        public static FSharpOption<PageLayout> computeFromOutline(FSharpList<OutlineTree> trees, PageLayoutKind kind) {
            FSharpFunc<OutlineTree, FSharpOption<FastTabItem>> transform = FSharpFunc<OutlineTree, FSharpOption<FastTabItem>>.FromConverter(OutlineNodeToFastTabItem);
            // Without a layout section there is nothing to lay out, so the whole result is None
            // rather than an empty layout.
            var hasContainer = FindSectionChildren(trees);
            if (hasContainer == null) return null;
            FSharpList<OutlineTree> children = hasContainer.Value;
            // The layout section's children are searched for the "content" and "factboxes" areas;
            // each is used as a list even when that area is absent.
            FSharpList<OutlineTree> contentTrees = AreaChildrenOrEmpty(children, "content");
            FSharpList<OutlineTree> factboxTrees = AreaChildrenOrEmpty(children, "factboxes");
            FSharpList<FastTab> acc = FSharpList<FastTab>.Empty;
            // repeater doubles as a state flag for the loop: while it is None, tabs go to acc;
            // once a Repeater group is seen, later tabs go to looseTabs instead.
            FSharpOption<string> repeater = null;
            FSharpList<LayoutField> looseFields = FSharpList<LayoutField>.Empty;
            FSharpList<FastTab> looseTabs = FSharpList<FastTab>.Empty;
            for (FSharpList<OutlineTree> cx = contentTrees; cx.TailOrNull != null; cx = cx.TailOrNull) {
                OutlineTree outlineTree = cx.HeadOrDefault;
                switch (outlineTree) {
                // A Repeater group is not turned into a tab; its name and visible fields are
                // recorded, and a later Repeater would replace both.
                case OutlineTree.ControlGroup { _name: var rname, _groupKind: var repkind, _children: var rchildren } when "Repeater" == repkind:
                    repeater = FSharpOption<string>.Some(rname);
                    looseFields = ChooseLayoutFields(rchildren);
                    continue;
                case OutlineTree.ControlGroup { _name: var name, _groupKind: var grpKind, _children: var grpKids }:
                    // GroupToFastTab receives the transform so each child of the group goes
                    // through OutlineNodeToFastTabItem.
                    FastTab tab = GroupToFastTab(transform, name, grpKind, grpKids);
                    if (repeater != null) {
                        looseTabs = ListModule.Append<FastTab>(looseTabs, FSharpList<FastTab>.Cons(tab,
                            FSharpList<FastTab>.Empty));
                    } else {
                        acc = ListModule.Append<FastTab>(acc, FSharpList<FastTab>.Cons(tab,
                            FSharpList<FastTab>.Empty));
                    }
                    continue;
                // A top-level part, system part or user control that sits outside any group gets
                // its own tab named after the control, holding just that part and sized to its
                // content; a top-level Chart control is not matched here and is skipped.
                case OutlineTree.Control { item: var ctrlInfo } when "Part" == ctrlInfo.controlKindText || "SystemPart" == ctrlInfo.controlKindText || "UserControl" == ctrlInfo.controlKindText:
                    FastTab partTab = new FastTab(FSharpOption<string>.Some(ctrlInfo.controlName), null, FSharpList<FastTabItem>.Cons(FastTabItem.NewPart(ctrlInfo.controlName, ctrlInfo.relatedPageOption),
                        FSharpList<FastTabItem>.Empty), FSharpList<FastTabItem>.Empty, SectionSizing.SizeToContent);
                    if (repeater != null) {
                        looseTabs = ListModule.Append<FastTab>(looseTabs, FSharpList<FastTab>.Cons(partTab,
                            FSharpList<FastTab>.Empty));
                    } else {
                        acc = ListModule.Append<FastTab>(acc, FSharpList<FastTab>.Cons(partTab,
                            FSharpList<FastTab>.Empty));
                    }
                    continue;
                // A top-level field or label likewise gets its own single-field tab so it is not
                // lost for lacking a group.
                case OutlineTree.Control { item: var fieldInfo } when "Field" == fieldInfo.controlKindText || "Label" == fieldInfo.controlKindText:
                    LayoutField lf = OutlineToLayoutField(fieldInfo);
                    FastTab fieldTab = new FastTab(FSharpOption<string>.Some(fieldInfo.controlName), null, FSharpList<FastTabItem>.Cons(FastTabItem.NewField(lf),
                        FSharpList<FastTabItem>.Empty), FSharpList<FastTabItem>.Empty, SectionSizing.SizeToContent);
                    if (repeater != null) {
                        looseTabs = ListModule.Append<FastTab>(looseTabs, FSharpList<FastTab>.Cons(fieldTab,
                            FSharpList<FastTab>.Empty));
                    } else {
                        acc = ListModule.Append<FastTab>(acc, FSharpList<FastTab>.Cons(fieldTab,
                            FSharpList<FastTab>.Empty));
                    }
                    continue;
                // Any other top-level node, such as an Action or a Section, contributes nothing to
                // the content.
                default:
                    {
                        continue;
                    }
                }
            }

            // The last tab that holds nothing but a single grid fills the remaining space.
            FSharpOption<int> htIdx = ListModule.TryFindIndexBack<FastTab>(FSharpFunc<FastTab, bool>.FromConverter(tab => tab.LeftItems.TailOrNull != null && tab.LeftItems.HeadOrDefault is FastTabItem.Grid && tab.LeftItems.TailOrNull.TailOrNull == null && tab.RightItems.TailOrNull == null), acc);
            if (htIdx != null) {
                int idx = htIdx.Value;
                // MapIndexed rebuilds the list, replacing only the chosen index with a copy that
                // keeps caption, kind and items but uses SizeToFillSpace.
                acc = ListModule.MapIndexed<FastTab, FastTab>(FuncConvert.FromFunc<int, FastTab, FastTab>((i, tab) => {
                    if (i == idx) {
                        return new FastTab(tab.CaptionValue, tab.KindValue, tab.LeftItems, tab.RightItems, SectionSizing.SizeToFillSpace);
                    }
                    return tab;
                }), acc);
            }
            FSharpList<FactBox> factBoxes = ListModule.Choose<OutlineTree, FactBox>(FSharpFunc<OutlineTree, FSharpOption<FactBox>>.FromConverter(PartOutlineToFactBox), factboxTrees);
            // Actions come from the first actions section found in the top-level trees; if there
            // is none, an empty list gives no action groups.
            FSharpOption<FSharpList<OutlineTree>> actionChildren = FindActionChildren(trees);
            FSharpList<OutlineTree> fcNodes = actionChildren != null ? actionChildren.Value : FSharpList<OutlineTree>.Empty;
            FSharpList<ActionGroup> actionGroups = ListModule.Choose<OutlineTree, ActionGroup>(FSharpFunc<OutlineTree, FSharpOption<ActionGroup>>.FromConverter(ActionOutlineToGroup), fcNodes);
            FSharpList<FastTab> flatFastTabs;
            // Card-like and embedded-part pages show all pre-repeater tabs as one flat list; for
            // other kinds that list is empty.
            if (kind.IsVerticalFastTabs || kind.IsEmbeddedPart) {
                flatFastTabs = acc;
            } else {
                flatFastTabs = FSharpList<FastTab>.Empty;
            }
            FSharpList<FastTab> beforeRepeater;
            FSharpList<FastTab> afterRepeater;
            // Only ListGrid pages split content around the repeater; for any other kind, looseTabs
            // is dropped, while repeater and looseFields are passed through for every kind.
            if (kind.IsListGrid) {
                beforeRepeater = acc;
                afterRepeater = looseTabs;
            } else {
                beforeRepeater = FSharpList<FastTab>.Empty;
                afterRepeater = FSharpList<FastTab>.Empty;
            }
            return FSharpOption<PageLayout>.Some(new PageLayout(kind, flatFastTabs, beforeRepeater, repeater, looseFields, afterRepeater, factBoxes, actionGroups));
        }

        internal static FSharpOption<string> FindStringProperty(Property props, string name) {
            // Only label and string properties yield text, taken from the second item of each
            // property's tuple; a property of any other kind gives None as if it were absent.
            FSharpOption<Property> prop = Extensions.FindProperty(props, name);
            if (prop != null) {
                Property pr = prop.Value;
                switch (pr) {
                case Property.LabelProperty label:
                    return FSharpOption<string>.Some(label.Item.Item2);
                case Property.StringProperty str:
                    return FSharpOption<string>.Some(str.Item.Item2);
                }
            }
            return null;
        }

        /// <summary>
        /// Greedy split: items move to the left while the left weight is below half, and the first
        /// item checked after the left weight reaches half starts the right list. With half 0 the
        /// first check already passes, so a body of total weight 1 puts its only field on the
        /// right.
        /// </summary>
        internal static Tuple<FSharpList<FastTabItem>, FSharpList<FastTabItem>> SplitByWeight(int half, FSharpList<FastTabItem> left, int leftW, FSharpList<FastTabItem> rest) {
            while (rest.TailOrNull != null) {
                FSharpList<FastTabItem> tl = rest.TailOrNull;
                FastTabItem item = rest.HeadOrDefault;
                if (leftW >= half) return new Tuple<FSharpList<FastTabItem>, FSharpList<FastTabItem>>(ListModule.Reverse<FastTabItem>(left), FSharpList<FastTabItem>.Cons(item, tl));
                // Consing builds the left list in reverse, which the Reverse calls undo so both
                // columns keep source order.
                left = FSharpList<FastTabItem>.Cons(item, left);
                leftW = leftW + itemWeight(item);
                rest = tl;
            }
            // Running out of items means everything fit on the left; an empty body gives two empty
            // lists.
            return new Tuple<FSharpList<FastTabItem>, FSharpList<FastTabItem>>(ListModule.Reverse<FastTabItem>(left), FSharpList<FastTabItem>.Empty);
        }

        internal static FieldVisibility ImportanceToVisibility(FSharpOption<string> impOpt) {
            if (impOpt != null) {
                switch (impOpt) {
                case var imp when string.Equals("Promoted", imp.Value, StringComparison.OrdinalIgnoreCase):
                    return FieldVisibility.Promoted;
                case var imp when string.Equals("Additional", imp.Value, StringComparison.OrdinalIgnoreCase):
                    return FieldVisibility.Additional;
                default:
                    return FieldVisibility.Standard;
                }
            }
            return FieldVisibility.Standard;
        }

        /// <summary>
        /// Only field and label controls whose obsolete state is not Removed survive, in order;
        /// groups and other nodes are dropped.
        /// </summary>
        internal static FSharpList<LayoutField> ChooseLayoutFields(FSharpList<OutlineTree> nodes) {
            return ListModule.Choose<OutlineTree, LayoutField>(FSharpFunc<OutlineTree, FSharpOption<LayoutField>>.FromConverter(VisibleFieldOutlineMapper), nodes);
        }

        /// <summary>
        /// Returns a field built from the first Control child of any control kind; later children
        /// are ignored and a list with no Control gives None.
        /// </summary>
        internal static FSharpOption<FastTabItem> FindFieldItem(FSharpList<OutlineTree> list) {
            for (FSharpList<OutlineTree> rest = list; rest.TailOrNull != null; rest = rest.TailOrNull) {
                if (rest.HeadOrDefault is OutlineTree.Control { item: var fci }) {
                    return FSharpOption<FastTabItem>.Some(FastTabItem.NewField(OutlineToLayoutField(fci)));
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan as FindFieldItem but the first Control child becomes a part carrying its
        /// related page option.
        /// </summary>
        internal static FSharpOption<FastTabItem> FindPartItem(FSharpList<OutlineTree> list) {
            for (FSharpList<OutlineTree> rest = list; rest.TailOrNull != null; rest = rest.TailOrNull) {
                if (rest.HeadOrDefault is OutlineTree.Control { item: var ctrlInfo }) {
                    return FSharpOption<FastTabItem>.Some(FastTabItem.NewPart(ctrlInfo.controlName, ctrlInfo.relatedPageOption));
                }
            }
            return null;
        }

        internal static FSharpOption<FastTabItem> ItemFromGroup(string groupKind, FSharpList<OutlineTree> children) {
            // A group whose kind names a single control stands for that control, so it yields one
            // item instead of a subgroup.
            if ("Field" == groupKind || "Label" == groupKind) {
                return FindFieldItem(children);
            } else if ("Chart" == groupKind || "Part" == groupKind)
                return FindPartItem(children);
            else if ("SystemPart" == groupKind || "UserControl" == groupKind)
                return FindPartItem(children);
            else
                return null;
        }

        internal static FSharpOption<FSharpList<OutlineTree>> FindSectionChildren(FSharpList<OutlineTree> list) {
            for (FSharpList<OutlineTree> rest = list; rest.TailOrNull != null; rest = rest.TailOrNull) {
                // Only the first section whose kind is Layout is used; later layout sections are
                // ignored.
                if (rest.HeadOrDefault is OutlineTree.Section { _kind: var kind, _children: var fractal } && kind.IsLayout) {
                    return FSharpOption<FSharpList<OutlineTree>>.Some(fractal);
                }
            }
            return null;
        }

        internal static FSharpOption<FSharpList<OutlineTree>> FindAreaChildren(string aname, FSharpList<OutlineTree> list) {
            for (FSharpList<OutlineTree> rest = list; rest.TailOrNull != null; rest = rest.TailOrNull) {
                // Area names are compared with OrdinalIgnoreCase, so "Content" and "content" both
                // match; the first matching area wins.
                if (rest.HeadOrDefault is OutlineTree.Section { _kind: SectionKind.Area { item: var areaName }, _children: var fractal } && StringComparer.OrdinalIgnoreCase.Equals(areaName, aname)) {
                    return FSharpOption<FSharpList<OutlineTree>>.Some(fractal);
                }
            }
            return null;
        }

        internal static FSharpList<ActionNode> ActionNodes(FSharpList<OutlineTree> nodes) {
            // Non-action nodes are dropped; each action becomes a leaf or a nested group.
            return ListModule.Choose<OutlineTree, ActionNode>(FSharpFunc<OutlineTree, FSharpOption<ActionNode>>.FromConverter(ActionOutlineToNode), nodes);
        }

        internal static FSharpOption<FSharpList<OutlineTree>> FindActionChildren(FSharpList<OutlineTree> list) {
            for (FSharpList<OutlineTree> rest = list; rest.TailOrNull != null; rest = rest.TailOrNull) {
                // Only the first Actions section is searched.
                if (rest.HeadOrDefault is OutlineTree.Section { _kind: var kind, _children: var fractal } && kind.IsActions) {
                    return FSharpOption<FSharpList<OutlineTree>>.Some(fractal);
                }
            }
            return null;
        }

        internal static bool ItemTagThreeFilter(FastTabItem item) {
            return item is FastTabItem.Part;
        }

        /// <summary>
        /// Fields keep their source expression; labels are built with none.
        /// </summary>
        internal static FSharpOption<LayoutField> FieldOrLabelToLayoutField(ConcretePageControl control) {
            switch (control) {
            case ConcretePageControl.FieldControl { Properties: var props, Name: var name, Expression: var expr }:
                return FSharpOption<LayoutField>.Some(makeField(name, FSharpOption<Expression>.Some(expr), props));
            case ConcretePageControl.LabelControl { Properties: var props, Name: var name }:
                return FSharpOption<LayoutField>.Some(makeField(name, null, props));
            default:
                return null;
            }
        }

        internal static FSharpOption<LayoutField> FieldControlToLayoutField(ConcretePageControl control) {
            // Labels and all other control kinds give None, which Choose then drops.
            if (control is ConcretePageControl.FieldControl { Properties: var props, Name: var name, Expression: var expr }) {
                return FSharpOption<LayoutField>.Some(makeField(name, FSharpOption<Expression>.Some(expr), props));
            }
            return null;
        }

        /// <summary>
        /// Copies every value of the field except the column, which is replaced by col.
        /// </summary>
        internal static LayoutField ColumnOverrideMapper(Column col, LayoutField f) {
            return new LayoutField(f.nameValue, f.captionValue, f.sourceExprValue, f.visibilityValue, col, f.visibleValue, f.isFromExtensionValue, f.extensionNameValue, f.showMandatoryValue, f.sourceValue, f.extensionMoveSourcesValue, f.extensionMoveItemsValue, f.fieldClassValue, f.dataTypeValue, f.hasValidateValue, f.calcFormulaValue);
        }

        internal static FSharpOption<FactBox> ControlToFactBox(ConcretePageControl control) {
            switch (control) {
            case ConcretePageControl.PagePart { Properties: var props, Part: var part, Name: var name }:
                // Only page parts read a caption from their properties; system parts and user
                // controls below get none, and user controls also get no related name.
                return FSharpOption<FactBox>.Some(new FactBox(name.Name, tryCaption(props), FSharpOption<string>.Some(refName(part.Reference)), SectionSizing.SizeToContentWithLimits, FSharpList<LayoutField>.Empty, false, null));
            case ConcretePageControl.SystemPartControl { SystemPartType: var ty, Name: var name }:
                return FSharpOption<FactBox>.Some(new FactBox(name.Name, null, FSharpOption<string>.Some(ty.Name), SectionSizing.SizeToContentWithLimits, FSharpList<LayoutField>.Empty, false, null));
            case ConcretePageControl.UserControl { Name: var name }:
                return FSharpOption<FactBox>.Some(new FactBox(name.Name, null, null, SectionSizing.SizeToContentWithLimits, FSharpList<LayoutField>.Empty, false, null));
            default:
                return null;
            }
        }

        internal static FSharpOption<LayoutField> VisibleFieldOutlineMapper(OutlineTree node) {
            if (node is OutlineTree.Control control) {
                OutlineControlInfo info = control.item;
                if ("Field" == info.controlKindText || "Label" == info.controlKindText) {
                    FSharpOption<ObsoleteInfo> obsolete = info.obsoleteInfoOption;
                    // A field whose obsolete state is Removed is hidden; other obsolete states
                    // still show.
                    bool removed = obsolete != null && obsolete.Value.obsoleteState.Equals(ObsoleteState.Removed, LanguagePrimitives.GenericEqualityComparer);
                    if (!removed) {
                        return FSharpOption<LayoutField>.Some(OutlineToLayoutField(info));
                    }
                }
            }
            return null;
        }

        internal static FSharpOption<FastTabItem> OutlineNodeToFastTabItem(OutlineTree node) {
            switch (node) {
            case OutlineTree.Control control:
                OutlineControlInfo info = control.item;
                string controlKind = info.controlKindText;
                // Top-level control nodes inside a group are mapped the same way as in
                // VisibleFieldOutlineMapper, with removed fields dropped.
                if ("Field" == controlKind || "Label" == controlKind) {
                    FSharpOption<ObsoleteInfo> obsolete = info.obsoleteInfoOption;
                    bool removed = obsolete != null && obsolete.Value.obsoleteState.Equals(ObsoleteState.Removed, LanguagePrimitives.GenericEqualityComparer);
                    if (removed) {
                        return null;
                    }
                    return FSharpOption<FastTabItem>.Some(FastTabItem.NewField(OutlineToLayoutField(info)));
                }
                // Unlike the top-level loop in computeFromOutline, Chart controls are accepted
                // here as parts.
                if ("Part" == controlKind || "SystemPart" == controlKind || "Chart" == controlKind || "UserControl" == controlKind) {
                    return FSharpOption<FastTabItem>.Some(FastTabItem.NewPart(info.controlName, info.relatedPageOption));
                }
                return null;
            case OutlineTree.ControlGroup group:
                string groupName = group._name;
                string groupKind = group._groupKind;
                FSharpList<OutlineTree> groupChildren = group._children;
                // A group standing for a single field or part (see ItemFromGroup) is replaced by
                // that item.
                FSharpOption<FastTabItem> single = ItemFromGroup(groupKind, groupChildren);
                if (single != null) {
                    return single;
                }
                if ("Grid" == groupKind || "Fixed" == groupKind) {
                    return FSharpOption<FastTabItem>.Some(FastTabItem.NewGrid(ChooseLayoutFields(groupChildren)));
                }
                if ("Repeater" == groupKind) {
                    return null;
                }
                // Any other group becomes a subgroup captioned with the group's own name, holding
                // only its visible fields and labels.
                return FSharpOption<FastTabItem>.Some(FastTabItem.NewSubGroup(FSharpOption<string>.Some(groupName), ChooseLayoutFields(groupChildren)));
            default:
                return null;
            }
        }

        internal static FSharpOption<FactBox> PartOutlineToFactBox(OutlineTree node) {
            if (node is OutlineTree.Control control) {
                OutlineControlInfo info = control.item;
                if ("Part" == info.controlKindText || "SystemPart" == info.controlKindText || "UserControl" == info.controlKindText) {
                    // Factbox caption and related page come straight from the outline info, and
                    // the factbox is sized to content within limits.
                    return FSharpOption<FactBox>.Some(new FactBox(info.controlName, info.captionOption, info.relatedPageOption, SectionSizing.SizeToContentWithLimits, FSharpList<LayoutField>.Empty, false, null));
                }
            }
            return null;
        }

        internal static FSharpOption<ActionNode> ActionOutlineToNode(OutlineTree node) {
            if (node is OutlineTree.Action action) {
                // Children that are not actions, such as separators or other nodes, do not count
                // as sub-actions.
                FSharpList<OutlineTree> subActions = ListModule.Filter<OutlineTree>(FSharpFunc<OutlineTree, bool>.FromConverter(IsActionOutline), action._children);
                if (subActions.TailOrNull == null) {
                    // An action with no sub-actions becomes a leaf carrying its name and source
                    // with an empty middle value.
                    return FSharpOption<ActionNode>.Some(ActionNode.NewLeaf(action._name, null, action._source));
                }
                FSharpList<ActionNode> nodes = ActionNodes(subActions);
                if (nodes.TailOrNull == null) {
                    return null;
                }
                // Actions with sub-actions become named groups, built recursively so nesting depth
                // is kept.
                return FSharpOption<ActionNode>.Some(ActionNode.NewGroup(action._name, nodes));
            }
            return null;
        }

        internal static bool IsActionOutline(OutlineTree node) {
            return node is OutlineTree.Action;
        }

        internal static FSharpOption<ActionGroup> ActionOutlineToGroup(OutlineTree node) {
            if (node is OutlineTree.Action action) {
                // A top-level action is read as a group heading: only its action children become
                // nodes, so a top-level action without child actions yields no group at all.
                FSharpList<ActionNode> nodes = ActionNodes(action._children);
                if (nodes.TailOrNull == null) {
                    return null;
                }
                return FSharpOption<ActionGroup>.Some(new ActionGroup(action._name, nodes));
            }
            return null;
        }

        /// <summary>
        /// Holds the tabs before a repeater, the repeater's name and the tabs after it, with
        /// structural equality, hashing and ordering written out by hand.
        /// </summary>
        internal struct ContentScan : IEquatable<ContentScan>, IComparable<ContentScan>, IComparable {
            internal FSharpList<FastTab> beforeItems;
            internal FSharpOption<string> repeaterName;
            internal FSharpList<FastTab> afterItems;

            internal ContentScan(FSharpList<FastTab> before, FSharpOption<string> repeater, FSharpList<FastTab> after) {
                beforeItems = before;
                repeaterName = repeater;
                afterItems = after;
            }

            internal readonly FSharpList<FastTab> Before => beforeItems;

            internal readonly FSharpOption<string> Repeater => repeaterName;

            internal readonly FSharpList<FastTab> After => afterItems;

            public override string ToString() {
                return $"ContentScan {{ Before = {this.Before}, Repeater = {this.Repeater}, After = {this.After} }}";
            }

            /// <summary>
            /// Ordering is lexicographic: before-lists first, then repeater names, then
            /// after-lists, each compared with F# generic comparison.
            /// </summary>
            public int CompareTo(ContentScan obj) {
                System.Collections.IComparer comparer = LanguagePrimitives.GenericComparer;
                int result = comparer.Compare(beforeItems, obj.beforeItems);
                if (result != 0) {
                    return result;
                }
                result = comparer.Compare(repeaterName, obj.repeaterName);
                if (result != 0) {
                    return result;
                }
                return comparer.Compare(afterItems, obj.afterItems);
            }

            public int CompareTo(object obj) {
                // The unboxing cast throws for anything that is not a boxed ContentScan.
                return CompareTo((ContentScan)obj);
            }

            public override int GetHashCode() {
                System.Collections.IEqualityComparer comparer = LanguagePrimitives.GenericEqualityComparer;
                int hash = 0;
                // The fields are mixed in the order after, repeater, before; each step adds a
                // shifted copy of the running hash so field order changes the result, and a
                // missing repeater contributes 0.
                hash = -1640531527 + (comparer.GetHashCode(afterItems) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((repeaterName == null ? 0 : comparer.GetHashCode(repeaterName)) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (comparer.GetHashCode(beforeItems) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public bool Equals(ContentScan obj) {
                // The ER comparer treats values such as NaN as equal to themselves, keeping Equals
                // reflexive for use in hashed collections.
                System.Collections.IEqualityComparer comparer = LanguagePrimitives.GenericEqualityERComparer;
                return comparer.Equals(beforeItems, obj.beforeItems)
                    && comparer.Equals(repeaterName, obj.repeaterName)
                    && comparer.Equals(afterItems, obj.afterItems);
            }

            public override bool Equals(object obj) {
                if (obj is ContentScan other) {
                    return Equals(other);
                }
                // A null or a value of another type is never equal.
                return false;
            }
        }
    }
}
