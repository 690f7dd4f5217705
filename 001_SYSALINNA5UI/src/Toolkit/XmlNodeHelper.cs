using System;
using System.Xml;

namespace SYSALIN
{
    /// <summary>
    /// Reads and writes the text of nodes reached by a relative XPath ("name", "a/b", "@attr",
    /// "../x[@name='y']"), creating missing elements and attributes on write.
    /// </summary>
    public static class XmlNodeHelper
    {
        /// <summary>
        /// The inner text of the node the path selects, or null when the node or the path's
        /// target is absent.
        /// </summary>
        public static string GetText(this XmlNode node, string path)
        {
            if (node == null) return null;
            XmlNode target = node.SelectSingleNode(path);
            return target == null ? null : target.InnerText;
        }

        /// <summary>
        /// Sets the text of the node the path names, creating it (and the elements on the way)
        /// when absent. A null value removes the node.
        /// </summary>
        public static void SetText(this XmlNode node, string path, string value)
        {
            XmlNode target = node.SelectSingleNode(path);
            if (value == null)
            {
                if (target != null) Delete(target);
                return;
            }
            if (target == null)
            {
                XmlNode current = node;
                string[] steps = path.Split('/');
                for (int i = 0; i < steps.Length; i++)
                {
                    string step = steps[i];
                    if (step.StartsWith("@"))
                    {
                        current = AddAttribute(current, step.Substring(1), value);
                        return;
                    }
                    XmlNode next = current.SelectSingleNode(step);
                    current = next ?? AddChildNode(current, step);
                }
                target = current;
            }
            target.InnerText = value;
        }

        public static XmlNode AddChildNode(this XmlDocument document, string name)
        {
            XmlNode child = document.CreateElement(name);
            document.AppendChild(child);
            return child;
        }

        public static XmlNode AddChildNode(this XmlNode node, string name)
        {
            XmlDocument document = node as XmlDocument ?? node.OwnerDocument;
            XmlNode child = document.CreateElement(name);
            node.AppendChild(child);
            return child;
        }

        public static XmlNode AddChildNode(this XmlNode node, string name, string text)
        {
            XmlNode child = AddChildNode(node, name);
            child.InnerText = text;
            return child;
        }

        /// <summary>
        /// Sets (or adds) the attribute and returns the element, so calls can be chained.
        /// </summary>
        public static XmlNode AddAttribute(this XmlNode node, string name, string value)
        {
            XmlAttribute attribute = node.Attributes[name];
            if (attribute == null)
            {
                attribute = node.OwnerDocument.CreateAttribute(name);
                node.Attributes.Append(attribute);
            }
            attribute.Value = value;
            return node;
        }

        /// <summary>Removes the node from its parent (or an attribute from its element).</summary>
        public static void Delete(this XmlNode node)
        {
            XmlAttribute attribute = node as XmlAttribute;
            if (attribute != null)
            {
                if (attribute.OwnerElement != null) attribute.OwnerElement.Attributes.Remove(attribute);
                return;
            }
            if (node.ParentNode != null) node.ParentNode.RemoveChild(node);
        }

        /// <summary>Removes every child element of that name.</summary>
        public static void DeleteChildNode(this XmlNode node, string name)
        {
            foreach (XmlNode child in node.SelectNodes(name))
            {
                Delete(child);
            }
        }

        /// <summary>
        /// Removes the scanner's product name, in both casings, from every text and attribute
        /// value of a report's results (its Report element), as VMBase does for the server's error
        /// text. The report's type and policy are left as they are.
        /// </summary>
        public static void ClearNessus(XmlNode node)
        {
            foreach (XmlNode text in node.SelectNodes("Report//text() | Report//@*"))
            {
                if (text.Value != null && text.Value.IndexOf("essus", StringComparison.Ordinal) >= 0)
                    text.Value = text.Value.Replace("nessus", "").Replace("Nessus", "");
            }
        }
    }
}
