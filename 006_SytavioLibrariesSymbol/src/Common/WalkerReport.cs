/*
 * Holds the result of walking a parsed symbol file. It keeps name-keyed tables of types,
 * variables, functions and source files, plus free-form metadata, the file type, endianness and
 * runtime instances.
 */
using System;
using System.Collections.Generic;

using Sytavio.Libraries.Symbol.Common;

using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.Libraries.Symbol.Common
{
	public class WalkerReport
	{
		#region Properties

		public StructUnionLookUpTable GlobalStructUnionLookUpTable = new StructUnionLookUpTable(); // all the structs, unions and typedefs

		/// <summary>
		/// ItemsTable ignores a repeated name, so the first entry added under a name is kept.
		/// </summary>
		public ItemsTable<Variable> GlobalVariables = new ItemsTable<Variable>();

		public ItemsTable<Function> Functions = new ItemsTable<Function>();

		public ItemsTable<SourceFile> SourceFileList = new ItemsTable<SourceFile>();

		public Dictionary<string, string> MetadataCollection = new Dictionary<string, string>();

		public Exception UnexpectedException { get; set; }

		/// <summary>
		/// True until an exception is stored in UnexpectedException.
		/// </summary>
		public bool IsWalkOK 
		{ 
			get 
			{ 
				return (this.UnexpectedException == null); } 
		}

		public SymbolFileType FileType;

		public string Endiannes { get; set; }

		#endregion

		public bool IgnoreCase;
		public List<BaseRuntimeInstance> RuntimeInstances { get; set; }
	}
}
