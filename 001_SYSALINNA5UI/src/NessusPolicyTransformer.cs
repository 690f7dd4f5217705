/*
 * Reshapes a scanner policy document for binding and writes edits back. Transform numbers every
 * server preference value and plugin item with a shared id counter. It also gives plugin items a
 * selectedValue, title-cases the server preference names and moves the plugin items into group
 * elements keyed by pluginName. ReflectChanges then matches value elements by those ids to copy
 * edited text from one document into another. The helpers share only the XPath constants, and each
 * one changes the passed document in place and returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Threading;

namespace SYSALIN.NA5.UI
{
    internal class NessusPolicyTransformer
    {
        private static string PolicyXPath = "parameter/policy/data/NessusClientData_v2/Policy";
        private static string ServerPreferencesXPath = PolicyXPath + "/Preferences/ServerPreferences";
        private static string PluginPreferencesXPath = PolicyXPath + "/Preferences/PluginsPreferences";
        private static string ServerPreferenceElelentName = "preference";

        private static string PluginPreferenceElementName = "item";
        private static string SelectedValueElementName = "selectedValue";

        /// <summary>
        /// Joins the parts with a slash unless a part already ends in one. For example, ("a/b",
        /// "item") gives "a/b/item" and ("a/", "item") gives "a/item". No slash is added after the
        /// last part, and empty or null input gives null.
        /// </summary>
        private static string CombineXPaths(params string[] args)
        {
            if (args == null || args.Length == 0)
            {
                return null;
            }
            else
            {
                var sb = new StringBuilder();
                for (int i = 0; i < args.Length; i++)
                {
                    sb.Append(args[i]);
                    if (i != args.Length - 1 && !args[i].EndsWith("/"))
                    {
                        sb.Append("/");
                    }
                }
                return sb.ToString();
            }
        }

        private static XmlDocument AddSelectedValueNodeForPluginPreferences(XmlDocument source)
        {
            // This must run before GroupPluginPreferences, which replaces each item's
            // selectedValue and fails on an item that lacks one.
            foreach (XmlNode i in source.SelectNodes(CombineXPaths(PluginPreferencesXPath, PluginPreferenceElementName)))
            {
                XmlNode selectedValueNode = i.SelectSingleNode(SelectedValueElementName);
                XmlNode preferenceTypeNode = i.SelectSingleNode("preferenceType");
                XmlNode preferenceValuesNode = i.SelectSingleNode("preferenceValues");
                // An existing selectedValue is left alone. A new one copies preferenceValues for
                // every type except radio, which starts empty because its preferenceValues holds
                // the whole option list.
                if (selectedValueNode == null)
                {
                    selectedValueNode = source.CreateElement(SelectedValueElementName);
                    i.AppendChild(selectedValueNode);
                    if (preferenceTypeNode.InnerText != "radio")
                    {
                        selectedValueNode.InnerText = preferenceValuesNode.InnerText;
                    }
                }
            }

            return source;
        }

        private static XmlDocument AddLocatorForPreferencesValues(XmlDocument source)
        {
            //Here we set id element to identify each preference
            //this will make the process of bind, traceback each preference more straightforward
            int seq = 0;
            //For Server Preferences
            foreach (XmlNode i in source.SelectNodes(CombineXPaths(ServerPreferencesXPath, ServerPreferenceElelentName)))
            {
                var valueNode = i.SelectSingleNode("value");
                XmlAttribute idAttribute = source.CreateAttribute("id");
                idAttribute.Value = (seq++).ToString();
                // Every preference needs a value child, or this line throws.
                valueNode.Attributes.Append(idAttribute);
            }

            //For Plugin Preferences
            foreach (XmlNode node in source.SelectNodes(CombineXPaths(PluginPreferencesXPath, PluginPreferenceElementName)))
            {
                var selectedValueNode = node.SelectSingleNode(SelectedValueElementName);
                XmlAttribute idAttribute = source.CreateAttribute("id");
                idAttribute.Value = (seq++).ToString();
                // Plugin items carry the id on the item element itself. GroupPluginPreferences
                // later copies it onto the item's new value child.
                node.Attributes.Append(idAttribute);
            }

            return source;
        }

        public static XmlDocument Transform(XmlDocument source)
        {
            // The order matters: the ids must exist before grouping copies them, and selectedValue
            // must exist before grouping replaces it. Name formatting does not depend on either
            // step.
            source = AddLocatorForPreferencesValues(source);
            source = AddSelectedValueNodeForPluginPreferences(source);

            source = MakeServerPreferenceNamesUserFriendly(source);
            source = GroupPluginPreferences(source);

            return source;
        }

        private static XmlDocument GroupPluginPreferences(XmlDocument source)
        {
            XmlNode pluginPreferencesNode = source.SelectSingleNode(PluginPreferencesXPath);
            XmlNodeList pprefNodes = pluginPreferencesNode.SelectNodes(PluginPreferenceElementName);
            Dictionary<string, XmlNode> groupNodeHash = new Dictionary<string, XmlNode>();
            foreach (XmlNode i in pprefNodes)
            {
                XmlNode preferenceValuesNode = i.SelectSingleNode("preferenceValues");
                string refineValue = preferenceValuesNode.InnerText;
                // Radio options are stored as a semicolon list. For example, "a;b;c" becomes three
                // value children without an id attribute, so ReflectChanges skips them.
                if (i.SelectSingleNode("preferenceType").InnerText == "radio")
                {
                    preferenceValuesNode.InnerText = null;
                    if (!string.IsNullOrWhiteSpace(refineValue))
                    {
                        foreach (string id in refineValue.Split(';'))
                        {
                            XmlElement element = source.CreateElement("value");
                            element.InnerText = id;
                            preferenceValuesNode.AppendChild(element);
                        }
                    }
                }

                XmlNode selectedValueNode = i.SelectSingleNode("selectedValue");
                // The selected value becomes a value element that carries the item's id, so
                // ReflectChanges can match it.
                XmlElement valueNode = source.CreateElement("value");
                valueNode.InnerText = selectedValueNode.InnerText;
                XmlAttribute valueIdAttribute = source.CreateAttribute("id");
                valueIdAttribute.Value = i.Attributes["id"].Value;
                valueNode.Attributes.Append(valueIdAttribute);
                i.ReplaceChild(valueNode, selectedValueNode);

                XmlNode preferenceNameNode = i.SelectSingleNode("preferenceName");
                XmlElement nameNode = source.CreateElement("name");
                nameNode.InnerText = preferenceNameNode.InnerText;
                i.ReplaceChild(nameNode, preferenceNameNode);

                // Items are grouped by their pluginName text, with one group element per distinct
                // name. Groups follow their first item's order.
                string groupName = i.SelectSingleNode("pluginName").InnerText;
                if (!groupNodeHash.ContainsKey(groupName))
                {
                    XmlElement groupNode = source.CreateElement("group");
                    XmlAttribute groupNameAttribute = source.CreateAttribute("name");
                    groupNameAttribute.Value = groupName;
                    groupNode.Attributes.Append(groupNameAttribute);
                    pluginPreferencesNode.AppendChild(groupNode);
                    groupNodeHash.Add(groupName, groupNode);
                }
                // AppendChild moves the item out of PluginsPreferences and into its group. The
                // group elements are not named item, so the loop never picks them up.
                groupNodeHash[groupName].AppendChild(i);
            }
            return source;
        }

        /// <summary>
        /// Copies name, description, _rev and _id to the target parameter, creating any the target
        /// lacks; elements missing from the source leave the target untouched. Then copies value
        /// text by id. Value elements without an id attribute, such as radio options, are skipped;
        /// every other value element in both documents needs a numeric id attribute. A
        /// repeated id throws, and so does a source id that is absent from the target. Target
        /// values with no source match keep their text.
        /// </summary>
        public static void ReflectChanges(
            XmlDocument source,
            XmlDocument target)
        {
            var sourceParameter = source.SelectSingleNode("parameter");
            var targetParameter = target.SelectSingleNode("parameter");

            string[] nodeElements = new string[] { "name", "description", "_rev", "_id" };
            // Only the top-level parameter children are copied here. Values nested deeper are
            // handled by id below.
            foreach (string i in nodeElements)
            {
                var node = sourceParameter.SelectSingleNode(i);
                if (node != null)
                {
                    var targetNode = targetParameter.SelectSingleNode(i);
                    if (targetNode == null)
                    {
                        targetNode = target.CreateElement(i);
                        targetParameter.AppendChild(targetNode);
                    }
                    targetNode.InnerText = node.InnerText;
                }
            }
            //Get value node list within clientPolicy element
            var sourceValueNodes = source.GetElementsByTagName("value");
            var valueNodes = target.GetElementsByTagName("value");


            Dictionary<int, string> sourceValueHash = new Dictionary<int, string>();
            foreach (XmlNode j in sourceValueNodes)
            {
                if (j.Attributes["id"] == null)
                {
                    continue;
                }
                // int.Parse throws on an id that is not numeric.
                sourceValueHash.Add(int.Parse(j.Attributes["id"].Value), j.InnerText);
            }

            Dictionary<int, XmlNode> valueHash = new Dictionary<int, XmlNode>();
            foreach (XmlNode j in valueNodes)
            {
                if (j.Attributes["id"] == null)
                {
                    continue;
                }
                valueHash.Add(int.Parse(j.Attributes["id"].Value), j);
            }

            // Every source value is mapped before any target text changes, so a missing target id
            // throws partway through the updates.
            foreach (var id in sourceValueHash.Keys)
            {
                valueHash[id].InnerText = sourceValueHash[id];
            }
        }

        public static XmlDocument MakeServerPreferenceNamesUserFriendly(XmlDocument source)
        {
            foreach (XmlNode i in source.SelectNodes(CombineXPaths(ServerPreferencesXPath, ServerPreferenceElelentName)))
            {
                XmlNode nameNode = i.SelectSingleNode("name");
                // Underscores become spaces, and the current culture capitalises each word. For
                // example, "safe_checks" becomes "Safe Checks", while a word that is entirely
                // uppercase keeps its case.
                nameNode.InnerText = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(nameNode.InnerText.Replace('_', ' '));
            }
            return source;
        }
    }
}
