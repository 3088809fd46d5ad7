/*
 * Stores the license token in isolated storage, using stream reading and writing inherited from
 * LicenseTokenStorageStream. Each operation obtains a store, works on the file named by FilePath
 * or GetLicenseTokenFileName, and releases the store in a finally block. When StorageFile is null,
 * every call opens and then closes a per-user, per-domain store of its own.
 */
using System;
using System.Security;
using System.IO;
using System.IO.IsolatedStorage;

namespace Sytavio.Sidekick.LicenseManager {
	public class LicenseTokenStorageIsolated : LicenseTokenStorageStream {

		private String _filePath;
		private IsolatedStorageFile storageFile;

		public LicenseTokenStorageIsolated() {
			StorageFile = null;
			_filePath = null;
		}

		public IsolatedStorageFile StorageFile {
			get {
				return storageFile;
			}
			set {
				storageFile = value;
			}
		}

		public String FilePath {
			get {
				return _filePath;
			}
			set {
				_filePath = value;
			}
		}

		private String GetFilePath() {
			return (FilePath == null) ? GetLicenseTokenFileName() : FilePath;
		}

		protected override void OnPersistLicenseToken(String licenseToken) {
			IsolatedStorageFile storFile = GetStorageFile();
			try {
				// FileMode.Create overwrites any earlier token file in the same store.
				using (Stream stream = new IsolatedStorageFileStream(GetFilePath(), FileMode.Create, FileAccess.Write, storFile)) {
					WriteLicenseToken(stream, licenseToken);
					stream.Close();
				}
			} finally {
				ReleaseStorageFile(storFile);
			}
		}

		protected override String OnRestoreLicenseToken() {
			String licenseToken;
			IsolatedStorageFile storFile = GetStorageFile();
			try {
				String filePath = GetFilePath();
				// Stays null when the file is absent, so a missing token is returned as null.
				licenseToken = null;
				if (Exists(storFile, filePath)) {
					using (Stream stream = new IsolatedStorageFileStream(filePath, FileMode.Open, FileAccess.Read, storFile)) {
							licenseToken = ReadLicenseToken(stream);
						stream.Close();
					}
				}
			} finally {
				ReleaseStorageFile(storFile);
			}
			return licenseToken;
		}

		protected override void OnDeleteLicenseToken() {
			IsolatedStorageFile storFile = GetStorageFile();
			try {
				String filePath = GetFilePath();
				if (Exists(storFile, filePath)) {
					DeleteStorageFile(storFile, filePath);
				}
			} finally {
				ReleaseStorageFile(storFile);
			}
		}

		private bool Exists(IsolatedStorageFile storFile, String filePath) {
			String[] fileList = storFile.GetFileNames(filePath);
			// GetFileNames takes a search pattern, and exactly one hit counts as present.
			if (fileList.Length == 1) {
				return true;
			}
			return false;
		}

		private IsolatedStorageFile GetStorageFile() {
			return (StorageFile == null) ? IsolatedStorageFile.GetUserStoreForDomain() : StorageFile;
		}

		/// <summary>
		/// Only stores opened by this class are closed. A store supplied through StorageFile is
		/// left open for its owner.
		/// </summary>
		private void ReleaseStorageFile(IsolatedStorageFile storFile) {
			if (StorageFile == null) {
				storFile.Close();
				storFile.Dispose();
			}
		}

		private void DeleteStorageFile(IsolatedStorageFile storFile, String filePath) {
			if (StorageFile == null) {
				storFile.DeleteFile(filePath);
			}
		}

	}

}
