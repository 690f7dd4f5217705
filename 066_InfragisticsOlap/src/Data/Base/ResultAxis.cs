/*
 * One result axis: its tuples plus the MaxDepthAxis integer array, both stored as passed and not
 * settable afterwards.
 */
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.Data.Base
{
	public class ResultAxis : IResultAxis
	{
		public ResultAxis(ReadOnlyCollection<ITuple> tuples, int[] maxDepthAxis)
		{
			Tuples = tuples;
			MaxDepthAxis = maxDepthAxis;
		}

		public ReadOnlyCollection<ITuple> Tuples { get; private set; }
		public int[] MaxDepthAxis { get; private set; }
	}
}
