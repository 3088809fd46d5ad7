/*
 * Lists progress stages in three commented groups (database update, client updater and log),
 * followed by three ungrouped entries; the values are implicit, so inserting or moving a member
 * renumbers every later one.
 */
namespace Sytavio.ClientDbUpdater
{
    public enum UpdateSteps
    {
        //DB update
        Opening_local_database_1_8,
        Connecting_web_service_2_8,
        Retrieving_info_3_8,   
        Downloading_4_8,
        Unzipping_5_8,
        Deleting_6_8,
        Importing_7_8,
        Completing_8_8,
        Rolling_back,

        //Client updater
        Opening_local_database_1_10,
        Connecting_web_service_2_10,
        Initializing_3_10,
        Syncroning_4_10,
        Generating_server_file_5_10,
        Retrieving_info_6_10,
        Downloading_7_10,
        Unzipping_8_10,        
        Importing_9_10,
        Completing_10_10,

        // Log
        Upload_diagn_log_2_6,
        Importing_diagn_log_3_6,
        Upload_program_log_4_6,
        Importing_program_log_5_6,
        Deleting_old_log_6_6,

        /// <summary>
        /// These entries belong to no group, and None, as the last member, has the highest value.
        /// </summary>
        Checking_hash,
        Chunk_size,
        None,
    }
}
