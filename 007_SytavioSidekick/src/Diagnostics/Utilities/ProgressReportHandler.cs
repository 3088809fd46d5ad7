/*
 * Declares a progress callback that takes a byte percentage, so its type allows values from 0 to
 * 255.
 */
namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    public delegate void ProgressReportHandler(byte percentage);
}
