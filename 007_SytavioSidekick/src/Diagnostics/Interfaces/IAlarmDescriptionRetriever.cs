/*
 * Returns the description text for a factory alarm code; the owning board is passed along with the
 * code.
 */
using System;

using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using boardId = Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId;

namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    public interface IAlarmDescriptionRetriever
    {
        String GetDescription(FACTORY_ALARM_reply.AlarmCode_Enum code, boardId owner);
    }
}
