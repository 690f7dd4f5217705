using System;
namespace Infragistics.Reports
{
    /// <summary>
    /// Represents a pair of objects.
    /// </summary>
    internal struct Pair<TItem1, TItem2>
    {
        /// <summary>
        /// Initializes a Pair instance
        /// </summary>
        public Pair(TItem1 first, TItem2 second) : this()
        {
            this.First = first;
            this.Second = second;
        }

        /// <summary>
        /// Gets the first item in the Pair.
        /// </summary>
        public TItem1 First { get; private set; }

        /// <summary>
        /// Gets the second item in the Pair.
        /// </summary>
        public TItem2 Second { get; private set; }

        /// <summary>
        /// Returns a value that indicates whether the values of two Pair objects are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null, or a Pair with other type arguments, fails this test.
            if (obj is Pair<TItem1, TItem2>)
            {
                Pair<TItem1, TItem2> p = (Pair<TItem1, TItem2>)obj;

                // Object.Equals treats two null items as equal and never calls a method on a null
                // item.
                return Object.Equals(First, p.First) && Object.Equals(Second, p.Second);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The return type is the hash code for the Pair.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR ignores order, so Pair(a, b) and Pair(b, a) hash alike, and any pair of equal
            // items hashes to 0. A null item adds 0, which keeps this consistent with Equals.
            return (First == null ? 0 : First.GetHashCode()) ^ (Second == null ? 0 : Second.GetHashCode());
        }

        /// <summary>
        /// Determines whether two Pair objects have the same values
        /// </summary>
        public static bool operator ==(Pair<TItem1, TItem2> left, Pair<TItem1, TItem2> right)
        {
            // Passing right to Equals(object) boxes it.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two Pair objects have different values.
        /// </summary>
        public static bool operator !=(Pair<TItem1, TItem2> left, Pair<TItem1, TItem2> right)
        {
            return !left.Equals(right);
        }
    }
}
