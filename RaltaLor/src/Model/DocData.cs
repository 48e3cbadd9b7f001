/*
 * Name and item string pair; Clone gives a new instance with the same two strings, and the
 * explicit ICloneable.Clone returns that typed copy.
 */
using System;

namespace RaltaLor.Model
{
    // Class to show document information.
	public class DocData: ICloneable
	{
		public DocData(string name, string item)
		{
			Name = name;
			Item = item;
		}

		public string Name
		{
			get;
			set;
		}

		public string Item
		{
			get;
			set;
		}


		public DocData Clone()
		{
			DocData clone = new DocData(Name, Item);
			return clone;
		}

		#region ICloneable Members

		object ICloneable.Clone()
		{
			return Clone();
		}

		#endregion
	}
}
