using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.Custom;
using Xunit;

public class InstantiatorTests
{
    [Fact]
    public void RawFrameBecomesTypedMessage()
    {
        // The first argument is the source and the last is the timestamp, and both reach the
        // message unchanged.
        var m = new Instantiator().Instantiate(0x45, 0x22, new byte[] { 0xF6, 0x03, 0x01, (byte)'A', (byte)'B', (byte)'C' }, 1.5);

        var reply = Assert.IsType<ANC_READ_reply>(m);
        Assert.Equal(ANC_READ_reply.ANC_TYPE_Enum.FIRMWARE_ANC, reply.ANC_TYPE);
        // CHAR_2 is the second of the three characters after the F6 03 01 header.
        Assert.Equal((byte)'B', reply.CHAR_2);
        Assert.Equal(0x45, reply.Source);
        Assert.Equal(1.5, reply.TimeStamp);
    }

    [Fact]
    public void TypedRequestsBuildTheirBytesAndReadBack()
    {
        var request = new MEMORY_request { ADDRESS_MSB = 0x12, ADDRESS_LSB = 0x34, SIZE = 8 };
        // The body is the two opcode bytes F2 02 followed by the fields in declaration order.
        Assert.Equal(new byte[] { 0xF2, 0x02, 0x12, 0x34, 8 }, request.Body);

        var set = new MEMORY_set(0x01, 0x02, new byte[] { 0xAA, 0xBB });
        // The 2 ahead of the data is its length, taken from the array passed in.
        Assert.Equal(new byte[] { 0xF2, 0x30, 0x01, 0x02, 2, 0xAA, 0xBB }, set.Body);

        var instantiator = new Instantiator();
        Assert.IsType<MEMORY_request>(instantiator.Instantiate(0x22, 0x45, request.Body, 0));
        Assert.IsType<MEMORY_set>(instantiator.Instantiate(0x22, 0x45, set.Body, 0));
    }

    [Fact]
    public void FramesWithoutASingleMatchingType()
    {
        var instantiator = new Instantiator();
        // Unknown opcode, a body too short for a control byte, and a known type of wrong length.
        Assert.IsType<MessageUnknown>(instantiator.Instantiate(1, 2, new byte[] { 0x99, 0x03, 0x00 }, 0));
        Assert.IsType<MessageAcknowledge>(instantiator.Instantiate(1, 2, new byte[] { 0x00 }, 0));
        Assert.IsType<MessageWithWrongBodyLegth>(instantiator.Instantiate(1, 2, new byte[] { 0xF2, 0x02, 0x00 }, 0));

        // Two always-matching SW_ID_1 requests for a 3 byte body: the length leaves one.
        Assert.IsType<SW_ID_1_request_with_id>(instantiator.Instantiate(1, 2, new byte[] { 0xF0, 0x02, 0x00 }, 0));
    }

    [Fact]
    public void TigerInterpretationRoutesMemoryRepliesBySource()
    {
        var body = new byte[] { 0xF2, 0x03, 0x00, 0x10, 0x01, 0x55 };
        var instantiator = new Instantiator();
        // Without an interpretation, a memory reply has the plain type whatever its source.
        Assert.IsType<MEMORY_reply>(instantiator.Instantiate(0x24, 0x22, body, 0));

        instantiator.ApplyIntepretation(Interpretation.Tiger);
        Assert.IsType<MEMORY_reply_tiger>(instantiator.Instantiate(0x24, 0x22, body, 0));
        // Tiger changes only replies from source 0x24; source 0x25 still gets the plain type.
        Assert.IsType<MEMORY_reply>(instantiator.Instantiate(0x25, 0x22, body, 0));
    }
}
