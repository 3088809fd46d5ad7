/*
 * Keeps two process-wide remote control item collections, Static and Dynamic, each named after its
 * RCICollectionType. The get method picks one by reference type, and the lookup helpers scan a
 * collection for the first item whose board and id both match. GetValue falls back to 0 when no
 * item is found. The overload without a collection searches the static collection before the
 * dynamic one.
 */
using Soldenix.Wg.Lpd.Daas;
using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	using BoardId = IHostInterface.BoardId;
	using I = IHostInterface;
	using RT = IHostInterface.ReferenceType;

	public static class RCICollection
	{
		/// <summary>
		/// These static fields are shared by all callers and are created once, when the class is
		/// first used.
		/// </summary>
		public static RciCollection StaticCollection = new RciCollection(RCICollectionType.Static.ToString());
		public static RciCollection DynamicCollection = new RciCollection(RCICollectionType.Dynamic.ToString());

		public static RciCollection get(RT Type)
		{ 
			switch (Type)
			{
				case RT.HMI_CONTROL:
				case RT.HMI_DISPLAY_OUT:
				case RT.HMI_DISPLAY_IN:
				case RT.SERVICE_MODE_HMI:
					return StaticCollection;

				case RT.MOTHER_BOARD_CONTROL:
				case RT.SERVICE_MODE_MB:
					return DynamicCollection;

				default:
					// Reference types outside the six listed cases throw a bare Exception with no
					// message.
					throw new Exception();
			}
		} 

		public static int GetValue(this RciCollection collection, string id, BoardId? board)
		{ 
			// A 0 is returned both for a missing item and for an item whose value is 0; call
			// GetRciItem to tell the two apart.
			int value = 0;
			RemoteControlItem rci = null;

			if ((rci = GetRciItem(collection, id, board)) != null)
            {
                value = rci.Value;
            }

			return value;
		} 

		public static RemoteControlItem GetRciItem(this RciCollection collection, string id, BoardId? board)
		{
			RemoteControlItem rci = null;

            foreach (RemoteControlItem item in collection)
            {
                // Both conditions must hold. Because board is compared as a nullable, a null board
                // matches only items whose BoardId is also null.
                if (item.BoardId == board && item.Id == id)
                {
                    // The loop stops at the first match, so if several items share a board and id,
                    // the later ones are never returned.
                    rci = item;
                    break;
                }
            }
			
			return rci;
		}

        /// <summary>
        /// Returns the RCI item according to its ID and BOARD
        /// </summary>
        public static RemoteControlItem GetRciItem(string id, BoardId? board)
        {
            RemoteControlItem rci = null;

            // An item found in the static collection hides one with the same id and board in the
            // dynamic collection. Null comes back only when neither collection has a match.
            if ((rci = GetRciItem(StaticCollection, id, board)) != null)
            {
                return rci;
            }
            else
            {
                return GetRciItem(DynamicCollection, id, board);
            }
        }
	}
}
