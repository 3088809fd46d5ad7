namespace RENDANOR.FUMS.Api
{
	/**
	 * Result of a GetApplianceFromMac call.
	 */
	public class GetApplianceFromMacResult
	{
		/// <summary> 
		/// Represents the outcome of the GetApplianceFromMac request.
		/// </summary>
		public bool Success { get; set; }

		/// <summary>
		/// Null unless the result sets it.
		/// </summary>
		public string[] DetectedProblems { get; set; }

        public string PNC { get; set; }

        public string ELC { get; set; }

        public string SN { get; set; }

	}
}
