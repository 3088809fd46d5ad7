#region

using System;

using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.Sidekick.Diagnostics.Interfaces;

using Unity;

#endregion

namespace Sytavio.Sidekick.Diagnostics.Utilities {
  /// <summary>
  /// Implementation of <see cref="IMemoryInspector"/> service.
  /// </summary>
  public class MemoryInspector : IMemoryInspector {
    #region Public Properties

    /// <summary>
    /// Gets or sets the reader.
    /// </summary>
    /// <value>
    /// The reader.
    /// </value>
    [Dependency]
    public IDataReader Reader { get; set; }

    #endregion

    #region Interface Implementations

    /// <summary>
    /// Inspects the specified board.
    /// </summary>
    /// <param name="board">The board to be inspected.</param>
    /// <param name="address">The memory is pointed by the address.</param>
    /// <param name="length">The length of memory to be inspected.</param>
    /// <returns>
    /// The memory content.
    /// </returns>
    public byte[] Inspect(BoardId board, uint address, uint length) {
      if (length == 0) {
        return new byte[0];
      }

      // The end address is inclusive, so a read of 16 bytes at 0x100 covers 0x100 to 0x10F; a zero
      // length is returned early because it would make the end one below the start.
      this.Reader.Setup(board, new[] { new MemoryArea(address, address + length - 1) });
      this.Reader.Execute();

      var srecord = this.Reader.Result;

      // A null result or a buffer of any other length than requested yields an empty array rather
      // than a partial read.
      if (srecord != null && srecord.Buffer.Length == length) {
        return srecord.Buffer.ToArray();
      }

      return new byte[0];
    }

    #endregion
  }
}
