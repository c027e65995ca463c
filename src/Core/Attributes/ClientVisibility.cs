using System;

namespace Welririx.Core.Attributes
{
	/// <summary>
	/// Tells which clients may see a member.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ClientVisibility : Attribute
	{
		/// <summary>
		/// Who may see a member
		/// </summary>
		public enum VisibilityLevel
		{
			/// <summary>
			/// Every client
			/// </summary>
			Client,

			/// <summary>
			/// Clients that may change the configuration
			/// </summary>
			ConfigurationAccessible
		}

		/// <summary>
		/// Marks a member with its visibility.
		/// </summary>
		/// <param name="level">The visibility</param>
		public ClientVisibility(VisibilityLevel level)
		{
			Level = level;
		}

		/// <summary>
		/// The visibility
		/// </summary>
		public VisibilityLevel Level { get; private set; }
	}
}
