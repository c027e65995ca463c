using Welririx.Core.Business;

namespace Welririx.Resources
{
	/// <summary>
	/// The generated properties of ExchangeMessageCollection.
	/// </summary>
	public interface IExchangeMessageCollectionBase : IComponent
	{
		/// <summary>
		/// Id for this entity
		/// </summary>
		int ExchangeMessageKey { get; set; }
	}
}
