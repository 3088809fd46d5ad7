namespace Sytavio.MIT.Interfaces.Advanced
{
	/// <summary>
	/// Defines the object containing the SRecord chunk
	/// </summary>
	public class SRecordChunk
	{
		#region Constructors

		public SRecordChunk()
		{ }

		public SRecordChunk(uint start_address, byte[] contents)
		{
			this.Contents = contents;
			this.StartAddress = start_address;
		}

		#endregion

		#region Properties

		public byte[] Contents { get; set; }

		public uint StartAddress { get; set; }

		#endregion

		/// <summary>
		/// Determines whether the specified System.Object is equal to the current System.Object.
		/// </summary>
		/// <param name="obj">The System.Object to compare with the current System.Object.</param>
		/// <returns>True if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is SRecordChunk)
			{
				SRecordChunk other = obj as SRecordChunk;
				// Chunks are equal only when the start address and every content byte match;
				// chunks whose contents are both null count as equal.
				if (this.StartAddress != other.StartAddress)
					return false;

				if (this.Contents == null && other.Contents == null)
					return true;
				else if (this.Contents != null && other.Contents != null)
				{
					if (this.Contents.Length != other.Contents.Length)
						return false;
					for (int i = 0; i < this.Contents.Length; ++i)
					{
						if (this.Contents[i] != other.Contents[i])
							return false;
					}
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current System.Object.</returns>
		public override int GetHashCode()
		{
			// The hash is reference-based while Equals compares values.
			return base.GetHashCode();
		}
	}
}
