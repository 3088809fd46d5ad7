/*
 * Builds the runtime member instances of a structure or union and gives each one its padding from
 * the type's member layout. Members creates all members once and caches them, while WeakMembers
 * builds the same array through weak references, recreating members that were collected. Both pad
 * structure members up to the next member's location and pad the last member to the largest member
 * alignment unless the remainder reaches the document's DataStructureAlignment. They then store
 * that alignment for enclosing types to read.
 */
namespace Sytavio.XYMLibrary.Runtime
{
    using System;
    using System.Collections.Generic;

    public abstract class BaseRuntimeTypeWithMembers : BaseRuntimeUserType
    {
        #region Attributes
        private BaseRuntimeInstance[] m_members;
        private List<WeakReference> m_weakMemberList;
        private XYMTypeWithMembers m_typeWithMembers;
        /// <summary>
        /// Largest alignment among this type's members, set when the last member is laid out and 0
        /// before that; an enclosing type uses it instead of this type's raw size as its alignment.
        /// </summary>
        private Int32 m_biggestFoundamentalSizeMember;
        #endregion

        #region Private property(ies)
        /// <summary>
        /// Members may have been collected between calls; alignment and padding are gathered only
        /// from the members recreated in this pass, and members still alive are reused as they
        /// stand.
        /// </summary>
        private BaseRuntimeInstance[] WeakMembers
        {
            get 
            {
                Int32 i;
                Int32 memberCount = Count;
                BaseRuntimeInstance[] objects = new BaseRuntimeInstance[memberCount];

                if(m_weakMemberList == null)
                {
                    m_weakMemberList = new List<WeakReference>();
                }

                BaseRuntimeInstance instance;
                Int32 totalAlignment = 0;
                Int32 alignment = 0;
                Int32 dataStructureAlignment = OwnerDocument.DataStructureAlignment;

                for(i = 0; i < memberCount; i++)
                {
                    instance = null;

                    // A slot seen for the first time gets an empty reference, so its instance is
                    // created below.
                    if(m_weakMemberList.Count <= i)
                    {
                        m_weakMemberList.Insert(i, new WeakReference(null));
                    }
                    else
                    {
                        instance = m_weakMemberList[i].Target as BaseRuntimeInstance;
                    }

                    if(instance == null)
                    {
                        instance = m_typeWithMembers.MemberCollection[i].CreateRealInstance(OwnerDocument, OwnerSourceFile, this);
                        alignment = instance.RawSize;

                        BaseRuntimeTypeWithMembers compositeType = instance as BaseRuntimeTypeWithMembers;

                        if(compositeType != null)
                        {
                            alignment = compositeType.m_biggestFoundamentalSizeMember;
                        }

                        if(totalAlignment < alignment)
                        {
                            totalAlignment = alignment;
                        }

                        if(i < memberCount - 1)
                        {
                            if(EntityType == RuntimeEntityType.Structure)
                            {
                                instance.Padding = Convert.ToInt32(m_typeWithMembers.MemberCollection[i + 1].Location - (instance.Location + instance.RawSize));
                            }
                        }
                        else
                        {
                            Int32 offset = -1;

                            if(EntityType == RuntimeEntityType.Structure)
                            {
                                offset = Convert.ToInt32(instance.Location + instance.RawSize);
                            }
                            else if(EntityType == RuntimeEntityType.Union)
                            {
                                offset = totalAlignment;
                            }
                            else
                            {
                                throw new XYMException("Invalid runtime type with members.");
                            }

                            Int32 rest = offset % totalAlignment;

                            if(rest >= dataStructureAlignment)
                            {
                                rest = 0;
                            }

                            if(rest == 0)
                            {
                                instance.Padding = rest;
                            }
                            else
                            {
                                instance.Padding = totalAlignment - rest;
                            }

                            m_biggestFoundamentalSizeMember = totalAlignment;

                            if(EntityType == RuntimeEntityType.Union)
                            {
                                for(Int32 j = 0; j < memberCount - 1; j++)
                                {
                                    objects[j].Padding = totalAlignment - objects[j].RawSize;
                                }
                            }
                        }

                        // The new instance is held only weakly here; the returned array holds the
                        // strong references.
                        m_weakMemberList[i].Target = instance;
                    }

                    objects[i] = instance;
                }

                return objects;
            }
        }
        #endregion

