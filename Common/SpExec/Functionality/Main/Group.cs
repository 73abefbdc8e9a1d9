using System.Collections.Generic;

namespace SpExec.Functionality.Main
{
    /// <summary>
    /// A named group of the toolbar and the functionality IDs of its buttons, in their order.
    /// </summary>
    public class Group
    {
        public string Name { get; set; }

        public List<string> FunctionalityIDs { get; } = new List<string>();
    }
}
