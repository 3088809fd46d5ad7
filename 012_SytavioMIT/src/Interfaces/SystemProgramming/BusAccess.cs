/*
 * Two ways to reach boards: Direct (0) and ThroughGateway (1).
 */
namespace Sytavio.MIT.Interfaces.SystemProgramming {

    public enum BusAccess {

        Direct,

        ThroughGateway
    }
}
