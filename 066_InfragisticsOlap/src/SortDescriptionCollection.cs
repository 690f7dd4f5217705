/*
 * An ordered list of tuple and sort direction pairs in which every tuple must have the same number
 * of members. The first insert fixes that count, later inserts must match it, and the tuple-keyed
 * lookups reject tuples of another length up front. Tuples are matched by comparing member unique
 * names position by position, not by tuple identity, so two different tuple objects naming the
 * same members count as the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Olap.Data;
using System.Collections.ObjectModel;

namespace Infragistics.Olap
{
    public class SortDescriptionCollection : Collection<KeyValuePair<ITuple, SortDirection>>
    {
        /// <summary>
        /// Member count shared by all tuples. After the collection is emptied, the old value stays
        /// until the next insert into the empty collection overwrites it.
        /// </summary>
        int _membersCount;
        #region Methods

        #region Public Methods

        #region Contains

        public bool Contains(ITuple tuple)
        {
            // A null tuple or one of a different length cannot be present; on an empty collection
            // the loop finds nothing and the result is false.
            if (tuple == null || tuple.Members.Count != this._membersCount)
            {
                return false;
            }

            foreach (KeyValuePair<ITuple, SortDirection> item in this)
            {
                ITuple existingTuple = item.Key;
                bool sameTuple = true;
                // Order matters: a stored tuple with members A, B matches a tuple A, B but not B,
                // A.
                for (int i = 0; i < existingTuple.Members.Count; i++)
                {
                    IMember member = existingTuple.Members[i];
                    if (member.UniqueName != tuple.Members[i].UniqueName)
                    {
                        sameTuple = false;
                        break;
                    }

                }

                if (sameTuple)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Indexer (itemp)

        /// <summary>
        /// Tuple-keyed access alongside the inherited integer indexer. Both getter and setter throw
        /// ArgumentNullException for null and ArgumentException for a wrong length or a tuple that
        /// is not present.
        /// </summary>
        public KeyValuePair<ITuple, SortDirection> this[ITuple tuple]
        {
            get
            {
                if (tuple == null)
                {
                    throw new ArgumentNullException("tuple");
                }

                if (tuple.Members.Count != this._membersCount)
                {
                    throw new ArgumentException("The count of members of passed tuple does not match the count of members for this collection.", "tuple");
                }

                foreach (KeyValuePair<ITuple, SortDirection> item in this)
                {
                    ITuple existingTuple = item.Key;
                    bool sameTuple = true;
                    for (int i = 0; i < existingTuple.Members.Count; i++)
                    {
                        IMember member = existingTuple.Members[i];
                        if (member.UniqueName != tuple.Members[i].UniqueName)
                        {
                            sameTuple = false;
                            break;
                        }                        
                        
                    }

                    if (sameTuple)
                    {
                        // Returns the first matching pair, so if two entries name the same members
                        // only the earlier one is reachable by tuple.
                        return item;
                    }
                }
                throw new ArgumentException("Key not found.", "tuple");
            }
            set
            {
                if (tuple == null)
                {
                    throw new ArgumentNullException("tuple");
                }

                if (tuple.Members.Count != this._membersCount)
                {
                    throw new ArgumentException("The count of members of passed tuple does not match the count of members for this collection.", "tuple");
                }

                // Loops by position so the matching index is known for the replacement below.
                for (int i = 0; i < this.Count; i++)
                {
                    KeyValuePair<ITuple, SortDirection> item = this[i];
                    ITuple existingTuple = item.Key;
                    bool sameTuple = true;
                    for (int j = 0; j < existingTuple.Members.Count; j++)
                    {
                        IMember member = existingTuple.Members[j];
                        if (member.UniqueName != tuple.Members[j].UniqueName)
                        {
                            sameTuple = false;
                            break;
                        }
                    }

                    if (sameTuple)
                    {
                        // Replaces the whole pair in place and keeps its position; the new pair's
                        // key need not be the tuple used for the lookup.
                        base[i] = value;
                        return;
                    }
                }

                throw new ArgumentException("Key not found.", "tuple");
            }
        }

        #endregion

        #endregion // Public Methods

        #region Protected Methods

        protected override void InsertItem(int index, KeyValuePair<ITuple, SortDirection> item)
        {
            // When the collection is empty, the incoming tuple sets the required count. For
            // example, if the first tuple has 2 members, a later 3-member tuple is rejected; Add
            // also passes through here.
            if (this.Count == 0)
            {
                this._membersCount = item.Key.Members.Count;
            }
            else
            {
                if (this._membersCount != item.Key.Members.Count)
                {
                    throw new ArgumentException("The count of the members for all tuples should be the same.", "item");
                }
            }

            base.InsertItem(index, item);
        }
        #endregion

        #endregion // Methods
    }
}
