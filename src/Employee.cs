using System;
using System.CodeDom.Compiler;
using Welririx.Core;
using Welririx.Core.Attributes;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Business = Welririx.Core.Business;

namespace Welririx.Resources
{
	///<summary>
	/// Business class to represent Resources EMPLOYEE.
	///</summary>
	[GeneratedCode("Contoso Code Generator Rev 8.4.0.0", "8.4.0.0")]
	public class Employee : Business.Component, IEmployee
	{
		///<summary>
		/// Column values of an employee.
		///</summary>
		public class EmployeeData : ComponentData<EmployeeData>
		{
			public string ACTIVE;
			public string EMPID;

			public EmployeeData() : base(2)
			{
			}

			protected override void Copy(EmployeeData from, EmployeeData to)
			{
				to.ACTIVE = from.ACTIVE;
				to.EMPID = from.EMPID;
			}

			public override int GetColumnIndex(string name)
			{
				int index = -1;
				switch (name.ToUpper())
				{
					case "ACTIVE":
						index = 0;
						break;
					case "EMPID":
						index = 1;
						break;
				}
				return index;
			}
		}

		protected static SchemaTable m_SchemaTable;

		private static Object m_SchemaTableSync = new Object();

		private EmployeeData _employeeData = new EmployeeData();

		///<summary>
		/// Default constructor for Employee.
		///</summary>
		public Employee()
		{
			m_sTableName = "EMPLOYEE";
			KeyColumns.Add(new DBRef("EMPLOYEE", "EMPID"));
			SetDefaultValues();
		}

		/// <summary>
		/// A Boolean property to represent the database column ACTIVE.
		/// </summary>
		public virtual bool Active
		{
			get
			{
				if (CanAutoLoad("ACTIVE"))
					LoadByKey();
				return (_employeeData.ACTIVE == "Y");
			}
			set
			{
				if (CanAutoLoad("ACTIVE"))
					LoadByKey();
				if (_employeeData.ACTIVE != (value ? "Y" : "N"))
				{
					_employeeData.SetDirty("ACTIVE");
					_employeeData.ACTIVE = value ? "Y" : "N";
					InternalOnPropertyChanged("ACTIVE", _employeeData.ACTIVE);
				}
				_employeeData.SetNotNull("ACTIVE");
			}
		}

		/// <summary>
		/// A String property to represent the database column EMPID.
		/// <para>Is NOT NULL.</para>
		/// </summary>
		public virtual string EmployeeID
		{
			get { return _employeeData.EMPID; }
			set { SetDataValue("EMPID", value ?? Business.NullDefault.StringDefault); }
		}

		/// <summary>
		/// True while the employee is active
		/// </summary>
		public virtual bool IsEffective
		{
			get { return Active; }
		}

		///<summary>
		///Returns the system license which this component is needed
		///</summary>
		public override string SystemLicense
		{
			get { return ""; }
		}

		[ClientVisibility(ClientVisibility.VisibilityLevel.ConfigurationAccessible)]
		public override IComponentData UnderlyingDataStore { get { return _employeeData; } }

		///<summary>
		///Gets a data value for a specific column of the component based on the column name
		///</summary>
		public override object GetDataValue(string name)
		{
			object oValue = null;
			switch (name.ToUpper())
			{
				case "ACTIVE":
					if (CanAutoLoad(name)) LoadByKey();
					oValue = _employeeData.ACTIVE;
					break;
				case "EMPID":
					oValue = _employeeData.EMPID;
					break;
				default:
					oValue = base.GetDataValue(name);
					break;
			}
			return oValue;
		}

		///<summary>
		///Builds and returns a Schema Table object describing the Employee object and its database mapping.
		///</summary>
		public static Result GetSchemaTable(out SchemaTable oTable)
		{
			Result oResults = Result.Success;
			lock (m_SchemaTableSync)
			{
				if (m_SchemaTable == null)
				{
					oTable = new SchemaTable();
					oTable.Name = "EMPLOYEE";
					oTable.Owner = "Resources";
					oTable.CommonID = "Employee";
					oTable.ProductFamily = "Resources";
					oTable.HasNullRec = true;
					oTable.Moniker = "Welririx.Resources.Employee";
					oTable.TableType = TableType.Table;
					SchemaColumn oColumnACTIVE = new SchemaColumn();
					oColumnACTIVE.Name = "ACTIVE";
					oColumnACTIVE.CommonID = "Active";
					oColumnACTIVE.DataType = "V";
					oColumnACTIVE.ParentObject = oTable;
					oColumnACTIVE.Length = 1;
					oColumnACTIVE.DefaultValue = "Y";
					oTable.Columns.Add("ACTIVE", oColumnACTIVE);
					SchemaColumn oColumnEMPID = new SchemaColumn();
					oColumnEMPID.Name = "EMPID";
					oColumnEMPID.CommonID = "EmployeeID";
					oColumnEMPID.DataType = "V";
					oColumnEMPID.ParentObject = oTable;
					oColumnEMPID.Length = 12;
					oColumnEMPID.DefaultValue = "";
					oColumnEMPID.Key = "PRIMARY";
					oTable.PrimaryKeyColl.Add("EMPID");
					oTable.Columns.Add("EMPID", oColumnEMPID);
					m_SchemaTable = oTable;
				}
			}
			oTable = m_SchemaTable;
			return oResults;
		}

		///<summary>
		///Returns a Schema Table object describing the Employee object and its database mapping.
		///</summary>
		protected override Result GetTheSchemaTable(out SchemaTable oTable)
		{
			return GetSchemaTable(out oTable);
		}

		///<summary>
		///Assigns a data value to a specified column by name.
		///</summary>
		public override Result SetDataValue(string name, object value)
		{
			Result oReturnResult = Result.Success;
			switch (name.ToUpper())
			{
				case "ACTIVE":
					if (CanAutoLoad(name)) LoadByKey();
					if (value is String)
					{
						if ((String)value != _employeeData.ACTIVE)
						{
							_employeeData.SetDirty("ACTIVE");
							_employeeData.ACTIVE = (String)value;
							InternalOnPropertyChanged("ACTIVE", _employeeData.ACTIVE);
						}
						_employeeData.SetNotNull("ACTIVE");
					}
					else
					{
						oReturnResult = new Result(28011, ResultSeverity.Error, LoadLocalString("Component_ErrorInvalidValue", name, "System.String", Convert.ToString(value)));
					}
					break;
				case "EMPID":
					if (value is String)
					{
						if ((String)value != _employeeData.EMPID)
						{
							_employeeData.SetDirty("EMPID");
							IsValid = false;
							IsLoaded = false;
							_employeeData.EMPID = (String)value;
							NotifyParent();
							InternalOnPropertyChanged("EMPID", _employeeData.EMPID);
						}
						if (Business.Component.IsEmptyValue(value))
						{
							_employeeData.SetNull("EMPID");
						}
						else
						{
							_employeeData.SetNotNull("EMPID");
						}
					}
					else
					{
						oReturnResult = new Result(28011, ResultSeverity.Error, LoadLocalString("Component_ErrorInvalidValue", name, "System.String", Convert.ToString(value)));
					}
					break;
				default:
					oReturnResult = base.SetDataValue(name, value);
					break;
			}
			return oReturnResult;
		}

		///<summary>
		///Sets all the default values for this component.
		///</summary>
		public override void SetDefaultValues()
		{
			_employeeData.ACTIVE = "Y";
			_employeeData.EMPID = Business.NullDefault.StringDefault;
			base.SetDefaultValues();
		}
	}
}
