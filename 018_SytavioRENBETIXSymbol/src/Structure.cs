using System;
using System.Collections.Specialized;
using System.Diagnostics;

namespace Sytavio.RENBETIX.Symbol
{
	/// <summary>
	/// A structure/union of the device.
	/// </summary>
	/// <remarks>
	/// A structure consists of zero or more variables that can be of different data
	/// types and in turn structures. Union is a special structure in whe all the member
	/// variables share the same memory region.
	/// </remarks>
	[DebuggerDisplay("Name: {structureName} ({size} bytes) - Fields: {fieldsNumber}")]
	public class Structure
	{
		/// <summary>
		/// May be null for typedefs, unions and special declarations.
		/// </summary>
		private string structureName;

		/// <summary>
		/// The name of the structure.
		/// </summary>
		/// <remarks>
		/// A name can be null if the structure is a special declaration, a typedef
		/// or a union.
		/// </remarks>
		public string StructureName
		{
			get { return structureName; }
			set { structureName = value; }
		}

		/// <summary>
		/// Stored on its own, not computed from FieldNames, so it must be kept equal to the lengths
		/// of the per-field collections.
		/// </summary>
		private int fieldsNumber;

		/// <summary>
		/// The number of fields in the structure.
		/// </summary>
		/// <remarks>
		/// A structure can have zero variables, in this case the <see cref="FieldsNumber"/>
		/// is zero.
		/// </remarks>
		public int FieldsNumber
		{
			get { return fieldsNumber; }
			set { fieldsNumber = value; }
		}

		/// <summary>
		/// Field data is spread over parallel collections and arrays, where index i of each
		/// describes the same field.
		/// </summary>
		private StringCollection fieldNames = new StringCollection();

		/// <summary>
		/// A string collection containing all the variable names of the structure's fields.
		/// </summary>
		/// <remarks>
		/// The fields are anonimous if they have name <see langword="null"/> or empty.
		/// </remarks>
		public StringCollection FieldNames
		{
			get { return fieldNames; }
			set { fieldNames = value; }
		}

		private StringCollection fieldTypeNames = new StringCollection();

		/// <summary>
		/// A string collection containing all the type names of the structure's variables.
		/// </summary>
		public StringCollection FieldTypeNames
		{
			get { return fieldTypeNames; }
			set { fieldTypeNames = value; }
		}

		/// <summary>
		/// The per-field arrays start null, while the name collections start empty; check for null
		/// before indexing.
		/// </summary>
		private Type[] fieldTypes;

		/// <summary>
		/// A <see cref="Type"/> array containing all the variable types of the structure's
		/// fields.
		/// </summary>
		/// <remarks>
		/// Unrecognized types may be associated with the <see langword="null"/> variable type.
		/// </remarks>
		public Type[] FieldTypes
		{
			get { return fieldTypes; }
			set { fieldTypes = value; }
		}

		/// <summary>
		/// Offsets are counted from the start of the structure; in a union every field may share
		/// offset zero.
		/// </summary>
		private int[] fieldOffsets;

		/// <summary>
		/// An integer array containing all the variable offsets of the structure's
		/// fields.
		/// </summary>
		public int[] FieldOffsets
		{
			get { return fieldOffsets; }
			set { fieldOffsets = value; }
		}

		/// <summary>
		/// A value of zero marks a scalar field, so FieldArraySizes and FieldArrayItems carry no
		/// array information for it.
		/// </summary>
		private int[] fieldArrayDimensions;

		/// <summary>
		/// An integer array containing all the array dimensions of the structure's fields.
		/// </summary>
		/// <remarks>
		/// Zero dimension of an array indicate a scalar.
		/// </remarks>
		public int[] FieldArrayDimensions
		{
			get { return fieldArrayDimensions; }
			set { fieldArrayDimensions = value; }
		}

		private int[] fieldArraySizes;

		/// <summary>
		/// An integer array containing all the array sizes of the structure's fields.
		/// </summary>
		public int[] FieldArraySizes
		{
			get { return fieldArraySizes; }
			set { fieldArraySizes = value; }
		}

		private int[] fieldArrayItems;

		/// <summary>
		/// An integer array containing all the number of items of the structure's fields.
		/// </summary>
		public int[] FieldArrayItems
		{
			get { return fieldArrayItems; }
			set { fieldArrayItems = value; }
		}

		private bool skip;

		/// <summary>
		/// Specifies whether the structure generation should be skipped.
		/// </summary>
		public bool Skip
		{
			get { return skip; }
			set { skip = value; }
		}

		/// <summary>
		/// Per-field flag, separate from Skip, which covers the whole structure.
		/// </summary>
		private bool[] fieldSkip;

		/// <summary>
		/// Specifies for each field whether the field generation should be skipped.
		/// </summary>
		public bool[] FieldSkip
		{
			get { return fieldSkip; }
			set { fieldSkip = value; }
		}

		/// <summary>
		/// Stored as given, not summed from the fields, since padding and unions make the total
		/// differ from the sum.
		/// </summary>
		private int size;

		/// <summary>
		/// Indicates the size in bytes of the structure.
		/// </summary>
		public int Size
		{
			get { return size; }
			set { size = value; }
		}
	}
}
