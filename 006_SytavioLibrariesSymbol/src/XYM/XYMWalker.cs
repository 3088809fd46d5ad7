/*
 * Turns the XYM document produced by the parser into the common symbol model and returns it in a
 * WalkerReport: source files, functions (locals, arguments and a return-type variable), global
 * variables, struct/union lookup tables, metadata, endianness and runtime instances. Type
 * information flows through the overloaded Convert chain (member, simple member, variable
 * definition, definition item), which recurses through pointers, arrays, function pointers and
 * struct/union members. The conversions share walker state: the artificialLineNumber counter, the
 * SelfCrossReference list (reset before each top-level conversion), and
 * IsFunctionLocalMember/CurrentFunction, which choose the lookup table.
 */
namespace Sytavio.Libraries.Symbol.XYM
{
    using System;
    using System.Collections.Generic;
    using Sytavio.XYMLibrary;

    using Sytavio.Libraries.Symbol.Common;

    public class XYMWalker : IWalker
    {
        /// <summary>
        /// Walk fills these public tables and places them in the report. Walk never resets them, so
        /// a second Walk on the same instance starts from the earlier contents.
        /// </summary>
        public Common.StructUnionLookUpTable GlobalStructUnionLookUpTable = new StructUnionLookUpTable();
        public Common.ItemsTable<Variable> GlobalVariables = new ItemsTable<Variable>();
        public Common.ItemsTable<Function> Functions = new ItemsTable<Function>();
        public Common.ItemsTable<SourceFile> SourceFileList = new ItemsTable<SourceFile>();
        /// <summary>
        /// Metadata name to value. When a name appears more than once, the first value is kept.
        /// </summary>
        public Dictionary<string, string> MetadataCollection = new Dictionary<string, string>();

        #region IWalker Members
        private SymbolFileType type;

        /// <summary>
        /// Copied into WalkerReport.FileType. XYMFormatRecognizer.GetWalker sets it to the
        /// requested type.
        /// </summary>
        public Common.SymbolFileType WorkingFormat
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// True only while a function's local variables are converted. It makes struct/union naming
        /// use CurrentFunction's LocalStructUnionLookUpTable. Arguments, return types and globals
        /// go to the global table.
        /// </summary>
        private bool IsFunctionLocalMember = false;

        /// <summary>
        /// Read only while IsFunctionLocalMember is true. Walk sets it before each local variable
        /// and clears it afterwards.
        /// </summary>
        private Common.Function CurrentFunction;

        /// <summary>
        /// Linear search for a source file whose ID exactly equals the given name (case-sensitive
        /// Equals). Entries with a null or empty ID are skipped. Returns null when nothing matches.
        /// </summary>
        private SourceFile FindSourceFile(string fileName)
        {
            foreach (SourceFile source in this.SourceFileList.Items)
            {
                if (!string.IsNullOrEmpty(source.ID) && source.ID.Equals(fileName))
                {
                    return source;
                }
            }
            return null;
        }

        /// <summary>
        /// Named struct/union types already expanded during the current top-level conversion. A
        /// name found here is recorded only by name and not expanded again, which stops recursion
        /// on self-referencing types. Names are never removed, so a second member of the same
        /// struct type is also reduced to a name. Walk must assign a new list before each top-level
        /// Convert.
        /// </summary>
        private List<String> SelfCrossReference;
        /// <summary>
        /// Copies the static flag and name, then continues with the simple-member conversion, which
        /// adds address, type and the fallback name.
        /// </summary>
        private void Convert(XYMMember member, Variable variable, int memberPosition)
        {
            if (member == null)
            {
                return;
            }

            variable.IsStatic = member.IsStatic;
            variable.ID = member.Name;

            Convert( (XYMSimpleMember) member, variable, memberPosition  );
        }
        /// <summary>
        /// Running counter assigned to FileIdLine in conversion order. Walk resets it to 0. Nested
        /// members are numbered before their parent: if the first local is a struct with two
        /// members, the members get 0 and 1 and the local gets 2.
        /// </summary>
        private int artificialLineNumber = 0;
        /// <summary>
        /// When VariableDefinition is null it returns before setting address or name, so the
        /// variable keeps any ID set earlier and gets no "field_" fallback. Otherwise an unnamed
        /// item at position 2 becomes "field_2".
        /// </summary>
        private void Convert(XYMSimpleMember simpleMember, Variable variable, int memberPosition)
        {
            if (simpleMember == null)
            {
                return;
            }

            if (simpleMember.VariableDefinition == null)
            {
                return;
            }

            variable.IsFixedAddr = simpleMember.HasAbsoluteLocation;
            variable.Addr = (int)simpleMember.Location;
            variable.ID = simpleMember.Name;

            Convert(simpleMember.VariableDefinition, variable);
            if (variable.ID == null)
            {
                variable.ID = "field_" + memberPosition.ToString();
            }
        }

