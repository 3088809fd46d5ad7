/*
 * Represents a fixed-length array instance whose elements are runtime instances created from the
 * array's element definition. Each element is placed at a byte offset found by walking the earlier
 * elements. Items builds all elements once and caches them. WeakItems builds the same layout on
 * every call but holds elements only through weak references, reusing those still alive and
 * recreating collected ones. The array's padded size is read from its last element, and endianness
 * adjustment is handed to each element in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.XYMLibrary.Properties;
namespace Sytavio.XYMLibrary.Runtime {
    public class RuntimeArray : BaseRuntimeUserType {

        #region FIELDS

        /// <summary>
        /// Bounds are copied from the XYMArray at construction and never change, so Length is fixed
        /// for the instance's lifetime.
        /// </summary>
        private readonly long m_lowIndex;
        private readonly long m_highIndex;
        private BaseRuntimeInstance[] m_items;
        private List<WeakReference> m_weakItemList;
        private XYMArray m_xymArray;

        #endregion

        #region PROPERTIES

        public long LowIndex {
            get { return m_lowIndex; }
        }

        public long HighIndex {
            get { return m_highIndex; }
        }

        private BaseRuntimeInstance[] WeakItems {
            get {
                long length = Length;
                BaseRuntimeInstance[] arrayItems = new BaseRuntimeInstance[length];

                if (m_weakItemList == null) {
                    m_weakItemList = new List<WeakReference>();
                }

                // Items are walked in increased order
                BaseRuntimeInstance anItem;
                XYMVariableDefinitionItem itemDefinition = m_xymArray.ElementType.Item;
                long startLocation = 0L;
                for (int i = 0; i < length; i++) {
                    anItem = null;
                    // The weak list grows by one slot per index on first visit. Insert with i
                    // equal to Count appends, so slots stay aligned with element positions.
                    if (m_weakItemList.Count <= i) {
                        m_weakItemList.Insert(i, new WeakReference(null));
                    }
                    else {
                        anItem = m_weakItemList[i].Target as BaseRuntimeInstance;
                    }

                    // Null means either a new slot or a collected element. Both get a fresh
                    // instance at the current offset, which goes back into the same weak slot.
                    if (anItem == null) {
                        anItem = itemDefinition.CreateRealInstance(OwnerDocument, new XYMFakeArrayItem(i, startLocation), OwnerSourceFile, this);
                        m_weakItemList[i].Target = anItem;
                    }
                    arrayItems[i] = anItem;
                    startLocation += anItem.Size + anItem.Padding;
                    // Adds the distance to the next multiple of the element size so the next offset
                    // lands on it. With size 4 and offset 6, it becomes 8. This throws
                    // DivideByZeroException if an element reports size 0.
                    startLocation += (anItem.Size - startLocation % anItem.Size) % anItem.Size;
                }

                return arrayItems;
            }
        }

        public BaseRuntimeInstance[] Items {
            get {
                // Built once on first access; later calls return the same array and elements.
                if (m_items == null) {
                    long length = Length;
                    m_items = new BaseRuntimeInstance[length];

                    // Items are walked in increased order
                    BaseRuntimeInstance anItem;
                    XYMVariableDefinitionItem itemDefinition = m_xymArray.ElementType.Item;
                    long startLocation = 0L;
                    for (int i = 0; i < length; i++) {
                        anItem = itemDefinition.CreateRealInstance(OwnerDocument, new XYMFakeArrayItem(i, startLocation), OwnerSourceFile, this);
                        m_items[i] = anItem;
                        // Offsets advance by size plus padding and then round up. With element
                        // size 2 and padding 1, element 0 sits at 0, the next offset is 3, and
                        // rounding moves it to 4.
                        startLocation += anItem.Size + anItem.Padding;
                        // Same alignment step as WeakItems; both must stay identical so that the two
                        // views agree on element offsets.
                        startLocation += (anItem.Size - startLocation % anItem.Size) % anItem.Size;
                    }
                }

                return m_items;
            }
        }

        public int Length {
            // Bounds 0 and 9 give 10, and bounds 5 and 4 give 0. Convert.ToInt32 throws
            // OverflowException if the difference exceeds the int range.
            get { return Convert.ToInt32(HighIndex - LowIndex + 1); }
        }

        #endregion

        #region CTORS

        internal RuntimeArray(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMArray xymArray)
            : base (ownerDocument, xymInstance, ownerSourceFile, parent, RuntimeEntityType.Array, xymArray) {
            m_xymArray = xymArray;
            m_lowIndex = xymArray.LowIndex;
            m_highIndex = xymArray.HighIndex;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Takes the last element's Location plus Size plus Padding as the total, so the final
        /// element's trailing padding counts. An empty array reports 0. Reading Items here forces
        /// every element to be created.
        /// </summary>
        protected override int GetInstanceSizeWithPadding() {
            int sizeWithPaddingValue = 0;
            if (Items.Length > 0) {
                BaseRuntimeInstance lastItem = Items[Items.Length - 1];
                sizeWithPaddingValue = Convert.ToInt32(lastItem.Location + lastItem.Size + lastItem.Padding);
            }
            return sizeWithPaddingValue;
        }

        protected override string GetTypeName() {
            return Resources.RUNTIME_NAME_ARRAY;
        }

        protected internal override byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation) {
            List<byte> lb = new List<byte>();
            // Each element receives the array's absolute location and adds its own Location to it.
            // The buffers the elements return are concatenated in element order.
            long itemActualLocation = actualLocation + Location;
            foreach (BaseRuntimeInstance item in Items) {
                lb.AddRange(item.CustomAdjustEndiannessForBuffer(buffer, itemActualLocation));
            }
            return lb.ToArray();
        }

        #endregion //METHODS
    }
}
