/*
 * Holds fixed name strings for the product families and the hardware platforms, and returns each
 * platform name through a public static getter so that code outside this assembly can read it. The
 * constants are internal, so only code in this assembly can use them directly. Some names are the
 * same text as a literal in a Platform attribute elsewhere. MKE02Settings uses [Platform("MKE02")]
 * and MKE02_32KSettings uses [Platform("MKE02_32K")]. Renaming a value here does not change those
 * attributes.
 */
namespace Sytavio.MIT.Algorithms
{
    public static class AlgorithmsInfo
    {
        /// <summary>
        /// FabricCare and DishCare are product-family names, not platform names, and no getter
        /// exposes them.
        /// </summary>
        internal const string FabricCare = "FabricCare";
        internal const string DishCare = "DishCare";

        /// <summary>
        /// Keep each value exactly as written, with its '_' or '@'. For example, "MKE02@EDR14" and
        /// "MKE02_EDR14" are different strings.
        /// </summary>
        internal const string MKE02PlatformName = "MKE02";
        internal const string MKE02_32KPlatformName = "MKE02_32K";
        internal const string MKE02_EDR14PlatformName = "MKE02@EDR14";
        internal const string MKE04PlatformName = "MKE04";
        internal const string MKE04_EDR14PlatformName = "MKE04@EDR14";
        internal const string MKE04_FPSPlatformName = "MKE04@FPS";
        internal const string MKE02_Erf300PlatformName = "MKE02_ERF300";
        internal const string MKE04Z128_PlatformName = "MKE04_Z128";
        internal const string MKE04_EUI_128KPlatformName = "MKE04@EUI_128K";
        internal const string MKE02_FPpPlatformName = "MKE02@FPP";
        internal const string ERF501X_PlatformName = "ERF501X";
        internal const string MINOTIAGen2DaasPlatformName = "MINOTIAGen2_DAAS";
        internal const string MINOTIAGen2MacsPlatformName = "MINOTIAGen2_MACS";

        /// <summary>
        /// DSP82746, MKV30 and the MINOTIAGen2 names have no public getter, so they are reachable only
        /// inside this assembly.
        /// </summary>
        internal const string DSP82746PlatformName = "DSP82746";

        internal const string MKV30PlatformName = "MKV30";

        /// <summary>
        /// These three values contain spaces, and the first also contains a hyphen. They are plain
        /// descriptive strings rather than identifier-like tokens.
        /// </summary>
        internal const string MKE15ZPlatformName = "MKE15Z128 - EDW1953 4G";
        internal const string MDR4_UI_Indigo_V3_PlatformName = "MDR4 UI Indigo V3";
        internal const string MDR4_UI_Cobalt_PlatformName = "MDR4 UI Cobalt";

        internal const string PinotPlatformName = "Pinot";
        internal const string FalconEd6PlatformName = "FalconEd6";
        internal const string RoadrunnerPlatformName = "Roadrunner";
        internal const string POnePlatformName = "P-One";
        internal const string AutodosingPlatformName = "Autodosing";

        /// <summary>
        /// Each getter returns its constant unchanged and takes no state, so calls can be made in
        /// any order and always give the same text.
        /// </summary>
        public static string GetMKE02PlatformName()
        { return MKE02PlatformName; }

        public static string GetMKE02_32KPlatformName()
        { return MKE02_32KPlatformName; }

        public static string GetMKE02_EDR14PlatformName()
        { return MKE02_EDR14PlatformName; }

        public static string GetMKE04PlatformName()
        { return MKE04PlatformName; }

        public static string GetMKE04_EDR14PlatformName()
        { return MKE04_EDR14PlatformName; }

        public static string GetMKE04_FPSPlatformName()
        { return MKE04_FPSPlatformName; }
        
        public static string GetMKE02_Erf300PlatformName()
        { return MKE02_Erf300PlatformName; }

        public static string GetMKE04Z128_PlatformName()
        { return MKE04Z128_PlatformName; }

        public static string GetMKE04_EUI_128KPlatformName()
        { return MKE04_EUI_128KPlatformName; }

        public static string GetMKE02_FPpPlatformName()
        { return MKE02_FPpPlatformName; }

        public static string GetERF501X_PlatformName()
        { return ERF501X_PlatformName; }

        public static string GetMKE15ZPlatformName()
        { return MKE15ZPlatformName; }

        /// <summary>
        /// The getter names do not always follow the constant names exactly. Here
        /// GetMDR4_UI_Indigo_V3PlatformName returns MDR4_UI_Indigo_V3_PlatformName, so look a
        /// getter up by the constant it returns.
        /// </summary>
        public static string GetMDR4_UI_Indigo_V3PlatformName()
        { return MDR4_UI_Indigo_V3_PlatformName; }

        public static string GetMDR4_UI_Cobalt_PlatformName()
        { return MDR4_UI_Cobalt_PlatformName; }

        public static string GetPinotPlatformName()
        { return PinotPlatformName; }

        public static string GetFalconEd6PlatformName()
        { return FalconEd6PlatformName; }

        public static string GetRoadrunnerPlatformName()
        { return RoadrunnerPlatformName; }

        public static string GetPOnePlatformName()
        { return POnePlatformName; }

        public static string GetAutodosingPlatformName()
        { return AutodosingPlatformName; }
    }
}
