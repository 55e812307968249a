// Does the controller's part for one block: creates it, calls its [Initialization] method once, then
// for each line of standard input sets the named [Input] fields, calls its [Execution] method and
// prints the [Output] fields.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AXL_Analog;
using Iec61131.Engineering.Prototypes.Methods;
using Iec61131.Engineering.Prototypes.Types;
using Iec61131.Engineering.Prototypes.Variables;

public static class Program
{
	public static System.Int32 Main(System.String[] args)
	{
		System.String sBlock = args.Length == 1 ? args[0] : "";
		Type tBlock = typeof(AXL_ANALOG_IN_5).Assembly.GetType("AXL_Analog." + sBlock);
		if (tBlock == null || tBlock.GetCustomAttribute<FunctionBlockAttribute>() == null)
		{
			return Fail("unknown block: " + sBlock);
		}
		System.Object fb = Activator.CreateInstance(tBlock);
		FieldInfo[] aInputs = Fields<InputAttribute>(tBlock);
		FieldInfo[] aOutputs = Fields<OutputAttribute>(tBlock);
		MethodInfo mExecution = tBlock.GetMethods().Single(m => m.GetCustomAttribute<ExecutionAttribute>() != null);
		tBlock.GetMethods().Single(m => m.GetCustomAttribute<InitializationAttribute>() != null).Invoke(fb, null);

		System.String sLine;
		while ((sLine = Console.ReadLine()) != null)
		{
			foreach (System.String sPair in sLine.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				System.String[] aPair = sPair.Split('=', 2);
				FieldInfo fInput = aInputs.FirstOrDefault(f => f.Name == aPair[0]);
				if (fInput == null)
				{
					return Fail("unknown input: " + aPair[0]);
				}
				try
				{
					fInput.SetValue(fb, Convert.ChangeType(aPair.Length == 2 ? aPair[1] : "", fInput.FieldType, CultureInfo.InvariantCulture));
				}
				catch (Exception e) when (e is FormatException || e is OverflowException)
				{
					return Fail("cannot read value of " + sPair);
				}
			}
			mExecution.Invoke(fb, null);
			Console.WriteLine(System.String.Join(" ", aOutputs.Select(f => f.Name + "=" + Convert.ToString(f.GetValue(fb), CultureInfo.InvariantCulture))));
		}
		return 0;
	}

	// The fields that carry the attribute, in the order of their declaration.
	private static FieldInfo[] Fields<T>(Type tBlock) where T : Attribute
	{
		return tBlock.GetFields().Where(f => f.GetCustomAttribute<T>() != null).OrderBy(f => f.MetadataToken).ToArray();
	}

	private static System.Int32 Fail(System.String sMessage)
	{
		Console.Error.WriteLine(sMessage);
		return 2;
	}
}
