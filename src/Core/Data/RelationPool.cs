using System.Collections.Generic;

namespace Welririx.Core.Data
{
	/// <summary>
	/// Relations kept by name.
	/// </summary>
	public class RelationPool : Dictionary<string, CRelation>
	{
	}
}
