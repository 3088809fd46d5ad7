/*
 * Holds one troubleshooting item by name with its numeric value, starting empty and zero.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class Alarm
    {
        public string TroubleshootingPMRname { get; set; }
        public double TroubleshootingPMRvalue { get; set; }

        public Alarm()
        {
            TroubleshootingPMRname = string.Empty;
            TroubleshootingPMRvalue = 0;
        }
    }
}
