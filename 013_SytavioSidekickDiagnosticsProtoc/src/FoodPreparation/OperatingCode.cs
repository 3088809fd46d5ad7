/*
 * Gives the byte values for the operating code field of the food-preparation messages.
 * Constructors cast these values into OperatingCode. The values are not in numeric order, and a
 * received byte that is not listed casts to an unnamed value.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    public enum OperatingCode : byte
    {
        ALARM_CODE = 0x73,
        OV_CTRL_STAT = 0x74,
        FACTORY_ALARM = 0x45,
        ANC_READ = 0xf6,
        HC_CTRL_STATUS = 0x25,
        HUI_LEV_COOK_CTRL = 0x2a,
        MINUTE_TICK = 0x6c,
        Oven_Configuration = 0x1a,
        SW_ID_1 = 0xf0,
        SW_ID_2 = 0xf1,
        FACTORY_TEST_LOAD = 0x42,
        FACTORY_TEST_SENSOR = 0x44,
        HC_CONFIG = 0x21,
        MEMORY = 0xF2,
        Oven_Function = 0x1C,
        AV_HC_POWER = 0x31,
        DEBUG_STATUS = 0xDB,
        HOB_ALARM = 0x20,
    }
}
