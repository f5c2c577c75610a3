/*
 * Holds a serializable tree of values, in which each node carries a name, text, value, enabled
 * flag and child list.
 */
namespace PLC.DispensingEx
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Serializable]
    public class SaveNode
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public object Value { get; set; }
        public List<SaveNode> Nodes { get; set; }
        public bool Enabled { get; set; }
        public SaveNode(string Name, string Text, object Value, bool Enabled)
        {
            this.Name = Name;
            this.Text = Text;
            this.Value = Value;
            this.Enabled = Enabled;
            this.Nodes = new List<SaveNode>();
        }
        /// <summary>
        /// Copies the given children into a fresh list, so later adds to either list leave the
        /// other unchanged, though both lists hold the same node objects. Null or empty input
        /// leaves Nodes empty.
        /// </summary>
        public SaveNode(string Name, string Text, object Value, List<SaveNode> Nodes, bool Enabled)
        {
            this.Name = Name;
            this.Text = Text;
            this.Value = Value;
            this.Enabled = Enabled;
            this.Nodes = new List<SaveNode>();
            if (Nodes != null && Nodes.Count > 0)
                this.Nodes.AddRange(Nodes.ToArray());
        }
    }
}
