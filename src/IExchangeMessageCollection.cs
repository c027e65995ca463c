using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Resources
{
	/// <summary>
	/// A collection of ExchangeMessage components.
	/// </summary>
	public interface IExchangeMessageCollection : IExchangeMessageCollectionBase, IEnumerable
	{
		/// <summary>
		/// Number of messages
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Adds a message.
		/// </summary>
		/// <param name="component">The message</param>
		void Add(IComponent component);

		/// <summary>
		/// Reads the messages that match all the operatives.
		/// </summary>
		/// <param name="operatives">The operatives</param>
		/// <returns>Result</returns>
		Result Load(DBOperativeCollection operatives);
	}
}
