using System;
using System.Linq;
using System.Reflection;

namespace RaltaLor.Model
{
	/// <summary>
	/// Provide the capability to specify meaning full enum name
	/// </summary>
	/// <typeparam name="T">Enum type</typeparam>
	public class EnumMemberNameConverter<T>
	{
        /// <summary>
        /// retrieve string value associated with enum type
        /// </summary>
        /// <param name="enumVal"></param>
        /// <returns></returns>
		public static string EnumMemberToString(T enumVal)
		{
			Type enumType = typeof(T);
			// GetMember uses ToString, so a value that matches no named member gives null from
			// FirstOrDefault and the next call throws NullReferenceException.
			EnumMemberAttribute attribute = enumType.GetMember(enumVal.ToString())
							.FirstOrDefault()
							.GetCustomAttributes(false)
							.OfType<EnumMemberAttribute>()
							.FirstOrDefault();
			if (attribute != null)
			{
				return attribute.Value;
			}
			return Enum.GetName(enumType, enumVal);
		}

        /// <summary>
        /// retrieve enum type based on string value passed as parameter  
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static T StringToEnumMember(string value)
		{
			// Linear search with reflection on every call. The first member whose display string
			// matches wins, and no match throws.
			foreach (T t1 in Enum.GetValues(typeof(T)))
			{
				if (EnumMemberToString(t1) == value)
				{
					return t1;
				}
			}
			throw new Exception("Unknown enum member");
		}
	}
}
