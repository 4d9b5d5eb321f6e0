using System;
using System.Collections.Immutable;
using System.IO;
using System.Xml.Linq;

namespace Vallavan.Services.Feedback;

public static partial class FeedbackClient
{
    /// <summary>
    /// The document posted to the feedback service: product, version, sender and licence hash as
    /// attributes, the description as text, and the log, attachment, screenshot and diagnostics
    /// as base64 elements when present.
    /// </summary>
    internal static XDocument toXml(Feedback feedback)
    {
        var root = new XElement("feedback",
            new XAttribute("product", feedback.productName ?? ""),
            new XAttribute("version", feedback.productVersion ?? ""),
            new XAttribute("from", feedback.fromEmail ?? ""),
            new XAttribute("licenseHash", feedback.licenseHash ?? ""),
            new XElement("description", feedback.description ?? ""));
        void add(string name, ImmutableArray<byte> data, string fileName = null)
        {
            if (data.IsDefaultOrEmpty)
                return;
            var element = new XElement(name, Convert.ToBase64String(data.AsSpan()));
            if (fileName != null)
                element.Add(new XAttribute("name", fileName));
            root.Add(element);
        }
        add("log", feedback.log);
        if (File.Exists(feedback.attachmentFilePath))
            add("attachment", [.. File.ReadAllBytes(feedback.attachmentFilePath)], Path.GetFileName(feedback.attachmentFilePath));
        add("screenshot", feedback.imageAttachmentData);
        add("diagnostics", feedback.diagnostics);
        return new XDocument(root);
    }

    /// <summary>The value of an attribute of an element; null when the element or the attribute is missing.</summary>
    internal static string attributeValue(XElement element, string name) => element?.Attribute(name)?.Value;
}
