/*
 * Database known only by its name, which also serves as its unique name; reading Caption or
 * Description throws NotImplementedException.
 */
using System;
using Infragistics.Olap.Data.Xmla;

namespace Infragistics.Olap
{
	internal class StringDatabase : IDatabase
	{
        #region Constructor

        public StringDatabase(string name)
		{
			Name = name;
		}

        #endregion

        #region IDatabase Members and IOlapElement

		public string Name { get; private set; }

        /// <summary>
        /// Always equal to Name, including when the name passed in was null.
        /// </summary>
        public string UniqueName { get { return Name; } }

        public string Caption { get { throw new NotImplementedException(); } }

        public string Description { get { throw new NotImplementedException(); } }

        #endregion
    }
}
