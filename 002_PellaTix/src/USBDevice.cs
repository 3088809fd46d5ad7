/*
 * Lists USB device kinds, with a separate value for a device that is not USB.
 */
namespace PellaTix
{
    public enum USBDevice
    {
        NOT_USB,
        CAMERA,
        USB
    }
}
