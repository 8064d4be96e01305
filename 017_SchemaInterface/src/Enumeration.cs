/*
 * Holds one choice for a schema element: a display description plus an optional stored value, and
 * a choice without its own value falls back to its description.
 */
using System;


namespace SchemaInterface
{
    /// <summary>
    /// A schema element list of value choices.
    /// </summary>
    [Serializable]
    public class Enumeration
    {
        #region Members

        private string mDescription;
        private string mValue;

        #endregion


        #region Properties

        public string description
        {
            get { return mDescription; }
        }

        public string value
        {
            // With no value given, the description doubles as the value, so
            // Enumeration("Red").value is "Red".
            get { if (mValue == null) return description; else return mValue.ToString(); }
        }

        public bool literal
        {
            // True exactly when no separate value was supplied.
            get { return mValue == null; }
        }

        #endregion


        #region Methods

        public Enumeration(string _description)
            : this(_description, null)
        {
        }

        public Enumeration(string _description, string _value)
        {
            mDescription = _description;
            mValue = _value;
        }

        public override string ToString()
        {
            // Shows the description even when a distinct value exists.
            return description;
        }

        #endregion
    }
}
