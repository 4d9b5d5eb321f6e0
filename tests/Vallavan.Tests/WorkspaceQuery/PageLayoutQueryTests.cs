/*
 * Loads a card page, runs OutlineQuery on it, takes the page kind from the workspace object and
 * computes the layout from the outline trees. It then compares the rendered text with an expected
 * picture. Rule lines vary in length, so runs of five or more '─' are collapsed to "---", line
 * endings are normalized to \n and trailing whitespace is trimmed before the comparison.
 */
using Microsoft.FSharp.Control;
using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Tests.WorkspaceQuery;

public sealed class PageLayoutQueryTests
{
    /// A card page's layout, from its outline, renders as FastTabs with their fields (a promoted
    /// field marked), then its factbox and action groups.
    [Fact]
    public async Task Renders_the_layout_of_a_card_page()
    {
        using var ws = await TinyWorkspace.LoadAsync("""
            page 50100 "Greeting Card"
            {
                PageType = Card;
                SourceTable = Greeting;
                layout
                {
                    area(Content)
                    {
                        group(General)
                        {
                            field(Code; Rec.Code) { Importance = Promoted; }
                            field(Hint; 'Hi') { Importance = Additional; }
                        }
                    }
                    area(FactBoxes)
                    {
                        systempart(Notes; Notes) { }
                    }
                }
                actions
                {
                    area(Processing)
                    {
                        group(Greet)
                        {
                            action(SayHello) { }
                        }
                    }
                }
            }
            """);
        // Single throws unless exactly one object in the index has this name.
        int page = ws.Index.ObjectSymbols.Single(s => ws.Index.Name(s) == "Greeting Card");
        var pageObject = await FSharpAsync.StartAsTask(ws.Index.WorkspaceObject(page), null, null);
        var outline = await OutlineQuery.run(new OutlineQueryOptions(ws.Index, page, false, false, default));

        // Value throws if kindOf finds no page kind for the object.
        var kind = PageLayoutQuery.kindOf(pageObject.Item).Value;
        var layout = PageLayoutQuery.computeFromOutline(outline.Trees, kind).Value;

        // Runs of fewer than five '─', such as the two before "FactBoxes", are left as they are,
        // which is why the expected text still shows them.
        string text = System.Text.RegularExpressions.Regex.Replace(PageLayoutRenderer.render("Greeting Card", layout), "─{5,}", "---");

        // Code (Importance = Promoted) is marked [↑] in the LEFT column, and Hint (Importance =
        // Additional) is marked [·] in the RIGHT column.
        Assert.Equal("""
            page "Greeting Card"  [VerticalFastTabs]
            ---
              FastTab "General"  [Group]
                LEFT                                        RIGHT
                ---    ---
                "Code" [↑]                                  "Hint" [·]

            ── FactBoxes ---
              "Notes" "Notes"

            ── Actions ---
              Processing: ▸"Greet"
            """, text.ReplaceLineEndings("\n").TrimEnd());
    }
}
