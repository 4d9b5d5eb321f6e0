/*
 * Checks how FilePath parses and compares paths, and how path patterns match.
 */
using Vallavan.FileSystem;

namespace Vallavan.Tests.FileSystem;

public class FilePathTests
{
    [Fact]
    public void Parsing_normalises_separators_resolves_dots_and_splits_segments()
    {
        // The ".." removes the segment before it, so "a/b/../c.txt" becomes the two segments "a"
        // and "c.txt".
        var path = FilePath.New("a/b/../c.txt");
        Assert.Equal(new[] { "a", "c.txt" }, path.Segments);
        Assert.Equal("c.txt", path.LastName.ToString());
        Assert.Equal(FilePath.New("a"), path.Parent);
        Assert.True(FilePath.New("a").IsAncestorOf(path, PathComparison.CaseSensitive));
        Assert.False(FilePath.New("A").IsAncestorOf(path, PathComparison.CaseSensitive));
        Assert.True(FilePath.New("A").IsAncestorOf(path, PathComparison.CaseInsensitive));
        // Ancestry is decided by whole segments, not by string prefix, so "a/c" is not an ancestor
        // of "a/cd".
        Assert.False(FilePath.New("a/c").IsAncestorOf(FilePath.New("a/cd"), PathComparison.CaseSensitive));
    }

    [Fact]
    public void Patterns_match_by_extension_and_last_name()
    {
        // The extension is upper case here, so both pattern matches succeed without regard to
        // case.
        var path = FilePath.New("src/App.JSON");
        Assert.True(path.Matches(FilePathPattern.HasExtension("json")));
        Assert.True(path.Matches(FilePathPattern.HasLastName("app.json", null)));
        Assert.False(path.Matches(FilePathPattern.HasExtension("xml")));
    }
}
