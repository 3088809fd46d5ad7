/*
 * Describes one update task for activation code: its ID, product code, version and description,
 * the local download and remote base locations, the file names with checksums, a download flag, a
 * settable state and an Init method.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Sytavio.SidekickPC.ActivationProcessors
{
	public interface IUpdaterTask
	{
		string		DownloadFilesBase
		{
			get;
		}
		
		string		RemoteFilesBase
		{
			get;
		}
		
		Guid		TaskId
		{
			get;
		}
		
		Microsoft.ApplicationBlocks.Updater.UpdaterTaskState		State
		{
			get;
			set;
		}
		
		string[]		Files
		{
			get;
		}
		
		string[]		Checksums
		{
			get;
		}
		
		bool		Downloaded
		{
			get;
			set;
		}
		
		string		Description
		{
			get;
			set;
		}
		
		string		ProductCode
		{
			get;
			set;
		}
		
		string		Version
		{
			get;
			set;
		}
		
		void		Init();
	}
}
