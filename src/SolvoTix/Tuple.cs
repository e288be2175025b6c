/*
 * Immutable two- and three-item tuples whose items are fixed at construction and exposed through
 * read-only properties; Unpack passes all items to a callback in order.
 */
using System;

namespace SolvoTix {    
    public sealed class Tuple<T1, T2>
    {
        private readonly T1 item1;
        private readonly T2 item2;

        public Tuple(T1 item1, T2 item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        public T1 Item1
        {
            get { return item1; }
        }

        public T2 Item2
        {
            get { return item2; }
        }

        public override string ToString()
        {
            // Prints as Tuple(a, b) using each item's ToString; a null item prints as empty text.
            return string.Format("Tuple({0}, {1})", Item1, Item2);
        }

        /// <summary>
        /// Invokes the delegate once, synchronously, with Item1 then Item2; a null delegate throws.
        /// </summary>
        public void Unpack(Action<T1, T2> unpackerDelegate)
        {
            unpackerDelegate(Item1, Item2);
        } 
    }

    /// <summary>
    /// This form has no ToString override, so it prints its type name.
    /// </summary>
    public sealed class Tuple<T1, T2, T3>
    {
        private readonly T1 item1;
        private readonly T2 item2;
        private readonly T3 item3;

        public Tuple(T1 item1, T2 item2, T3 item3)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        public T1 Item1
        {
            get { return item1; }
        }

        public T2 Item2
        {
            get { return item2; }
        }

        public T3 Item3
        {
            get { return item3; }
        }

          public void Unpack(Action<T1, T2, T3> unpackerDelegate)
        {
            unpackerDelegate(Item1, Item2, Item3);
        } 
    }
}
