using System;
using System.Collections.Specialized;

namespace Sytavio.RENBETIX.Symbol
{
	/// <summary>
	/// An exported function of the device.
	/// </summary>
	/// <remarks>
	/// The <see cref="Function"/> class associates the metadata of a symbol exported on
	/// the device.
	/// </remarks>
	public class Function
	{
		private string functionName;

		/// <summary>
		/// The name of the function itself.
		/// </summary>
		public string FunctionName
		{
			get { return functionName; }
			set { functionName = value; }
		}
		/// <summary>
		/// Kept separately from the virtual address; nothing here converts one into the other.
		/// </summary>
		private uint physicalAddress;

		/// <summary>
		/// The physical address of the function within the device binary image file.
		/// </summary>
		public uint PhysicalAddress
		{
			get { return physicalAddress; }
			set { physicalAddress = value; }
		}

		/// <summary>
		/// Held as a pointer-sized value; VirtualAddress exposes only its low 32 bits.
		/// </summary>
		private IntPtr virtualAddressPtr;

		/// <summary>
		/// The virtual address of the function.
		/// </summary>
		public IntPtr VirtualAddressPtr
		{
			get { return virtualAddressPtr; }
			set { virtualAddressPtr = value; }
		}

		/// <summary>
		/// The virtual address of the function as an unsigned magnitude.
		/// </summary>
		/// <remarks>
		/// The virtual address is converted from its <see langword="int"/> value.
		/// </remarks>
		public uint VirtualAddress
		{
			// The pointer is narrowed to 32 bits and reinterpreted as unsigned, so an address such
			// as 0x80001000 reads as 2147487744 instead of a negative int; going through long keeps
			// the conversion from throwing on a 64-bit process, and only the low 32 bits are kept.
			get { return unchecked((uint)(long)virtualAddressPtr); }
		}


		private string returnTypeName;

		/// <summary>
		/// The name of the type of the return value.
		/// </summary>
		public string ReturnTypeName
		{
			get { return returnTypeName; }
			set { returnTypeName = value; }
		}

		private Type returnType;

		/// <summary>
		/// The type of the value returned by the function.
		/// </summary>
		public Type ReturnType
		{
			get { return returnType; }
			set { returnType = value; }
		}

		private int parametersNumber;

		/// <summary>
		/// The number of parameters of the function.
		/// </summary>
		/// <remarks>
		/// The number of parameters can be zero for functions that require no parameter.
		/// </remarks>
		public int ParametersNumber
		{
			get { return parametersNumber; }
			set { parametersNumber = value; }
		}

		/// <summary>
		/// Nothing here ties its count to ParametersNumber; whoever fills these collections keeps
		/// them in step.
		/// </summary>
		private StringCollection parameterTypeNames = new StringCollection();

		/// <summary>
		/// The name of the types of the parameters.
		/// </summary>
		public StringCollection ParameterTypeNames
		{
			get { return parameterTypeNames; }
			set { parameterTypeNames = value; }
		}

		/// <summary>
		/// Starts null, unlike the name collections, so readers must handle a missing array before
		/// indexing.
		/// </summary>
		private Type[] parameterTypes;

		/// <summary>
		/// The type of the parameters of the function.
		/// </summary>
		public Type[] ParameterTypes
		{
			get { return parameterTypes; }
			set { parameterTypes = value; }
		}

		/// <summary>
		/// Index i here is meant to describe the same parameter as index i in the type and
		/// specifier collections.
		/// </summary>
		private StringCollection parameterNames = new StringCollection();

		/// <summary>
		/// The name of the parameters.
		/// </summary>
		/// <seealso cref="ParameterSpecifiers"/>
		public StringCollection ParameterNames
		{
			get { return parameterNames; }
			set { parameterNames = value; }
		}

		private StringCollection parameterSpecifiers = new StringCollection();

		/// <summary>
		/// The contents of the parameters information.
		/// </summary>
		public StringCollection ParameterSpecifiers
		{
			get { return parameterSpecifiers; }
			set { parameterSpecifiers = value; }
		}

		private bool skip;

		/// <summary>
		/// Specifies whether the function should be skipped.
		/// </summary>
		public bool Skip
		{
			get { return skip; }
			set { skip = value; }
		}

		/// <summary>
		/// Independent of Skip; both flags may be set on the same function.
		/// </summary>
		private bool external;

		/// <summary>
		/// Specifies whether the function is external.
		/// </summary>
		public bool External
		{
			get { return external; }
			set { external = value; }
		}
	}
}
