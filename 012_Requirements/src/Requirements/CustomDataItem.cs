/*
 * Holds a name and a value as a pair of strings that compare by content: two items are equal when
 * both strings match, and the hash mixes both, so equal items always hash alike.
 */
using System.Windows;

namespace Requirements
{
	public class CustomDataItem
	{
		#region Fields
		private string m_name;
		private string m_value;
		#endregion

		#region Constructors
		public CustomDataItem(string name, string value)
		{
			this.Name = name;
			this.Value = value;
		}
		#endregion

		#region Properties
		public string Name
		{
			get
			{
				return m_name;
			}

			set
			{
				this.m_name = value;
			}
		}

		public string Value
		{
			get
			{
				return m_value;
			}

			set
			{
				this.m_value = value;
			}
		}
		#endregion

		#region Methods
        public override bool Equals(object obj)
        {
            CustomDataItem item = obj as CustomDataItem;

            if (item == null)
            {
                return false;
            }
            else
            {
                // String == compares text, and two null names or two null values count as
                // matching.
                return (item.Name == this.Name) && (item.Value == this.Value);
            }
        }

        public override int GetHashCode()
        {
            int hash1 = (this.Name == null) ? (0) : (this.Name.GetHashCode());
            int hash2 = (this.Value == null) ? (0) : (this.Value.GetHashCode());

            // XOR is order-blind, so ("a","b") and ("b","a") hash alike but are not equal.
            return hash1 ^ hash2;
        }
		#endregion

	}
}
