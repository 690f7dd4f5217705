using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// Conditional price tables of an exercise, in order. Each table keeps its own copies of the
    /// arrays it is given, and flags for missing values and for being enabled.
    /// </summary>
    public class ConditionalPriceInfo
    {
        private class Table
        {
            public int AttNumber;
            public int[] Operators;
            public int[][] Indices;
            public double[] Prices;
            public string[] Values;
            public bool MissingsIncluded;
            public bool Enabled = true;
        }

        private readonly List<Table> tables = new List<Table>();

        public int TableCount
        {
            get { return tables.Count; }
        }

        public void AddTable(int attNumber, int[] operators, int[][] indices, double[] prices, string[] values)
        {
            tables.Add(new Table()
            {
                AttNumber = attNumber,
                Operators = (int[])operators.Clone(),
                Indices = indices.Select(x => (int[])x.Clone()).ToArray(),
                Prices = (double[])prices.Clone(),
                Values = (string[])values.Clone()
            });
        }

        public void GetTable(int index, out int attNumber, out int[] operators, out int[][] indices, out double[] prices, out string[] values)
        {
            var table = tables[index];
            attNumber = table.AttNumber;
            operators = table.Operators;
            indices = table.Indices;
            prices = table.Prices;
            values = table.Values;
        }

        public bool IsMissingsIncluded(int index)
        {
            return tables[index].MissingsIncluded;
        }

        public void SetMissingsIncluded(int index, bool included)
        {
            tables[index].MissingsIncluded = included;
        }

        public bool IsTableEnabled(int index)
        {
            return tables[index].Enabled;
        }

        public void SetTableEnabled(int index, bool enabled)
        {
            tables[index].Enabled = enabled;
        }
    }
}
