using System;

namespace RaltaLor.Model
{
	/// <summary>
	/// Associates a display string with an enum member
	/// </summary>
	public sealed class EnumMemberAttribute : Attribute
	{
		/// <summary>
		/// The display string is read back through reflection by EnumMemberNameConverter.
		/// </summary>
		private readonly string value;

		public EnumMemberAttribute(string value)
		{
			this.value = value;
		}

		public string Value
		{
			get { return value; }
		}
	}
}
