/*
 * Declares a stateful builder: Fetch and FetchEndOfBurst take an address and bytes, Stream(index)
 * reads back the byte arrays counted by StreamCount, and Reset takes no input.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IBurstPreparer {

        int StreamCount {get;}

        byte[] TuningBurst {get;}

        uint TuningPacketContentsLength {get;}

        /// <summary>
        /// Write-only, so the value set here cannot be read back through this interface.
        /// </summary>
        uint PacketAndPaddingSize { set; }

        uint EnvelopeSize {get;}

        void Fetch (uint initialAddress, byte[] streamContents);

        void FetchEndOfBurst (uint initialAddress, byte[] streamContents);

        void Reset ();

        byte[] Stream (int index);
    }
}
