/*
 * InstantiateSRecord builds an ISRecord from a bank byte, a minimum address and two
 * VirtualByteArray buffers, one for data and one for fill.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.SRecord;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ISRecordFactory {

        ISRecord InstantiateSRecord (byte bank, uint minAddress, VirtualByteArray dataBuffer, VirtualByteArray fillBuffer);
    }
}
