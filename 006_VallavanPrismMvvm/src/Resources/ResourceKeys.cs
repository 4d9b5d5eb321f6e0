/*
 * String keys for resource lookups; each constant's text equals its own name.
 */
namespace Vallavan.Prism.Mvvm.Resources;

public static class ResourceKeys
{
    #region Font Family & Size
    public const string CodeFontFamily = "CodeFontFamily";

    public const string CodeItalicFontFamily = "CodeItalicFontFamily";

    /// <summary>
    /// Renaming a constant does not change its lookup string, so resources keep resolving unless
    /// the string itself is edited too.
    /// </summary>
    public const string CodeFontSize = "CodeFontSize";
    public const string CodeLineHeight = "CodeLineHeight";
    #endregion

    #region Feature Card Sizes
    public const string FeatureCardWidth = "FeatureCardWidth";
    public const string FeatureCardNarrowWidth = "FeatureCardNarrowWidth";
    public const string FeatureCardFullWidth = "FeatureCardFullWidth";
    #endregion

    #region StoryBoards
    /// <summary>
    /// Storyboard resource key; lookups match on the string value.
    /// </summary>
    public const string SplashAnimation = "SplashAnimation";
    #endregion
}
