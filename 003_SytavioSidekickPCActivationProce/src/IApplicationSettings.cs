/*
 * Exposes read-only settings for reaching a local SQL Server database, both as separate connection
 * parts with their timeouts and as a ready connection string.
 */
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Sytavio.SidekickPC.ActivationProcessors
{
	public interface IApplicationSettings
	{
		string		LocalDB_DataSource
		{
			get;
		}
		
		string		LocalDB_InitialCatalog
		{
			get;
		}
		
		bool		LocalDB_IntegratedSecurity
		{
			get;
		}
		
		string		LocalDB_UserID
		{
			get;
		}
		
		string		LocalDB_Password
		{
			get;
		}
		
		int		LocalDB_ConnectionTimeout
		{
			get;
		}
		
		int		LocalDB_CommandTimeout
		{
			get;
		}
		
		string		LocalDB_ConnectionString
		{
			get;
		}
	}
}
