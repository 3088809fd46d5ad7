namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Synthetic member for one array element, carrying its index and its computed location.
	/// </summary>
	internal class XYMFakeArrayItem : XYMSimpleMember
	{
		public int Index
		{
			get;
			private set;
		}

		/// <summary>
		/// Ctor that receives the real index and the address of the fake item.
		/// </summary>
		internal XYMFakeArrayItem(int index, long location)
		{
			this.Index = index;
			this.Location = location;
		}
	}
}
