using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// Holdout tasks of an exercise, in order. Each task keeps its own copies of the arrays it is
    /// given.
    /// </summary>
    public class HoldoutTaskInfo
    {
        private class Task
        {
            public string Label;
            public bool IsRfc;
            public string[][] Concepts;
            public double[] Holdis;
            public bool IncludeNone;
            public double HoldoutNoneValue;
        }

        private readonly List<Task> tasks = new List<Task>();

        public int TaskCount
        {
            get { return tasks.Count; }
        }

        public void AddTask(string label, bool isRfc, string[][] concepts, double[] holdis, bool includeNone, double holdoutNoneValue)
        {
            tasks.Add(new Task()
            {
                Label = label,
                IsRfc = isRfc,
                Concepts = concepts.Select(x => (string[])x.Clone()).ToArray(),
                Holdis = (double[])holdis.Clone(),
                IncludeNone = includeNone,
                HoldoutNoneValue = holdoutNoneValue
            });
        }

        public void GetTask(int index, out string label, out bool isRfc, out string[][] concepts, out double[] holdis, out bool includeNone, out double holdoutNoneValue)
        {
            var task = tasks[index];
            label = task.Label;
            isRfc = task.IsRfc;
            concepts = task.Concepts;
            holdis = task.Holdis;
            includeNone = task.IncludeNone;
            holdoutNoneValue = task.HoldoutNoneValue;
        }
    }
}
