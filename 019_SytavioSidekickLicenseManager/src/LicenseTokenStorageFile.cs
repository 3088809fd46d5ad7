/*
 * Stores the license token in an ordinary file, using the stream reading and writing inherited
 * from LicenseTokenStorageStream. Each operation uses FilePath when it is set and otherwise the
 * name from GetLicenseTokenFileName. Changing FilePath between calls therefore changes which file
 * is written, read or deleted.
 */
using System;
using System.IO;

namespace Sytavio.Sidekick.LicenseManager {
	public class LicenseTokenStorageFile : LicenseTokenStorageStream {

		private String filePath;

		public LicenseTokenStorageFile() {
			filePath = null;
		}

		public LicenseTokenStorageFile(String filePath) {
			this.filePath = filePath;
		}

		public String FilePath {
			get {
				return filePath;
			}
			set {
				filePath = value;
			}
		}

		protected override void OnPersistLicenseToken(String licenseToken) {
			// FileMode.Create truncates an existing file, so each persist replaces the previous
			// token.
			using (FileStream fileStream = new FileStream((FilePath==null) ? GetLicenseTokenFileName() : FilePath, FileMode.Create, FileAccess.Write)) {
				WriteLicenseToken(fileStream, licenseToken);
				fileStream.Close();
			}
		}

		protected override String OnRestoreLicenseToken() {
			String licenseToken;
			String fileName = ((FilePath==null) ? GetLicenseTokenFileName() : FilePath);

			// A missing file yields null instead of an exception from opening it.
			if (!File.Exists(fileName)) {
				return null;
			}
			using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
					licenseToken = ReadLicenseToken(fileStream);
				fileStream.Close();
			}
			return licenseToken;
		}

		protected override void OnDeleteLicenseToken() {
			String fileName = ((FilePath==null) ? GetLicenseTokenFileName() : FilePath);

			if (!File.Exists(fileName)) {
				return;
			}
			File.Delete(fileName);
		}
	}
}
