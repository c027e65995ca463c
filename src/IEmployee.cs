using Welririx.Core.Business;

namespace Welririx.Resources
{
	/// <summary>
	/// The generated properties of Employee.
	/// </summary>
	public interface IEmployeeBase : IComponent
	{
		/// <summary>
		/// Column EMPID
		/// </summary>
		string EmployeeID { get; set; }
	}

	/// <summary>
	/// An employee.
	/// </summary>
	public interface IEmployee : IEmployeeBase
	{
		/// <summary>
		/// True while the employee is active
		/// </summary>
		bool IsEffective { get; }
	}
}
