/*
 * Supplies the size of user-defined types: a size declared by the type definition wins; otherwise
 * the subclass's padded size is used, rounded up to DataStructureAlignment for top-level
 * instances, with the difference stored as Padding. Scalar conversions are refused.
 */
namespace Sytavio.XYMLibrary.Runtime
{
    using System;

    public abstract class BaseRuntimeUserType : BaseRuntimeInstance
    {
        #region Attributes
        private Nullable<Int32> m_size;
        #endregion

        #region Private attribute(s)
        private XYMBaseTypeDefinition _baseTypeDefinition;
        #endregion

        #region Constructor(s)
        protected BaseRuntimeUserType(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, String ownerSourceFile, 
                                      BaseRuntimeInstance parent, RuntimeEntityType entityType, XYMBaseTypeDefinition baseTypeDefinition)
            : base(ownerDocument, xymInstance, ownerSourceFile, parent, entityType)
        {
            _baseTypeDefinition = baseTypeDefinition;
        }
        #endregion

        #region Private method(s)
        /// <summary>
        /// Rounds up to the next multiple of the document alignment: 13 with alignment 8 leaves
        /// rest 5 and becomes 16; 16 stays 16.
        /// </summary>
        private Int32 GetMemoryAlignedInstanceSize(Int32 sizeWithPadding)
        {
            Int32 dataStructureAlignment = OwnerDocument.DataStructureAlignment;
            Int32 aligned = sizeWithPadding;
            Int32 rest = sizeWithPadding % dataStructureAlignment;

            if(rest != 0)
            {
                aligned = sizeWithPadding + (dataStructureAlignment - rest);
            }

            return aligned;
        }
        #endregion

        #region Overriden method(s)
        protected sealed override Int32 GetInstanceSize()
        {
            if(m_size.HasValue == false)
            {
                // Set before computing, so a call that re-enters during the computation gets 0
                // instead of recursing.
                m_size = 0;

                // A declared size is taken as is and Padding is not touched.
                if(_baseTypeDefinition.SizeSpecified)
                {
                    m_size = _baseTypeDefinition.Size;
                }
                else
                {
                    Int32 sizeWithPadding = GetInstanceSizeWithPadding();

                    // Only instances without a parent are rounded; members keep their padded size,
                    // and Padding then records the rounding, 3 in the 13-to-16 case.
                    m_size = (Parent == null) ? GetMemoryAlignedInstanceSize(sizeWithPadding) : sizeWithPadding;
                    Padding = m_size.Value - sizeWithPadding;
                }
            }

            return m_size.Value;
        }

        /// <summary>
        /// Structures and unions hold members rather than one scalar, so both directions of scalar
        /// conversion throw.
        /// </summary>
        protected override Byte[] ConvertToBuffer(Object value, XYMEndianness endianness, Int32 byteSize)
        {
            throw new XYMException("Current type doesn't support scalar value assignments.");
        }

        protected override Object ConvertToValue(Byte[] rawValue, XYMEndianness endianness, Int32 byteSize)
        {
            throw new XYMException("Current type doesn't support scalar value assignments.");
        }
        #endregion

        #region Abstract method(s)
        protected abstract Int32 GetInstanceSizeWithPadding();
        #endregion
    }
}
