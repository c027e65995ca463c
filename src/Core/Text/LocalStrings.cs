using System.Collections.Generic;

namespace Welririx.Core.Text
{
	/// <summary>
	/// The local strings of the components, by key.
	/// </summary>
	public static class LocalStrings
	{
		/// <summary>
		/// The strings by key
		/// </summary>
		private static readonly Dictionary<string, string> s_oStrings = new Dictionary<string, string>
		{
			{ "Component_ErrorInvalidValue", "The value '{2}' given for {0} is not a {1}." },
			{ "Component_ErrorInvalidRecord", "{0} does not refer to a record in the database." },
			{ "Component_ErrorNotEffective", "{0} is not effective." },
			{ "Component_ErrorUnknownName", "{1} has no column named {0}." }
		};

		/// <summary>
		/// The string of a key.
		/// </summary>
		/// <param name="key">The key</param>
		/// <returns>The string</returns>
		public static string Get(string key)
		{
			return s_oStrings[key];
		}
	}
}