        private void Convert(XYMVariableDefinition variableDefinition, Variable variable)
        {
            if (variableDefinition == null)
            {
                return;
            }

            Convert(variableDefinition.Item, variable);
        }

        /// <summary>
        /// Dispatches on the exact runtime type (typeof == GetType), so derived types do not match
        /// these branches. Items of any other type leave the variable unchanged.
        /// </summary>
        private void Convert(XYMVariableDefinitionItem item, Variable variable)
        {
            if (item == null)
            {
                return;
            }

            System.Type actualType =  item.GetType();
            if (typeof(XYMFundamental) == actualType)
            {
                XYMFundamental fundamental = (XYMFundamental)item;
                variable.SetPrimitiveDTModifier(fundamental.TypeName);
                return;
            }
            // Each pointer level adds one to PtrNesting before the pointee is converted. For a
            // pointer to a pointer to a fundamental type, PtrNesting ends at 2.
            if (typeof(XYMPointerTo) == actualType)
            {
                XYMPointerTo pointer = (XYMPointerTo)item;
                variable.PtrNesting++;
                Convert(pointer.Item, variable);
                return;
            }

            if (typeof(XYMUserTypeReference) == actualType)
            {
                XYMUserTypeReference  reference = (XYMUserTypeReference)item;
                if (reference.UserDefinedType == null)
                {
                    return;
                }

                XYMBaseTypeDefinition definition = reference.UserDefinedType;
                System.Type actualDefinitionType = definition.GetType();
                // Function pointer: the return type is converted into this same variable after
                // TransferToInnerFunctionPointer. The return-type and function-pointer flags are
                // set only after that conversion. A null Signature leaves the variable unchanged.
                if (typeof(XYMSubroutine) == actualDefinitionType)
                {
                    XYMSubroutine subroutine = (XYMSubroutine)definition;
                    if (subroutine.Signature == null)
                    {
                        return;
                    }

                    string name = string.IsNullOrEmpty(subroutine.OriginalTypeName) ? subroutine.XymTypeName : subroutine.OriginalTypeName;
                    variable.TransferToInnerFunctionPointer();
                    Convert(subroutine.Signature.ReturnType, variable);
                    variable.SetFuncReturnTypeFlag();
                    variable.SetFuncPtr();
                    return;
                }

                // The element type is converted first, so for an array of arrays the inner
                // dimension is added before the outer one. The size is HighIndex - LowIndex + 1
                // (LowIndex 0, HighIndex 9 gives 10) and is added even when ElementType is null.
                if (typeof(XYMArray) == actualDefinitionType)
                {
                    XYMArray _array = (XYMArray)definition;
                    if (_array.ElementType != null)
                    {
                        Convert(_array.ElementType, variable);
                    }
                    
                    variable.AddArrayDimension((int)(_array.HighIndex - _array.LowIndex + 1) );
                    return;
                }

                // Only exact XYMUnion or XYMStructure types continue. Any other type with members
                // leaves the variable unchanged.
                if (definition is XYMTypeWithMembers)
                {
                    Common.StructUnionDT declaration = Common.StructUnionDT.Undefined;
                    if (typeof(XYMUnion) == actualDefinitionType)
                    {
                        declaration = Common.StructUnionDT.Union;
                    }
                    if (typeof(XYMStructure) == actualDefinitionType)
                    {
                        declaration = Common.StructUnionDT.Struct;
                    }
                    if (declaration.Equals(Common.StructUnionDT.Undefined))
                    {
                        return;
                    }
                    XYMTypeWithMembers structMember = (XYMTypeWithMembers)definition;
                    // Types with an empty OriginalTypeName are never recorded in
                    // SelfCrossReference, so anonymous types are always expanded.
                    if (!string.IsNullOrEmpty(structMember.OriginalTypeName))
                    {
                        if (SelfCrossReference.Contains(structMember.OriginalTypeName))
                        {
                            variable.SetStructUnionDT(declaration, structMember.OriginalTypeName);
                            return; // end of inpinite recursion sequence.
                        }
                        else
                        {
                            SelfCrossReference.Add(structMember.OriginalTypeName);
                        }
                    }

                    // Each member gets its own Variable. Positions count from 0 and feed the
                    // "field_N" fallback name.
                    int memberPosition = 0;
                    foreach (XYMMember member in structMember.MemberCollection)
                    {
                        Variable memberVariable = new Variable();
                        Convert(member, memberVariable, memberPosition++);
                        memberVariable.FileIdLine = artificialLineNumber;
                        artificialLineNumber++;
                        variable.AddMember(memberVariable);
                    }

                    string name = null;
                    // With members, the lookup table's Update supplies the name. Without members,
                    // only the next anonymous name is taken, so later anonymous names stay in
                    // step.
                    if (variable.GetMemberCount() > 0)
                    {
                        if (this.IsFunctionLocalMember)
                        {
                            //update the struct/union in a function-wise lookup table
                            name = this.CurrentFunction.LocalStructUnionLookUpTable.Update(structMember.OriginalTypeName, variable);
                        }
                        else
                        {
                            //update the struct/union in the global lookup table
                            name = this.GlobalStructUnionLookUpTable.Update(structMember.OriginalTypeName, variable);
                        }
                    }
                    else // no members: only take the next anonymous name to preserve the naming scheme
                    {
                        if (this.IsFunctionLocalMember)
                        {
                            name = this.CurrentFunction.LocalStructUnionLookUpTable.GetNextAnonymousName(structMember.OriginalTypeName);
                        }
                        else
                        {
                            name = this.GlobalStructUnionLookUpTable.GetNextAnonymousName(structMember.OriginalTypeName);
                        }
                    }

                    variable.SetStructUnionDT(declaration, name);

                    return;
                }

                // Enums record only their original type name. Enumerator values are not read.
                if (typeof(XYMEnum) == actualDefinitionType)
                {
                    XYMEnum _enum = (XYMEnum)definition;
                    variable.xymSetEnumDT(_enum.OriginalTypeName);
                }
            }
        }

