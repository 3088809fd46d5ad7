/*
 * Lists the failure reasons for file transfers; No_data_to_download is explicitly 0, and None
 * comes last, so it takes the value 10.
 */
namespace Sytavio.ClientDbUpdater
{
    public enum FileTransferFailure
    {
        No_data_to_download = 0,
        invalid_pnc_list,
        wrong_ws_credential,
        hash_error_download,
        max_retries_error_download,
        file_not_found,
        hash_error_upload,
        max_retries_error_upload,
        invalid_ws_url,
        invalid_ws_url_protocol,
        None
    }
}
