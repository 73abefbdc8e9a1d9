using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SpExec.Functionality.Main.ToolbarXml
{
    /// <summary>
    /// Writes the toolbar layout, its groups and their buttons, as XML:
    /// &lt;Toolbar&gt;&lt;Group Name=".."&gt;&lt;Item&gt;ID&lt;/Item&gt;..&lt;/Group&gt;..&lt;/Toolbar&gt;.
    /// </summary>
    public class ToolbarXml
    {
        public string GetXml(IEnumerable<Group> groups)
        {
            return new XElement("Toolbar",
                groups.Select(g => new XElement("Group", new XAttribute("Name", g.Name ?? ""),
                    g.FunctionalityIDs.Select(id => new XElement("Item", id))))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