        /// <summary>
        /// Requires parserReport.Tag to hold an XYMDocument; the cast throws otherwise. Source
        /// files are registered first because FindSourceFile looks up instance-group owners in that
        /// list.
        /// </summary>
        public WalkerReport Walk(ParserReport parserReport)
        {
            XYMDocument xymDocument = (XYMDocument)parserReport.Tag;

            WalkerReport report = new WalkerReport();

            artificialLineNumber = 0;

            foreach (XYMSourceFile source in xymDocument.SourceFileCollection)
            {
                this.SourceFileList.Add(new SourceFile() { ID = source.FileName });
            }

            foreach (XYMInstanceGroup instanceGroup in  xymDocument.InstanceGroupCollection)
            {
                foreach (XYMBaseInstanceGroupItem item in instanceGroup.Items)
                {
                    // Exact type match. Instance-group items of other kinds are skipped.
                    if (typeof(XYMFunction) == (item).GetType())
                    {
                        XYMFunction xymFunction = (XYMFunction)item;
                        Common.Function func = new Common.Function();
                        // A function without a Signature is not added to Functions at all.
                        if (xymFunction.Signature != null)
                        {
                            func.AddrStart = (int)(xymFunction.Address );
                            func.AddrEnd = (int)xymFunction.EndAddress ;
                            // Gets null when the owning source file was not listed in the
                            // document.
                            func.SetSourceFile(FindSourceFile(instanceGroup.OwnerSourceFile));

                            int memberPosition = 0;
                            foreach (XYMMember memb in xymFunction.LocalVariableCollection)
                            {
                                Variable localVariable = new Variable();

                                // loop identifiaction support:
                                this.IsFunctionLocalMember = true;
                                this.CurrentFunction = func;
                                this.SelfCrossReference = new List<string>();

                                Convert(memb, localVariable, memberPosition++);

                                // Cleared after each local so that argument and return-type
                                // conversions use the global table.
                                this.IsFunctionLocalMember = false;
                                this.CurrentFunction = null;

                                localVariable.FileIdLine = artificialLineNumber;
                                artificialLineNumber++;
                                func.AddMember(localVariable);
                            }

                            // Positions restart at 0 for arguments, so an unnamed local and an
                            // unnamed argument can both become "field_0".
                            memberPosition = 0;
                            foreach (XYMSimpleMember arg in xymFunction.Signature.ArgumentCollection)
                            {
                                Variable argumentVariable = new Variable();
                                // loop identifiaction support:
                                this.SelfCrossReference = new List<string>();

                                Convert(arg, argumentVariable, memberPosition++);
                                argumentVariable.FileIdLine = artificialLineNumber;
                                artificialLineNumber++;
                                argumentVariable.SetAsArgument();
                                func.AddMember(argumentVariable);
                            }

                            // A variable holding the function name and return type
                            Variable commentVariable = new Variable();
                            // The return-type variable carries the function's name as its ID and
                            // becomes the function's data type through SetDT.
                            commentVariable.SetFuncReturnTypeFlag();
                            commentVariable.ID = xymFunction.Name;
                            // loop identification support:
                            this.SelfCrossReference = new List<string>();
                            Convert(xymFunction.Signature.ReturnType, commentVariable);
                            commentVariable.FileIdLine = artificialLineNumber;
                            artificialLineNumber++;
                            func.SetDT(commentVariable);
                            this.Functions.Add(func);
                        }
                    }

                    if (typeof(XYMVariable) == (item).GetType())
                    {
                        XYMVariable xymVariable = (XYMVariable)item;
                        Variable var = new Variable();
                        var.SetSourceFile(FindSourceFile(instanceGroup.OwnerSourceFile));
                        var.ID = item.Name;
                        // Globals are always marked as fixed-address. Their Address is cast to int
                        // like other addresses.
                        var.IsFixedAddr = true;
                        var.IsStatic = item.IsStatic;
                        var.Addr = (int)item.Address;
                        // loop identification support.
                        this.SelfCrossReference = new List<string>();
                        Convert(xymVariable.VariableDefinition, var);
                        var.FileIdLine = artificialLineNumber;
                        artificialLineNumber++;
                        this.GlobalVariables.Add(var);
                    }
                }
            }

            // Duplicate metadata names are skipped, so the first occurrence wins, including names
            // kept from an earlier Walk.
            foreach (XYMXmlMetadataItem item in xymDocument.Metadata.XmlMetadata.XmlMetadataItemCollection)
            {
                if (!MetadataCollection.ContainsKey(item.Name))
                {
                    MetadataCollection.Add(item.Name, item.Value);
                }
            }

            this.Endiannes = xymDocument.Endianness.ToString();

            report.SourceFileList = this.SourceFileList;
            report.GlobalVariables = this.GlobalVariables;
            report.Functions = this.Functions;
            report.GlobalStructUnionLookUpTable = this.GlobalStructUnionLookUpTable;
            
            // Runtime instances are created from the document after all conversion and copied into
            // a new list for the report.
            XYMLibrary.RuntimeInstanceCreationResult runtimeInstanceCreationResult = xymDocument.CreateRuntimeInstances();
            List<XYMLibrary.Runtime.BaseRuntimeInstance> runtimeInstances = new List<Sytavio.XYMLibrary.Runtime.BaseRuntimeInstance>(
                                                                                                                    runtimeInstanceCreationResult.GetRuntimeInstances() );
            report.RuntimeInstances = runtimeInstances;
            report.MetadataCollection = this.MetadataCollection;
            report.Endiannes = this.Endiannes;
            report.FileType = this.WorkingFormat;
            // No exception is caught in Walk. Failures propagate to the caller instead of being
            // stored here.
            report.UnexpectedException = null;
            return report;
        }
        #endregion

        #region IWalker Members


        /// <summary>
        /// Set on each Walk from the text of the document's Endianness value.
        /// </summary>
        public string Endiannes { get; set; }

        #endregion
    }
}
