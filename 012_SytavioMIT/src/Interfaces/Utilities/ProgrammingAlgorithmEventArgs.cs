/*
 * Immutable progress report for a programming run: a description, a percentage, the start, end and
 * current addresses, and the baud rate. All are set once in the constructor and read-only to
 * outside code.
 */
using System;

namespace Sytavio.MIT.Interfaces.Utilities
{
  public class ProgrammingAlgorithmEventArgs : EventArgs
  {
    public ProgrammingAlgorithmEventArgs(string description, int percent, int startAddress, int endAddress, int currentAddress, int baudRate)
    {
      Description = description;
      PercentDone = percent;
      StartAddress = startAddress;
      EndAddress = endAddress;
      CurrentAddress = currentAddress;
      BaudRate = baudRate;
    }

    public string Description { get; private set; }
    public int PercentDone { get; private set; }
    public int StartAddress { get; private set; }
    public int EndAddress { get; private set; }
    public int CurrentAddress { get; private set; }
    public int BaudRate { get; private set; }

  }
}
