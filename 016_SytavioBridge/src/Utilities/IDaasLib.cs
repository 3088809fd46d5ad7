namespace Sytavio.Bridge.Utilities
{
    using Sytavio.RENBETIX.Daas;
    using Sytavio.Bridge.Protocols;

    /// <summary>
    /// Abstracts the daas lib operations that are not mapping
    /// to one of the <see cref="AbstractProtocol"/> methods.
    /// </summary>
    public interface IDaasLib
    {
        /// <summary>
        /// Selects the sector address.
        /// </summary>
        /// <param name="i16PortNr">The port nr.</param>
        /// <param name="sectorAddress">The sector address.</param>
        /// <param name="high_byte_first">if set to <c>true</c> [high byte first].</param>
        /// <returns>
        /// Gets a result indicating whether the operation ran successfully or not.
        /// </returns>
        GeneralResult SelectSectorAddress(short i16PortNr, ushort sectorAddress, bool high_byte_first);

        /// <summary>
        /// Sends the read.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="start_address">The start address.</param>
        /// <param name="size">The size.</param>
        /// <param name="output_buffer">The output buffer.</param>
        /// <param name="high_byte_first">if set to <c>true</c> [high byte first].</param>
        /// <returns>
        /// Gets a result indicating whether the operation ran successfully or not.
        /// </returns>
        GeneralResult SendRead(short port, uint start_address, ushort size, ref byte[] output_buffer, bool high_byte_first);
    }
}
