/*
 * Typed wrappers over the non-generic ArrayList. CArrayList<T> casts items back to T when they are
 * read and can copy them into an array, while EnumerationList holds Enumeration entries and can
 * find one by its value string. Typed reads assume only items of the right type were stored; an
 * item of another type throws InvalidCastException when it is read.
 */
using System;
using System.Collections;

namespace SchemaInterface
{
    public class CArrayList<T> : ArrayList
    {
        public new T this[int index]
        {
            get
            {
                return (T)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public int Add(T item)
        {
            return base.Add(item);
        }

        /// <summary>
        /// Returns null rather than an empty array when the list is empty, so callers must check
        /// for null before using the result.
        /// </summary>
        public T[] getFixedArray()
        {
            if (Count == 0)
                return null;

            T[] arr = new T[Count];
            for (int i = 0; i < Count; i++)
                arr[i] = this[i];
            return arr;
        }
    }

    [Serializable]
    public class EnumerationList : ArrayList
    {
        /// <summary>
        /// The whole list reports the literal flag of its first entry; an empty list reports false.
        /// </summary>
        public bool literal
        {
            get
            {
                if (this.Count == 0)
                    return false;

                return this[0].literal;
            }
        }

        public new Enumeration this[int index]
        {
            get
            {
                return (Enumeration)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public Enumeration this[string enumValue]
        {
            get
            {
                // Linear scan with an exact, case-sensitive match; the first entry with that value
                // wins, and null is returned when none matches.
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].value == enumValue)
                        return this[i];
                }
                return null;
            }
        }

        public void Add(string _description)
        {
            base.Add(new Enumeration(_description));
        }

        public void Add(string _description, string _value)
        {
            base.Add(new Enumeration(_description,_value));
        }
    }
}
