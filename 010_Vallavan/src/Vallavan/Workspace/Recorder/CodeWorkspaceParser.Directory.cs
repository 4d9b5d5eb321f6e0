using System.Xml.Linq;

namespace Vallavan.Workspace.Recorder {

public static partial class CodeWorkspaceParser
{
  /// <summary>The named attribute's value, or null when the element does not have it.</summary>
  internal static string? getAttributeValueOrNull(string name, XElement element)
  {
    return attributeValueOrNull(element.Attribute(name));
  }

  /// <summary>Parses a Directory element: its name and the entries inside it.</summary>
  public static DataTypes.Directory parseDirectory(XElement element)
  {
    return new DataTypes.Directory(getAttributeValueOrNull("name", element)!, parseDirectoryContents(element.Elements()));
  }
}

}
