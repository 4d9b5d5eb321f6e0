using System.ComponentModel;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// The tool guide served whole (its level-1 title cut away) at mcp://tools/guide; its sections
    /// one by one are ToolGuideSectionResource. Attributes are written with global:: for the
    /// reason given on ToolGuideSectionResource.
    /// </summary>
    [global::ModelContextProtocol.Server.McpServerResourceType]
    public sealed class ToolGuideResource
    {
        [global::ModelContextProtocol.Server.McpServerResource(
            UriTemplate = "mcp://tools/guide",
            Name = McpResourceConstants.ToolGuide,
            Title = "Tool Guide",
            MimeType = "text/markdown")]
        [Description("The tool usage guide: the slug of every section (read one at mcp://tools/guide/{section}) followed by the sections themselves.")]
        public string GetToolGuide() => ToolGuide.contents;
    }
}
