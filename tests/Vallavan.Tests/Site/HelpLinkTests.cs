/*
 * Checks that help topics are found by name without regard to case, and that query parameters and
 * anchors compose into the topic's path. Query values are percent-escaped, so "a/b" becomes a%2fb,
 * and an anchor always follows any query string.
 */
using Vallavan.Site.SharedNavigation;

namespace Vallavan.Tests.Site;

public class HelpLinkTests
{
    [Fact]
    public void A_topic_found_by_name_builds_its_help_path_with_query_and_anchor()
    {
        var manual = LearnManual.PrismForAL;
        var page = manual.Find("gettingstarted");

        Assert.NotNull(page);
        Assert.Equal(manual.Route + "GettingStarted", page.Path());
        Assert.Equal(manual.Route + "GettingStarted?q=a%2fb&n=2", page.Query("q", "a/b").Query("n", 2).Path());
        Assert.Equal(manual.Route + "GettingStarted#NextSteps", page.Id("NextSteps").Path());
        // LearnManual.Of maps a topic back to the very same manual instance.
        Assert.Same(manual, LearnManual.Of(page));
        Assert.Null(manual.Find("NoSuchTopic"));
    }

    [Fact]
    public void A_topic_given_an_anchor_keeps_its_title_and_query()
    {
        var manual = LearnManual.PrismForAL;
        var page = manual.Find("gettingstarted");

        Assert.NotNull(page);
        Assert.Equal(page.Title, page.Id("NextSteps").Title);
        Assert.Equal(manual.Route + "GettingStarted?q=a%2fb#NextSteps", page.Query("q", "a/b").Id("NextSteps").Path());
    }
}
