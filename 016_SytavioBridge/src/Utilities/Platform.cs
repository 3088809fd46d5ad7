/*
 * Enumerates platforms, some tagged with an eight-character Description that is padded with
 * hyphens or ends in an asterisk, while many members carry no attribute.
 */
namespace Sytavio.Bridge.Utilities
{
    using System.ComponentModel;

    /// <summary>
    /// Defines possible firmware id prefixes.
    /// </summary>
    public enum Platform
    {
        [Description("EDW05---")]
        EDW05,

        /// <summary>
        /// Has the same Description as EDW05, so the FirmwareID attribute holding "DMC" is the only
        /// attribute that tells them apart.
        /// </summary>
        [Description("EDW05---")]
        [FirmwareID("DMC")]
        EDW05_DMC,

        [Description("EDW1----")]
        EDW1,

        [Description("EDW2----")]
        EDW2,

        [Description("EDW075--")]
        EDW075,

	    [Description("EDW1_2G-")]
        EDW1_2G,

        [Description("EDW3----")]
        EDW3,

        EDR1000N,

        /// <summary>
        /// Ends in an asterisk rather than hyphen padding, as EWM1000_STAR does.
        /// </summary>
        [Description("EDR2000*")]
        EDR2000_STAR,

        EDR2KEZP,

        EDR2LACE,

        EDR2000A,

        EDR2HEAT,

        EDR2KEVA,

        ENVDRLOW,

        [Description("EWM1000*")]
        EWM1000_STAR,

        EWM1000P,

        EWM1001,

        EWM1PLUS,

        EWM2000N,

        EWM2000E,

        EWM3000N,

        EWM3LACE,

        ERF2500,

        ERF2001,

        HOTSW,

        HOTSWCFG,
    }
}