        #region Public property(ies)
        /// <summary>
        /// Built on first access and cached; a type with no members gives an empty array.
        /// </summary>
        public BaseRuntimeInstance[] Members
        {
            get 
            {
                if(m_members == null)
                {
                    Int32 i;
                    Int32 memberCount = Count;

                    m_members = new BaseRuntimeInstance[memberCount];

                    Int32 totalAlignment = 0;
                    BaseRuntimeInstance instance;
                    Int32 alignment = 0;
                    Int32 dataStructureAlignment = OwnerDocument.DataStructureAlignment;

                    for(i = 0; i < memberCount; i++)
                    {
                        instance = m_typeWithMembers.MemberCollection[i].CreateRealInstance(OwnerDocument, OwnerSourceFile, this);
                        alignment = instance.RawSize;

                        // A nested structure or union contributes its stored biggest member
                        // alignment rather than its raw size, which is 0 if that child has not
                        // laid out its members yet.
                        BaseRuntimeTypeWithMembers compositeType = instance as BaseRuntimeTypeWithMembers;

                        if(compositeType != null)
                        {
                            alignment = compositeType.m_biggestFoundamentalSizeMember;
                        }

                        if(totalAlignment < alignment)
                        {
                            totalAlignment = alignment;
                        }

                        // Structure members other than the last are padded to where the next
                        // member starts: a 1-byte member at 4 followed by one at 8 gets padding 3.
                        // Union members wait for the final step.
                        if(i < memberCount - 1)
                        {
                            if(EntityType == RuntimeEntityType.Structure)
                            {
                                instance.Padding = Convert.ToInt32(m_typeWithMembers.MemberCollection[i + 1].Location - (instance.Location + instance.RawSize));
                            }
                        }
                        else
                        {
                            // A structure measures the offset just past the last member, while a
                            // union uses totalAlignment itself, so a union's remainder is always
                            // 0.
                            Int32 offset = -1;

                            if(EntityType == RuntimeEntityType.Structure)
                            {
                                offset = Convert.ToInt32(instance.Location + instance.RawSize);
                            }
                            else if(EntityType == RuntimeEntityType.Union)
                            {
                                offset = totalAlignment;
                            }
                            else
                            {
                                throw new XYMException("Invalid runtime type with members.");
                            }

                            // Example: an Int32 at 0 and a byte at 4 give totalAlignment 4, offset
                            // 5 and rest 1; with DataStructureAlignment 8 the byte gets padding 3,
                            // with DataStructureAlignment 1 the rest resets to 0 and no padding is
                            // added.
                            Int32 rest = offset % totalAlignment;

                            if(rest >= dataStructureAlignment)
                            {
                                rest = 0;
                            }

                            if(rest == 0)
                            {
                                instance.Padding = rest;
                            }
                            else
                            {
                                instance.Padding = totalAlignment - rest;
                            }

                            m_biggestFoundamentalSizeMember = totalAlignment;

                            // Each union member before the last is padded out to the largest
                            // alignment, so a 2-byte member beside a 4-byte one gets padding 2.
                            if(EntityType == RuntimeEntityType.Union)
                            {
                                for(Int32 j = 0; j < memberCount - 1; j++)
                                {
                                    m_members[j].Padding = totalAlignment - m_members[j].RawSize;
                                }
                            }
                        }

                        m_members[i] = instance;
                    }
                }

                return m_members;
            }
        }

        public Int32 Count
        {
            get
            {
                return m_typeWithMembers.MemberCollection.Count;
            }
        }
        #endregion

        #region Constructor(s)
        protected BaseRuntimeTypeWithMembers(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, String ownerSourceFile, 
                                             BaseRuntimeInstance parent, RuntimeEntityType entityType, XYMTypeWithMembers typeWithMembers)
            : base(ownerDocument, xymInstance, ownerSourceFile, parent, entityType, typeWithMembers)
        {
            m_typeWithMembers = typeWithMembers;
        }
        #endregion

        #region Overriden method(s)
        /// <summary>
        /// Anonymous types fall back to &lt;struct&gt; or &lt;union&gt;; for other entity types an
        /// empty or null name is returned unchanged.
        /// </summary>
        protected override String GetTypeName()
        {
            String originalTypeName = m_typeWithMembers.OriginalTypeName;

            if(String.IsNullOrEmpty(originalTypeName))
            {
                if(EntityType == RuntimeEntityType.Structure)
                {
                    originalTypeName = "<struct>";
                }
                else if(EntityType == RuntimeEntityType.Union)
                {
                    originalTypeName = "<union>";
                }
            }

            return originalTypeName;
        }
        #endregion
    }
}
