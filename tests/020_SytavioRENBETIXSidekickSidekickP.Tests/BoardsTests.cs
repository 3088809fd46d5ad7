using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Xunit;

public class BoardsTests
{
    [Fact]
    public void AddressInterpreterEncodesAndDecodes()
    {
        var interpreter = new MacsAddressInterpreter();
        // 0x45 decodes to unit 5 and distinctive 2, and encodes back to 0x45.
        var address = interpreter.Decode(0x45);
        Assert.Equal(5, address.Unit);
        Assert.Equal(2, address.Distinctive);
        Assert.Equal(0x45, interpreter.Encode(address));
        Assert.Equal(0x2D, interpreter.Encode(Boards.Info[BoardId.OUI1].Address));
    }

    [Fact]
    public void RetrieveIdMatchesAddressWithinProductLine()
    {
        var oc2 = new MacsAddress { Unit = 5, Distinctive = 2 };
        Assert.Equal(BoardId.OC2, Boards.RetrieveId(oc2, ProductLine.FoodPreparation));
        // An address names a board only within its product line; elsewhere, or with an unknown
        // distinctive, the result is null.
        Assert.Null(Boards.RetrieveId(oc2, ProductLine.DishCare));
        Assert.Null(Boards.RetrieveId(new MacsAddress { Unit = 5, Distinctive = 7 }, ProductLine.FoodPreparation));
    }
}
