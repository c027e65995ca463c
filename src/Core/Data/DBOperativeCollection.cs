using System.Collections.Generic;

namespace Welririx.Core.Data
{
	/// <summary>
	/// Operatives that a loaded record must all match.
	/// </summary>
	public class DBOperativeCollection : List<IDOperativeByCommonID>
	{
	}
}
