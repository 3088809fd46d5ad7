/*
 * Drives a WriteNow programmer over a COM port. A binary image is converted to a WNI file, which
 * is then sent to the device together with a project file and executed there.
 * ConvertBinaryToWniImage (run through SendFileToProgram) sets the image name that SetFilein,
 * SetFileout and SetVerifyOnly write into the project text, so it must run before those edits. The
 * helper tool, the project files and the temporary .hex and .wni images are all written to the
 * current directory, which CleanFile later clears of these file types. Failures are raised as
 * exceptions that carry the device's own error report.
 */
namespace Sytavio.Bridge.Protocols
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Reflection;
	using System.Text;
	using System.Text.RegularExpressions;
	using Sytavio.Bridge.Devices.WriteNow;
	using Sytavio.Bridge.Utilities;
	using Sytavio.RENBETIX.SRec;
	using Sytavio.MIT.Components.SRecordManagement;
	using Sytavio.MIT.Interfaces;
	using Sytavio.MIT.Utilities;
	using wn_commDotNet = Sytavio.Bridge.Devices.WriteNow.wn_commDotNet;

	public class WriteNowProtocol : AbstractProtocol
	{
		/// <summary>
		/// The hex form of the image's CRC32, used as the base name of the local .hex/.wni files
		/// and of the image sent to \images.
		/// </summary>
		private string _imagefilename;
		/// <summary>
		/// These delegate shapes match the wn_commDotNet functions passed in, so the throwing
		/// helpers can wrap either native call.
		/// </summary>
		private delegate uint WN_ExeCommand_CBW(IntPtr handle, string command, StringBuilder answer, uint maxlen, uint timeout_ms, ref int answer_type, WN_ExeCommandProgressProc progress);
		private delegate uint WN_SendFileW(IntPtr handle, string protocol, string src_filename, string dst_path, bool force_transfer, WN_FileTransferProgressProc progress);

		public WriteNowProtocol(Int16 i16Port)
		{
			this.m_i16PortNr = i16Port;
		}

		/// <summary>
		/// Zero means closed. Open reuses a non-zero handle instead of reopening it.
		/// </summary>
		IntPtr CommHandle = IntPtr.Zero;

		public override ProtocolResult TestPort()
		{
			ProtocolResult result = Open();

			if (result == ProtocolResult.OK)
			{
				try
				{
					// Any failure of the ping, whether a timeout or an error answer, becomes
					// COMMAND_ERROR, and the port stays open.
					ThrowIfExecutionFailed("#status -o ping", wn_commDotNet.WN_ExeCommand_CBW, 2000);
				}
				catch (System.Exception)
				{
					result = ProtocolResult.COMMAND_ERROR;
				}
			}

			return result;
		}

		public override ProtocolResult Open()
		{
			if (CommHandle == IntPtr.Zero)
			{
				// For port 3, the settings string is "COM3,115200".
				CommHandle = wn_commDotNet.WN_OpenCommPortW("COM", "COM" + m_i16PortNr + "," + 115200);
			}

			return CommHandle != (IntPtr)0 ? ProtocolResult.OK : ProtocolResult.OPEN_ERROR;
		}

		public override ProtocolResult Close()
		{
			// Returns CLOSE_ERROR when no port was open. The handle is cleared in every case.
			ProtocolResult result = ProtocolResult.CLOSE_ERROR;

			if (CommHandle != (IntPtr)0)
			{
				uint ret = wn_commDotNet.WN_CloseCommPortW(CommHandle);

				result  = (ret == 0 ? ProtocolResult.OK : ProtocolResult.CLOSE_ERROR);
			}

			CommHandle = IntPtr.Zero;
			return result;
		}

		public override Endiannes? GetAddressEndiannes()
		{
			return null;
		}

		public void ExecuteProject(string wnproject)
		{
			// Runs the named project from \projects on the device and allows it 30 s to answer.
			ThrowIfExecutionFailed(string.Format(@"#exec -o prj -f \projects\{0} -s 1", wnproject), wn_commDotNet.WN_ExeCommand_CBW, 30000);
		}

		public void SendFileToProgram(ISRecord s19)
		{
			ConvertBinaryToWniImage(s19);

			ThrowIfSendFileFailed(string.Format(@"{0}.wni", _imagefilename), @"\images", false, wn_commDotNet.WN_SendFileW);
		}

		public string ExtractProject(Utilities.Device device)
		{
			this.ProgressDescription = "Extract Project FILE...";

			// The project file name is the device name plus ".wnp", extracted from an embedded
			// resource into the current directory. The relative name is returned.
			var wnprojfile = string.Format("{0}.wnp",device.ToString());

			ExtractResourceStream(string.Format("Sytavio.Bridge.Algorithms.BoardRecovery.WriteNow.{0}",wnprojfile), wnprojfile);

			return wnprojfile;
		}

		private void ThrowIfSendFileFailed(string command, string destinationDir, bool force_transfer, WN_SendFileW operation)
		{
			this.ProgressDescription = "Send file to ..." + destinationDir;

			// Opens the port in case it is closed, since the transfer needs a live handle.
			Open();

			uint ret = operation(CommHandle, "ymodem", command, destinationDir, force_transfer, TransferCallback);

			if (ret != 0)
				throw new Exception(GetLastError().ToString());
		}

		private uint ThrowIfExecutionFailed(string command, WN_ExeCommand_CBW operation, uint timeout)
		{
			StringBuilder answer = new StringBuilder(0);
			int answer_type = 0;

			this.ProgressDescription = string.Format("Executing {0} ...", command);

			uint ret = operation(CommHandle, command, answer, (uint)answer.Capacity, timeout, ref answer_type, ExecutionCallback);

			// The exception is decided by answer_type alone. Zero is reported as a timeout, 33 is
			// reported as an error with the device's error status, and any other value returns the
			// native result.
			if (answer_type == 0)
				throw new Exception(string.Format("{0}: Command timed out error",command));
			else if (answer_type == 33)
				throw new Exception(string.Format("Error\r\nAnswer:{0}", GetLastError().ToString().Replace("\n","\r\n")));
			else
				return ret;
		}

		/// <summary>
		/// Asks the device for its error status with up to 4000 characters and a 3000 ms timeout.
		/// The call's return code is ignored, so the buffer may be empty.
		/// </summary>
		private StringBuilder GetLastError()
		{
			StringBuilder answer = new StringBuilder(4000);
			int answer_type = 0;

			wn_commDotNet.WN_ExeCommandW(CommHandle, @"#status -o get -p err -l 3 -v 1", answer, (uint)answer.Capacity, 3000, ref answer_type);

			return answer;
		}

		private void ConvertBinaryToWniImage(ISRecord s19)
		{
			this.ProgressDescription = "Convert binary FILE...";

			byte[] chk = Sytavio.Bridge.Devices.FlashRunner.CRC32.CHKSum_CheckAreaCRC32_PreCalc_BA(s19.Buffer.ToArray(), 0x0, (uint)s19.Buffer.Length, 0x0);
			// For example, CRC bytes 1A-2B-3C-4D give the name "1A2B3C4D", so identical binaries
			// reuse the same file names.
			_imagefilename = BitConverter.ToString(chk).Replace("-", "");

			// The hex file is written to the current directory, and the converter is given the
			// full paths of the hex and image files in that same directory.
			var serializer = new SRecordSerializer().Setup(" ", (byte)0x14, Sytavio.RENBETIX.Motorola.SRecordFormatCodes.S3_S7_FORMAT);

			// Writes the record as S3/S7 S-records to a relative path, that is, into the current
			// directory.
			serializer.Serialize(s19, _imagefilename + ".hex", false);

			Execute_wn_bin2wni(Path.GetFullPath(_imagefilename + ".hex"), Path.GetFullPath(_imagefilename + ".wni"));
		}

		private void Execute_wn_bin2wni(string filein, string fileout)
		{
			// The converter executable is extracted from the assembly before each run and
			// overwrites any earlier copy.
			ExtractResourceStream("Sytavio.Bridge.Algorithms.BoardRecovery.WriteNow.wn_bin2wni.exe", "wn_bin2wni.exe");

			Process p = new Process();
			p.StartInfo = new ProcessStartInfo
			{
				FileName = "wn_bin2wni.exe",
				Arguments = string.Format(@"-load FILE -filein ""{0}"" -format SREC -generate -fileout ""{1}"" -format WNI -fillout HFF -fillmode disable -report off", filein, fileout),
				ErrorDialog = false,
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardInput = true,
				RedirectStandardOutput = true
			};

			string output;
			try
			{
				p.Start();

				output = p.StandardOutput.ReadToEnd();

				// The tool is run with its report turned off, so any text on standard output is
				// treated as failure and becomes the exception message.
				if (output != "")
					throw new Exception(output);
			}
			catch (Exception ex)
			{
				// Only the message is kept. The original exception type and stack trace are lost.
				throw new Exception(ex.Message);
			}
		}

		public void SetFileInOutProject(string prjfile)
		{
			string text = System.IO.File.ReadAllText(prjfile);

			// Both edits depend on _imagefilename, so the image must already have been converted.
			text = SetFilein(text);
			text = SetFileout(text);

			System.IO.File.WriteAllText(prjfile, text);
		}

		public void SetVerifyOnly(string prjfile)
		{
			string text = System.IO.File.ReadAllText(prjfile);

			// Each line that contains "prog -o cmd -c" but none of pps, connect, disconnect or
			// verify is blanked, because the format string is empty. This leaves only the verify
			// and connection steps of programming.
			text = Regex.Replace(text, @"^(?!.*(pps|connect|disconnect|verify))^.*(prog -o cmd -c).*$", string.Format(@"", Path.GetFullPath(_imagefilename)), RegexOptions.Multiline);

			System.IO.File.WriteAllText(prjfile, text);
		}

		public void SendProject(string prjfile)
		{
			ThrowIfSendFileFailed(Path.GetFullPath(prjfile), @"\projects", true, wn_commDotNet.WN_SendFileW);
		}

		private string SetFileout(string text)
		{
			// Replaces everything from "fileout" to the end of the line with the full local path
			// of the .wni image.
			text = Regex.Replace(text, @"fileout(.*)", string.Format(@"fileout ""{0}.wni"" -format WNI", Path.GetFullPath(_imagefilename)), RegexOptions.Multiline);

			return text;
		}

		private string SetFilein(string text)
		{
			// Points the project's input data at \images\<name>.wni on the device, the place where
			// SendFileToProgram sends the image.
			text = Regex.Replace(text, @"data -o set -c in -t file -f(.*)", string.Format(@"data -o set -c in -t file -f \images\{0}",_imagefilename + ".wni"), RegexOptions.Multiline);

			return text;
		}

		/// <summary>
		/// An empty idcode leaves the file untouched. The regex is greedy, so it replaces text up
		/// to the last ']' on the line.
		/// </summary>
		public void SetIdcode(string prjfile, string idcode)
		{
			if (idcode != "")
			{
				string text = System.IO.File.ReadAllText(prjfile);

				// For example, "A1B2" becomes "idcode_value -v [hA1 hB2]".
				text = Regex.Replace(text, @"idcode_value(.*)\]", string.Format(@"idcode_value -v [{0}]", IDCodeFormatting(idcode)), RegexOptions.Multiline);

				System.IO.File.WriteAllText(prjfile, text);
			}
		}

		private string IDCodeFormatting(string idCode)
		{
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < idCode.Length; i += 2)
			{
				sb.Append(" h");
				sb.Append(idCode.Substring(i, 2));
			}

			// Removes the leading space, so "A1B2" gives "hA1 hB2".
			return sb.ToString().TrimStart(' ');
		}

		private void ExtractResourceStream(string targetResource, string targetFile)
		{

			if (IsEmbeddedResourcePresent(targetResource))
			{
				// FileMode.Create overwrites an existing file. The copy loop ends after the first
				// read that returns fewer than 1024 bytes.
				using (System.IO.Stream resStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(targetResource))
				{
					using (FileStream fs = new FileStream(targetFile, FileMode.Create, FileAccess.Write))
					{
						using (BinaryWriter writer = new BinaryWriter(fs))
						{
							byte[] ba = new byte[1024];

							int nRead = 0;
							do
							{
								nRead = resStream.Read(ba, 0, 1024);
								writer.Write(ba, 0, nRead);

							} while (nRead >= 1024);
						}
					}
				}
			}
			else
				throw new Exception(string.Format("It is not possible to use {0} resource for programming this board. Resource not present.", targetFile));
		}

		private bool IsEmbeddedResourcePresent(string targetResource)
		{
			bool isResourcePresent = false;

			String[] resources = Assembly.GetExecutingAssembly().GetManifestResourceNames();

			foreach (String resource in resources)
			{
				// The comparison ignores case.
				if (String.Compare(resource, targetResource, true) == 0)
				{
					isResourcePresent = true;
					break;
				}
			}

			return isResourcePresent;
		}

		public void CleanFile()
		{
			// Deletes every .wni, .hex and .wnp file in the current directory, including ones this
			// class did not create. The extension comparison is case-sensitive.
			string[] files = Directory.GetFiles(Directory.GetCurrentDirectory());

			foreach (string file in files)
			{
				var info = new System.IO.FileInfo(file);

				if (info.Extension == ".wni" || info.Extension == ".hex" || info.Extension == ".wnp")
					System.IO.File.Delete(file);
			}
		}

		private uint TransferCallback(uint file_size, uint file_pos)
		{
			// The percentage is computed in uint arithmetic. For example, 512 bytes of 2048 gives
			// 25.
			int progress = (int)(file_pos * 100 / file_size);
			DisplayProgressPercentage(progress, 0, file_size, file_pos);
			return 0;
		}

		private uint ExecutionCallback(uint progress)
		{
			// Always reports 0 %, whatever progress value the device passes in.
			DisplayProgressPercentage(0, 0, 100, 0);
			return 0;
		}
	}
}
