using System.Collections.Generic;

namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// The prohibited combinations of an exercise, in order.
    /// </summary>
    public class ProhibitionsManager
    {
        private readonly List<ProhibitedCombination> prohibitions = new List<ProhibitedCombination>();

        public int Count
        {
            get { return prohibitions.Count; }
        }

        public ProhibitedCombination GetProhibition(int index)
        {
            return prohibitions[index];
        }

        public void AddProhibition(ProhibitedCombination prohibition)
        {
            prohibitions.Add(prohibition);
        }
    }

    /// <summary>
    /// A combination of attribute levels that may not appear together; one array of pairs per
    /// concept.
    /// </summary>
    public class ProhibitedCombination
    {
        public AttributeLevelPair[][] Concepts { get; set; }
    }

    public class AttributeLevelPair
    {
        public int Attribute { get; set; }
        public int Level { get; set; }
    }
}
