/*
 * Copies programming settings from an SDF manager onto a settings object through reflection-based
 * property setters. Map optionally writes the erase flag first, then picks one of two paths: when
 * Info.HasMatchingSettings returns true for the first interface's Algorithm, the interface's
 * CustomSettings strings are parsed into ISettings properties; otherwise a fixed set of legacy
 * fields is copied by property name. Memory areas are written last, so a Firmware_MemoryMaps value
 * set by either path is replaced whenever any region exists. Every path reads Interfaces[0], so at
 * least one interface must be present.
 */
namespace Sytavio.Bridge.ServiceData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    using Sytavio.Bridge.Utilities;
    using Sytavio.MIT.Components.DynamicLoading;
    using Sytavio.MIT.Interfaces;
    using Sytavio.MIT.Interfaces.Utilities;

    public class SDFSettingsMapper : ISDFSettingsMapper
    {
        /// <summary>
        /// Turns each custom setting string into a value of the target property's type; it comes
        /// only from the constructor.
        /// </summary>
        private IArgumentsParser parser;

        public SDFSettingsMapper(IArgumentsParser parser)
        {
            this.parser = parser;
        }

        /// <summary>
        /// A null eraseBeforeProgramming leaves General_EraseMapsBeforeProgramming as it was on the
        /// settings object.
        /// </summary>
        public void Map(SDFManager sdfManager, bool? eraseBeforeProgramming, object settings)
        {
            IMethodCaller caller = new MethodCaller();
            if (eraseBeforeProgramming.HasValue) caller.SetProperty(settings, "General_EraseMapsBeforeProgramming", eraseBeforeProgramming.Value);
            
            if (LegacySettings(sdfManager))
            {
                MapLegacySettings(sdfManager, settings, caller);
            }
            else
            {
                MapSettings(sdfManager, settings, caller);
            }

            SetMemoryAreas(sdfManager, settings, caller);
        }

        private void MapSettings(SDFManager sdf_manager, object settings, IMethodCaller caller)
        {
            // A null dictionary skips the custom mapping entirely, while an empty one simply
            // writes nothing.
            Dictionary<string, string> keys = sdf_manager.Interfaces[0].CustomSettings;
            if (keys != null)
            {
                Type settings_type = typeof(ISettings);
                foreach (string key in keys.Keys)
                {
                    // The property is looked up on the ISettings interface, not on the runtime
                    // type of settings. A key with no public property of that name makes
                    // GetProperty return null, and the next line then throws.
                    PropertyInfo property = settings_type.GetProperty(key);
                    // The parser receives the target type and the raw text, for example a bool
                    // property with the text "true".
                    object value = parser.Parse(property.PropertyType, keys[key]);
                    property.SetValue(settings, value, null);
                }
            }            
        }

        /// <summary>
        /// Copies fields from MitSimpleOptions of the first interface, and page data from Maps[0],
        /// so this path also needs at least one map.
        /// </summary>
        private static void MapLegacySettings(SDFManager sdf_manager, object settings, IMethodCaller caller)
        {
            caller.SetProperty(settings, "BootActivation_RequestPeriod", sdf_manager.Interfaces[0].MitSimpleOptions.ui16BootActivationRequestPeriod);
            caller.SetProperty(settings, "BootActivation_NoAnswerAttempts", sdf_manager.Interfaces[0].MitSimpleOptions.ui8NoAnswerAttempts);
            caller.SetProperty(settings, "BootActivation_Timeout", sdf_manager.Interfaces[0].MitSimpleOptions.ui16Timeout);
            caller.SetProperty(settings, "BootActivation_SuppressBusEcho", sdf_manager.Interfaces[0].MitSimpleOptions.bSuppressBusEcho);
            caller.SetProperty(settings, "BootActivation_ForceBootCode", sdf_manager.Interfaces[0].MitSimpleOptions.ui8ForceBootCode);
            caller.SetProperty(settings, "BootActivation_AnswerTimeout", sdf_manager.Interfaces[0].MitSimpleOptions.ui16ForceBootAnswerTimeout);
            caller.SetProperty(settings, "BootActivation_ForceBootAttempts", sdf_manager.Interfaces[0].MitSimpleOptions.ui8ForceBootAttempts);

            caller.SetProperty(settings, "BurstProgramming_BaudRate", sdf_manager.Interfaces[0].MitSimpleOptions.ui32BurstProgrammingBaudRate);
            caller.SetProperty(settings, "BurstProgramming_EnableVerify", sdf_manager.Interfaces[0].MitSimpleOptions.bEnableVerify);
            caller.SetProperty(settings, "BurstProgramming_DefaultPacketAndPaddingSize", sdf_manager.Interfaces[0].MitSimpleOptions.ui32DefaultPacketAndPaddingSize);
            caller.SetProperty(settings, "BurstProgramming_PaddingCharacter", sdf_manager.Interfaces[0].MitSimpleOptions.ui8PaddingCharacter);
            caller.SetProperty(settings, "BurstProgramming_DegeneratePacketCharacter", sdf_manager.Interfaces[0].MitSimpleOptions.ui8DegeneratePacketCharacter);
            caller.SetProperty(settings, "BurstProgramming_EndOfBurstCharacter", sdf_manager.Interfaces[0].MitSimpleOptions.ui8EndOfBurstCharacter);
            caller.SetProperty(settings, "BurstProgramming_EndOfStreamCharacter", sdf_manager.Interfaces[0].MitSimpleOptions.ui8EndOfStreamCharacter);
            caller.SetProperty(settings, "BurstProgramming_ByteTimeMargin", sdf_manager.Interfaces[0].MitSimpleOptions.ui32ByteTimeMargin);

            caller.SetProperty(settings, "Mcu_CommunicationBufferSize", sdf_manager.Interfaces[0].MitSimpleOptions.ui32CommunicationBufferSize);
            // Integer division of page size by page rows, for example 1024 / 8 gives 128 bytes per
            // row; zero page rows throws DivideByZeroException.
            caller.SetProperty(settings, "Mcu_MemoryBytesPerRow", sdf_manager.Maps[0].ui32PageSize / sdf_manager.Maps[0].ui16PageRows);
            caller.SetProperty(settings, "Mcu_MemoryFirstAddress", sdf_manager.Maps[0].ui32BaseAddress);

            caller.SetProperty(settings, "Mcu_BaudParameter", sdf_manager.Interfaces[0].MitSimpleOptions.ui32BaudParameter);
            caller.SetProperty(settings, "Mcu_PluginPointer", sdf_manager.Interfaces[0].MitSimpleOptions.ui32ActivationAddress);
            caller.SetProperty(settings, "Mcu_PluginPointerSize", sdf_manager.Interfaces[0].MitSimpleOptions.ui16PluginPointerSize);
            caller.SetProperty(settings, "Mcu_PluginStackBaseAddress", sdf_manager.Interfaces[0].MitSimpleOptions.ui16PluginStackBaseAddress);
            caller.SetProperty(settings, "Mcu_BootWriteMaxSize", sdf_manager.Interfaces[0].MitSimpleOptions.ui16MaxDimWriteBootLoader);
            caller.SetProperty(settings, "Mcu_HighByteFirst", sdf_manager.Interfaces[0].bBigEndian);
            // Board and hardware IDs sit next to each other: with boot info at 0x100, the one-byte
            // board ID is at 0x100 and the three-byte hardware ID spans 0x101 to 0x103.
            caller.SetProperty(settings, "Mcu_HardwareIdAddress", sdf_manager.Interfaces[0].MitSimpleOptions.ui32BootInfoAddress + 1);
            caller.SetProperty(settings, "Mcu_HardwareIdSize", 3);
            caller.SetProperty(settings, "Mcu_BoardIdAddress", sdf_manager.Interfaces[0].MitSimpleOptions.ui32BootInfoAddress);
            caller.SetProperty(settings, "Mcu_BoardIdSize", 1);

            // The single board ID byte is wrapped in a one-element array.
            caller.SetProperty(settings, "General_DefaultBoardId", new byte[] { sdf_manager.Interfaces[0].MitSimpleOptions.ui8BoardID });
            caller.SetProperty(settings, "General_StartupBaudRate", sdf_manager.Interfaces[0].ui32DefaultBaudRate);
            caller.SetProperty(settings, "General_SleepTimeBeforeReconnecting", sdf_manager.Interfaces[0].MitSimpleOptions.ui16ResetAfterProgrDelay);

            caller.SetProperty(settings, "Erasing_RangeEraseTimeout", sdf_manager.Interfaces[0].MitSimpleOptions.ui32EraseTimeout);

        }

        /// <summary>
        /// Legacy mapping is chosen exactly when Info reports no matching settings for the
        /// interface's Algorithm.
        /// </summary>
        private static bool LegacySettings(SDFManager sdf_manager)
        {
            if (Info.HasMatchingSettings(sdf_manager.Interfaces[0].Algorithm)) return false;
            return true;
        }

        /// <summary>
        /// Regions of Maps[0] get MemoryArea's default type and regions of Maps[1] are tagged
        /// FlashExternal; any further maps are ignored. When no region is found, the property is
        /// not written.
        /// </summary>
        private static void SetMemoryAreas(SDFManager sdf_manager, object settings, IMethodCaller caller)
        {
            ArrayList memory_areas = new ArrayList();
            if (sdf_manager.Maps.Count > 0)
            {
                foreach (SDFManager.PIFMemRegion region in sdf_manager.Maps[0].Regions)
                {
                    memory_areas.Add(new MemoryArea(region.ui32StartAddress, region.ui32StopAddress));
                }
            }
            if (sdf_manager.Maps.Count > 1)
            {
                foreach (SDFManager.PIFMemRegion region in sdf_manager.Maps[1].Regions)
                {
                    memory_areas.Add(new MemoryArea(region.ui32StartAddress, region.ui32StopAddress, MemoryType.FlashExternal));
                }
            }
            if (memory_areas.Count > 0)
            {
                // ToArray with typeof(MemoryArea) builds a typed MemoryArea[], so the as cast
                // yields that array rather than null.
                caller.SetProperty(settings, "Firmware_MemoryMaps", memory_areas.ToArray(typeof(MemoryArea)) as MemoryArea[]);
            }
        }
    }
}
