/*
 * Describes one board load for testing: its description, the FACTORY_TEST_LOAD_set messages that
 * switch it on and off, and an optional period.
 */
using System;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
	#region Load tests

	public class LoadConfiguration
	{
        public BoardId BoardId { get; set; }
		public string Description { get; set; }
        public FACTORY_TEST_LOAD_set MessageSwitchOn { get; set; }
        public FACTORY_TEST_LOAD_set MessageSwitchOff { get; set; }

        public TimeSpan? Period { get; set; }
    }

	#endregion
}
