/*
 * Holds references to firmware meta-properties, keyed by the referenced id, and applies them to a
 * runtime instance. Process first calls DetectDataContext, which walks the referenced simple
 * properties in order and narrows the starting instance step by step: a path selects a member, a
 * mask carves a bit field out of a fundamental, an index selects an array element, and a target
 * leaves it as is. On success every reference is then processed against the narrowed context. On
 * the first error the message is added to the data context's metadata and nothing is processed.
 * Both methods read the owning document's FwMetaPropertyCollection.
 */
using Sytavio.XYMLibrary.Collections;
using Sytavio.XYMLibrary.Runtime;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Classe que representa uma coleção de referências a metapropriedades.
	/// </summary>
	[Serializable]
	public class XYMFwMetaPropertyRefCollection : XYMKeyBaseCollection<int, XYMFwMetaPropertyRef>
	{
		#region Métodos Privados Estáticos

		/// <summary>
		/// Returns the narrowed context, or null after an error. The check at the top of the loop
		/// stops at the first failure so later references cannot overwrite its message.
		/// </summary>
		private IDataContext DetectDataContext(IDataContext dataContext, ref BaseRuntimeInstance lastInstance)
		{
			IDataContext detectedRuntimeInstance = dataContext;
			string error = null;
			XYMFwMetaPropertyCollection fwMetaPropertyCollection = OwnerDocument.Metadata.FwMetadata.FwMetaPropertyCollection;

			// Navigation works on a local copy so the caller's lastInstance only changes when
			// every step succeeds.
			BaseRuntimeInstance internalLastInstance = lastInstance;

			foreach (XYMFwMetaPropertyRef propertyRef in this)
			{
				if (error != null)
				{
					break;
				}

				// References whose property is not an XYMFwMetaSimpleProperty are skipped during
				// navigation but are still processed later in Process.
				XYMFwMetaSimpleProperty instanceProperty = fwMetaPropertyCollection.GetItem(propertyRef.IdReference) as XYMFwMetaSimpleProperty;
				if (instanceProperty != null)
				{
					// if the property type is not a simple one, we have no names to use
					string propertyName = instanceProperty.Name;

					if (propertyName == RuntimeMetadata.TARGET)
					{
						// the target itself requires no navigation
					}
					else if (propertyName == RuntimeMetadata.PATH)
					{
						// A path applied to an instance without members is ignored, and navigation
						// continues from the same instance.
						BaseRuntimeTypeWithMembers runtimeInstanceWithMembers = internalLastInstance as BaseRuntimeTypeWithMembers;
						if (runtimeInstanceWithMembers != null)
						{
							BaseRuntimeInstance foundInstance = null;
							string hint = null;
							try
							{
								// check if there is some member with the defined path name
								foundInstance = ResolvePathForTypeWithMemebers(runtimeInstanceWithMembers, instanceProperty.Value);
							}
							catch (Exception e)
							{
								// An exception from the search becomes a hint in parentheses after
								// the main message, e.g. "'x' is not a valid path for 'y'
								// instance. (Found an anonymous member...)".
								hint = e.Message;
								foundInstance = null;
							}

							if (foundInstance == null)
							{
								error = string.Format(CultureInfo.CurrentCulture, "'{0}' is not a valid path for '{1}' instance.", instanceProperty.Value, internalLastInstance.FullName);

								if (hint != null)
								{
									error = string.Format("{0} ({1})", error, hint);
								}
							}
							else
							{
								detectedRuntimeInstance = internalLastInstance = foundInstance;
							}
						}
					}
					else if (propertyName == RuntimeMetadata.MASK)
					{
						uint uintValue = 0;
						// Parsing uses the default number style, so "255" is accepted while "0xFF"
						// falls into the invalid numeric value error.
						if (uint.TryParse(instanceProperty.Value, out uintValue))
						{
							int bitToShiftValue;
							int bitsToRead;

							if (RuntimeBitField.TryDecodingMask(uintValue, internalLastInstance.Size, out bitToShiftValue, out bitsToRead, out error))
							{
								detectedRuntimeInstance = CreateFirmwareMetaBitField(internalLastInstance, instanceProperty.Name, bitToShiftValue, bitsToRead);

								// When the current instance is not a RuntimeFundamental,
								// CreateFirmwareMetaBitField returns null, which is recorded as an error.
								if (detectedRuntimeInstance != null)
								{
									internalLastInstance = detectedRuntimeInstance as BaseRuntimeInstance;
								}
								else
								{
									error = "A mask can only be applied to a fundamental type instance.";
								}
							}
						}
						else
						{
							error = string.Format(CultureInfo.CurrentCulture, "An invalid numeric value ({0}) has been specified as mask.", instanceProperty.Value);
						}

						// Errors from parsing, from TryDecodingMask, or from a non-fundamental
						// target all get the same prefix naming the variable.
						if (error != null)
						{
							error = string.Format(CultureInfo.CurrentCulture, "Invalid mask definition for '{0}' variable. ", internalLastInstance.FullName) + error;
						}
					}
					else if (propertyName == RuntimeMetadata.INDEX)
					{
						RuntimeArray runtimeArrayInstance = internalLastInstance as RuntimeArray;
						if (runtimeArrayInstance != null)
						{
							// A non-numeric value makes Convert.ToInt32 throw, and that exception
							// leaves this method.
							int index = Convert.ToInt32(instanceProperty.Value, CultureInfo.InvariantCulture);

							// The index is zero-based into Items whatever LowIndex is: with four
							// items, 0 to 3 are accepted, and 4 or -1 produce an error that shows
							// the LowIndex and HighIndex range.
							if (index >= 0 && (runtimeArrayInstance.Items.Length > index))
							{
								detectedRuntimeInstance = internalLastInstance = runtimeArrayInstance.Items[index];
							}
							else
							{
								error = string.Format(CultureInfo.CurrentCulture, "'{0}' is not a valid index for array '{1}' with range [{2}, {3}].", index, runtimeArrayInstance.FullName, runtimeArrayInstance.LowIndex, runtimeArrayInstance.HighIndex);
							}
						}
						else
						{
							error = string.Format("It is expected an array definition for the index firmware metadata property (id = {0}, name = {1}, value = {2}", instanceProperty.Id, instanceProperty.Name, instanceProperty.Value);
						}
					}
				}
			}

			if (error == null)
			{
				lastInstance = internalLastInstance;
			}
			else
			{
				dataContext.Metadata.AddError(error);
				detectedRuntimeInstance = null; // action finished with error, nothing to do for description
			}

			return detectedRuntimeInstance;
		}

		/// <summary>
		/// Breadth-first search: a member named pathValue is found at the shallowest level first,
		/// and members with an empty name are queued so that their own members can be reached as if
		/// they were direct members. Returns null when nothing matches.
		/// </summary>
		private static BaseRuntimeInstance ResolvePathForTypeWithMemebers(BaseRuntimeTypeWithMembers instance, string pathValue)
		{
			// BFS

			BaseRuntimeInstance resolvedInstance = null;

			if (instance != null)
			{
				Queue<BaseRuntimeTypeWithMembers> queue = new Queue<BaseRuntimeTypeWithMembers>();
				queue.Enqueue(instance);

				while (resolvedInstance == null && queue.Count > 0)
				{
					BaseRuntimeTypeWithMembers typeInstance = queue.Dequeue();
					foreach (BaseRuntimeInstance member in typeInstance.Members)
					{
						if (member.Name == pathValue)
						{
							resolvedInstance = member;
							break;
						}
						else if (member.Name == string.Empty)
						{
							BaseRuntimeTypeWithMembers memberAsTypeWithMembers = member as BaseRuntimeTypeWithMembers;
							if (memberAsTypeWithMembers != null)
							{
								queue.Enqueue(memberAsTypeWithMembers);
							}
							else
							{
								// An anonymous member that cannot be searched aborts the whole
								// lookup; DetectDataContext reports the message as a hint.
								throw new XYMException("Found an anonymous member that is not a type with members instance.");
							}
						}
					}
				}
			}

			return resolvedInstance;
		}

		/// <summary>
		/// Returns null when the instance is not a RuntimeFundamental; the caller reports that as a
		/// mask error.
		/// </summary>
		private static IDataContext CreateFirmwareMetaBitField(BaseRuntimeInstance runtimeInstance, string fwMetaSimplePropertyName, int bitOffset, int bitSize)
		{
			IDataContext detectedRuntimeInstance = null;

			RuntimeFundamental runtimeFundamentalInstance = runtimeInstance as RuntimeFundamental;
			if (runtimeFundamentalInstance != null)
			{
				detectedRuntimeInstance = runtimeFundamentalInstance.AddFwMetadataBitField(bitOffset, bitSize);
			}

			return detectedRuntimeInstance;
		}

		#endregion

		#region Métodos Internos

		internal void Process(IDataContext dataContext, BaseRuntimeInstance lastInstance, bool arePropertiesToCollect, string collectablePropertyName)
		{
			XYMFwMetaPropertyCollection firmwareMetaPropertyCollection = OwnerDocument.Metadata.FwMetadata.FwMetaPropertyCollection;

			// Navigation must run before processing so that every property acts on the narrowed
			// instance and lastInstance.
			dataContext = DetectDataContext(dataContext, ref lastInstance);

			if (dataContext != null)
			{
				foreach (XYMFwMetaPropertyRef propertyRef in this)
				{
					XYMFwBaseMetaProperty firmwareMetaProperty = firmwareMetaPropertyCollection.GetItem(propertyRef.IdReference);
					// Each reference, including those used for navigation, is passed to its
					// property's Process with the narrowed context.
					firmwareMetaProperty.Process(dataContext, lastInstance, arePropertiesToCollect, collectablePropertyName);
				}
			}
		}

		#endregion

		#region XYMKeyBaseCollection Members

		/// <summary>
		/// Returns the item Id
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected override int GetKeyValue(XYMFwMetaPropertyRef item)
		{
			return item.IdReference;
		}

		/// <summary>
		/// Determines whether the item is complete.
		/// </summary>
		/// <param name="item"></param>
		/// <returns>True if item is complete</returns>
		protected override bool IsComplete(XYMFwMetaPropertyRef item)
		{
			// An item counts as complete once its id reference has been set; IdReference is the
			// key used for lookups.
			return item.IsIdRefInitialized;
		}

		/// <summary>
		/// Determines whether the item is the with the specified id.
		/// </summary>
		/// <param name="incompleteItem"></param>
		/// <param name="candidateKey"></param>
		/// <returns></returns>
		protected override bool IsItemDescribedByKey(XYMFwMetaPropertyRef incompleteItem, int candidateKey)
		{
			return GetKeyValue(incompleteItem) == candidateKey;
		}

		#endregion
	}
}
