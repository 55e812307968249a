// Stand-in for the controller engineering tool's attribute assembly (namespaces
// Iec61131.Engineering.Prototypes.*), which no registry serves. It holds just what src/ uses,
// written from its callers: the attributes that mark a function block, its inputs and outputs,
// its data types and the methods that the controller's runtime calls.
using System;

namespace Iec61131.Engineering.Prototypes.Types
{
	/// <summary>Marks a class as a function block.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class FunctionBlockAttribute : Attribute
	{
	}
}

namespace Iec61131.Engineering.Prototypes.Variables
{
	/// <summary>Marks a field that the controller writes before each cycle.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class InputAttribute : Attribute
	{
	}

	/// <summary>Marks a field that the controller reads after each cycle.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class OutputAttribute : Attribute
	{
	}
}

namespace Iec61131.Engineering.Prototypes.Methods
{
	/// <summary>Marks the method that the controller calls once, after creating the block.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class InitializationAttribute : Attribute
	{
	}

	/// <summary>Marks the method that the controller calls each cycle.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ExecutionAttribute : Attribute
	{
	}
}

namespace Iec61131.Engineering.Prototypes.Common
{
	/// <summary>The IEC 61131 data types that src/ names.</summary>
	public enum DataType
	{
		BOOL,
		WORD,
		INT,
		REAL
	}

	/// <summary>Gives the IEC 61131 data type of a field.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class DataTypeAttribute : Attribute
	{
		public DataTypeAttribute(DataType dataType)
		{
		}
	}
}

namespace Iec61131.Engineering.Prototypes.Resources
{
}

namespace Iec61131.Engineering.Prototypes.Errors
{
}
