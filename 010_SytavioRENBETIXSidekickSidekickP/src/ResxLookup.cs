using System.Text.RegularExpressions;
using SidekickPC.Localization;
using Sytavio.ClientDbUpdater;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Turns the database updater's failures and steps into the program's localized texts. A
    /// failure or step with no text gives an empty string.
    /// </summary>
    internal class ResxLookup
    {
        public string TranslateFailureMessage(FileTransferFailure failure)
        {
            switch (failure)
            {
                case FileTransferFailure.No_data_to_download: return Resources.frmUpdate_msgNoDataToDownload;
                case FileTransferFailure.invalid_pnc_list: return Resources.frmUpdate_msgInvalidPNCList;
                case FileTransferFailure.wrong_ws_credential: return Resources.SK_EnterCredentials;
                case FileTransferFailure.hash_error_download: return Resources.frmUpdate_msgHashErrorDownload;
                case FileTransferFailure.max_retries_error_download: return Resources.frmUpdate_msgMaxRetriesErrorDownload;
                case FileTransferFailure.file_not_found: return Resources.frmUpdate_msgFileNotFound;
                case FileTransferFailure.hash_error_upload: return Resources.frmUpdate_msgHashErrorUpload;
                case FileTransferFailure.max_retries_error_upload: return Resources.frmUpdate_msgMaxRetriesErrorUpload;
                case FileTransferFailure.invalid_ws_url: return Resources.frmUpdate_msgInvalidUrl;
                case FileTransferFailure.invalid_ws_url_protocol: return Resources.frmUpdate_msgInvalidUrlProtocol;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// A numbered step (name ending in _step_total) gives the text of that step of its flow:
        /// 8 steps for the full update, 10 for the incremental one, 6 for the log upload.
        /// </summary>
        public string TranslateUpdateSteps(UpdateSteps step)
        {
            switch (step)
            {
                case UpdateSteps.Rolling_back: return Resources.frmUpdate_msgRollback;
                case UpdateSteps.Checking_hash: return Resources.frmUpdate_msgCheckFileHash;
                case UpdateSteps.Chunk_size: return Resources.frmUpdate_msgChunkSize;
            }
            Match m = Regex.Match(step.ToString(), @"_(\d+)_(\d+)$");
            if (!m.Success)
            {
                return string.Empty;
            }
            string flow;
            switch (m.Groups[2].Value)
            {
                case "8": flow = "frmUpdate_msgFullUpdate"; break;
                case "10": flow = "frmUpdate_msgIncrementalUpdate"; break;
                case "6": flow = "frmUpdate_msgUploadLog"; break;
                default: return string.Empty;
            }
            return Resources.ResourceManager.GetString(flow + m.Groups[1].Value, Resources.Culture) ?? string.Empty;
        }
    }
}
