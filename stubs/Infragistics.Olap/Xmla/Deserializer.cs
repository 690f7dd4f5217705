// Stands in for the XMLA provider's reader of MDDataSet answers (the Execute result), which no
// folder of the first commit holds: axes, tuples, members, cells and their properties.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class DeserializeException : Exception
    {
        public DeserializeException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// One child element of a member or cell, by local name and text.
    /// </summary>
    public class PropertyType
    {
        public PropertyType(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class MemberType
    {
        public List<PropertyType> Properties { get; internal set; }
    }

    public class TupleType
    {
        public List<MemberType> Members { get; internal set; }
    }

    /// <summary>
    /// A set of an axis; Tuples is the only kind the provider reads.
    /// </summary>
    public abstract class SetType
    {
    }

    public class Tuples : SetType
    {
        public List<TupleType> Children { get; internal set; }
    }

    public class Axis
    {
        public string Name { get; internal set; }
        public List<SetType> SetTypes { get; internal set; }
    }

    public class Axes
    {
        public List<Axis> AxesCollection { get; internal set; }
    }

    public class CellType
    {
        public int CellOrdinal { get; internal set; }
        public List<PropertyType> Properties { get; internal set; }
    }

    public class CellData
    {
        public List<CellType> Cells { get; internal set; }
    }

    public static class Deserializer
    {
        private const string MdDataSetNamespace = "urn:schemas-microsoft-com:xml-analysis:mddataset";

        public static Axes GetAxes(XElement root)
        {
            XElement axes = GetChild(root, "Axes");
            return new Axes
            {
                AxesCollection = axes.Elements(XName.Get("Axis", MdDataSetNamespace))
                    .Select(axis => new Axis
                    {
                        Name = (string)axis.Attribute("name"),
                        SetTypes = axis.Elements(XName.Get("Tuples", MdDataSetNamespace))
                            .Select(tuples => (SetType)new Tuples
                            {
                                Children = tuples.Elements(XName.Get("Tuple", MdDataSetNamespace))
                                    .Select(tuple => new TupleType
                                    {
                                        Members = tuple.Elements(XName.Get("Member", MdDataSetNamespace))
                                            .Select(member => new MemberType { Properties = GetProperties(member) })
                                            .ToList()
                                    })
                                    .ToList()
                            })
                            .ToList()
                    })
                    .ToList()
            };
        }

        public static CellData GetCellData(XElement root)
        {
            XElement cellData = GetChild(root, "CellData");
            return new CellData
            {
                Cells = cellData.Elements(XName.Get("Cell", MdDataSetNamespace))
                    .Select(cell => new CellType
                    {
                        CellOrdinal = (int)cell.Attribute("CellOrdinal"),
                        Properties = GetProperties(cell)
                    })
                    .ToList()
            };
        }

        private static XElement GetChild(XElement root, string name)
        {
            if (root == null)
            {
                throw new DeserializeException("The answer holds no data set.");
            }
            // A server error comes back as Messages/Error (or an Exception element) in place of data.
            XElement error = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "Error");
            if (error != null)
            {
                throw new DeserializeException((string)error.Attribute("Description") ?? error.Value);
            }
            XElement child = root.Element(XName.Get(name, MdDataSetNamespace));
            if (child == null)
            {
                throw new DeserializeException("The data set has no " + name + " element.");
            }
            return child;
        }

        private static List<PropertyType> GetProperties(XElement element)
        {
            return element.Elements().Select(p => new PropertyType(p.Name.LocalName, p.Value)).ToList();
        }
    }
}
