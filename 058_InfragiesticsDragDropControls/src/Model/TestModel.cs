/*
 * Plain data for a named test and its passed/failed count entries, without validation or change
 * notification.
 */
using System.Collections.Generic;

namespace Infragiestics_DragDropControls.Model
{
    public class TestModel
    {
        public string TestName { get; set; }
        public List<TotalCountModel> TotalCount { get; set; }
	}

	public class TotalCountModel
    {
		public int PassedCount { get; set; }
		public int FailedCount { get; set; }
	}

}
