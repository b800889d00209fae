/*
 * Checks a remote update file for firmware lists, downloads each listed firmware file into the
 * roaming data folder, and records the parsed set in InternalConstants.FirmwareFiles.
 * CheckFirmwareAvailable has the DoWork handler signature and fetches the update text, retrying
 * once against the primary address on failure. It then passes the first URL after the <URLList>
 * marker to DownloadFirmware and, when a connection exists, the <OptionalURLs> line to
 * DownloadOptionalFirmware. Order matters: DownloadFirmware resets the shared file list and the
 * optional step appends to it. Failures are written through Methods.LogError, and the check
 * reports status 1 through SetFirmwareCheckStatus.
 */
using System;
using System.ComponentModel;
using System.IO;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using DraveFen.DorveLia;
using System.Windows.Forms;
using System.Net;
using System.Linq;

namespace DraveFen.DorveLia
{
    public partial class Settings : Telerik.WinControls.UI.RadForm
    {
		private void CheckFirmwareAvailable(object sender, DoWorkEventArgs e)
        {
            string result = string.Empty;

			bool ErrorOccurred = false;

			// The primary address is the default; holding both Alt and Control when the check runs
			// selects the alternate address instead.
			string DownloadURL = InternalConstants.PrimaryUpdateURL;
			if (ModifierKeys.HasFlag(Keys.Alt))
			{
				if (ModifierKeys.HasFlag(Keys.Control))
				{
					DownloadURL = "http://logtagrecorders.com/TestDownloads/firmware_update.txt";
				}
			}

			try
			{
				using (WebClient downloader = new WebClient())
				{
					result = System.Text.Encoding.UTF8.GetString(downloader.DownloadData(DownloadURL));
				}
			}
			catch (Exception ex)
			{
				string[] message ={"WebClient Error: Error Trying to Check URL...", DownloadURL, "\r\n", DateTime.Now.ToString(), "\r\n", ex.Message, "\r\n"};
				Methods.LogError(string.Concat(message));
				ErrorOccurred = true;
			}

			// The retry always uses the primary address, so if the first attempt already used it,
			// the same request is simply repeated once.
			if (ErrorOccurred)
			{
				try
				{
					using (WebClient downloader = new WebClient())
					{
						result = System.Text.Encoding.UTF8.GetString(downloader.DownloadData(InternalConstants.PrimaryUpdateURL));
						ErrorOccurred = false;
					}
				}
				catch (Exception ex)
				{
					string[] message ={"WebClient Error: Error Trying to Check URL...", InternalConstants.PrimaryUpdateURL, "\r\n", DateTime.Now.ToString(), "\r\n", ex.Message, "\r\n"};
					Methods.LogError(string.Concat(message));
					ErrorOccurred = true;
				}
			}

            // An empty response is treated the same as a download error, and status 1 is the code
            // used on every failure path in this method.
            if (ErrorOccurred || result.Length == 0)
            {
                SetFirmwareCheckStatus(1);
            }
            else
            {
                try
                {
					string URLs = "";
					string OptionalURLs = "";

                    int num = 0;
                    int startIndex = result.IndexOf("<URLList>");
					// num2 keeps the marker position so both the URL search and the optional-list
					// search start from <URLList>.
					int num2 = startIndex;
					if (startIndex == -1)
					{
						Methods.LogError(string.Concat("Error: No URL list found in the update file. ", DateTime.Now.ToString(), "\r\n\r\n"));
						SetFirmwareCheckStatus(1);
						return;
					}
                    startIndex = result.IndexOf("http", num2);
                    if (startIndex > -1)
                    {
                        num = result.IndexOf("\r\n", startIndex);
                        if (num == -1)
                        {
                            num = result.IndexOf("\n", startIndex);
                        }
                        URLs = result.Substring(startIndex, num - startIndex);

						DownloadFirmware(URLs);
                    }
                    startIndex = result.IndexOf("<OptionalURLs>", num2);
                    if (startIndex > -1)
                    {
                        if (new DraveFen.Update.CFirmwareUpdate().HasInternetConnection())
                        {
                            // 14 is the length of "<OptionalURLs>", so the optional URL is the
                            // rest of the marker's own line.
                            startIndex += 14;
                            num = result.IndexOf("\r\n", startIndex);
                            if (num == -1)
                            {
                                num = result.IndexOf("\n", startIndex);
                            }
                            OptionalURLs = result.Substring(startIndex, num - startIndex);
							DownloadOptionalFirmware(OptionalURLs);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string[] message = { "Exception 70986 (", DateTime.Now.ToString(), "\r\n", ex.Message, "\r\n\r\n" };
                    Methods.LogError(string.Concat(message));
                    SetFirmwareCheckStatus(1);
                }
            }
        }

        private void DownloadFirmware(String DownloadURL) 
        {
            // Clearing first means any failure below leaves an empty list rather than stale
            // entries, and DownloadOptionalFirmware relies on this list already existing.
            InternalConstants.FirmwareFiles = new FirmwareFile[0];
            try
            {
                string result = string.Empty;

                using (WebClient client = new WebClient())
                {
                    result = System.Text.Encoding.UTF8.GetString(client.DownloadData(DownloadURL));
                }
                // A response of 10 characters or fewer is treated as having no list.
                if (result.Length > 10)
                {
                    // LF-only text is converted to CRLF before saving; text that already contains
                    // any CRLF is kept as is.
                    if (result.IndexOf("\r\n") == -1)
                    {
                        result = result.Replace("\n", "\r\n");
                    }
                    // DownloadOptionalFirmware writes the same file name, so the saved copy is the
                    // last list downloaded.
                    File.WriteAllText(System.IO.Path.Combine(InternalConstants.RoamingPath, "DraveFen Programs.txt"), result);
                    int start = 0;
                    int hi = 0;
                    // The base address is the list URL with the list file name removed, and each
                    // item name is joined onto it.
                    string Filename = DownloadURL.Replace("DraveFen Programs.txt", "");
					string strDownloadPath = "";
                    while (start != -1)
                    {
						start = result.IndexOf("<item>", start + 1);
						if (start == -1)
						{
							break;
						}
						// 6 is the length of "<item>". For "<item>a.bin</item>" found at 5, the
						// name starts at 11, hi is 16, and the length is 5.
						hi = result.IndexOf("</item>", start + 6);
                        string FilenameNoURL = result.Substring(start + 6, hi - start - 6);
						strDownloadPath = System.IO.Path.Combine(Filename, FilenameNoURL);

                        // Names that would resolve outside the data folder are logged and skipped,
                        // and the remaining items are still downloaded.
                        string localPath = GetRoamingFilePath(FilenameNoURL);
                        if (localPath == null)
                        {
                            Methods.LogError(string.Concat("Error: Firmware file name is outside the application data folder. ", FilenameNoURL, " ", DateTime.Now.ToString(), "\r\n\r\n"));
                            continue;
                        }

                        downloader = new WebClient();
                        downloader.DownloadFile(new Uri(strDownloadPath), localPath);
                    }
                    // The list is parsed only after every file downloads, so an exception in the
                    // loop leaves FirmwareFiles empty.
                    InternalConstants.FirmwareFiles = Methods.GetFirmwareFiles(result.Trim());
                }
            }
            catch (Exception ex)
            {
                string[] message ={ "Error Trying to Download Firmware Files...", DateTime.Now.ToString(), "\r\n", ex.Message, "\r\n\r\n" };
                Methods.LogError(string.Concat(message));
            }
        }

		/// <summary>
		/// Follows the same steps as DownloadFirmware, but it keeps the existing FirmwareFiles
		/// entries and adds the optional ones.
		/// </summary>
		private void DownloadOptionalFirmware(String DownloadURL)
		{
			try
			{
				string result = string.Empty;
				using (WebClient client = new WebClient())
				{
					result = System.Text.Encoding.UTF8.GetString(client.DownloadData(DownloadURL));
				}

				if (result.Length > 10)
				{
					if (result.IndexOf("\r\n") == -1)
					{
						result = result.Replace("\n", "\r\n");
					}
					File.WriteAllText(System.IO.Path.Combine(InternalConstants.RoamingPath, "DraveFen Programs.txt"), result);
					int start = 0;
					int hi = 0;

					string Filename = DownloadURL.Replace("DraveFen Programs.txt", "");

					string strDownloadPath = "";
					while (start != -1)
					{
						start = result.IndexOf("<item>", start + 1);
						if (start == -1)
						{
							break;
						}
						hi = result.IndexOf("</item>", start + 6);
						string FilenameNoURL = result.Substring(start + 6, hi - start - 6);
						strDownloadPath = System.IO.Path.Combine(Filename, FilenameNoURL);

						string localPath = GetRoamingFilePath(FilenameNoURL);
						if (localPath == null)
						{
							Methods.LogError(string.Concat("Error: Firmware file name is outside the application data folder. ", FilenameNoURL, " ", DateTime.Now.ToString(), "\r\n\r\n"));
							continue;
						}

						downloader = new WebClient();
						downloader.DownloadFile(new Uri(strDownloadPath), localPath);
					}

					// Concat keeps the main firmware entries first and appends the optional
					// entries after them.
					InternalConstants.FirmwareFiles = InternalConstants.FirmwareFiles.Concat(Methods.GetFirmwareFiles(result.Trim())).ToArray();

				}
			}
			catch (Exception ex)
			{
				string[] message = { "Error Trying to Download Firmware Files...", DateTime.Now.ToString(), "\r\n", ex.Message, "\r\n\r\n" };
				Methods.LogError(string.Concat(message));
			}
		}

		/// <summary>
		/// Returns the absolute path of fileName inside the roaming folder, or the current
		/// directory if none is set, or null if it resolves elsewhere.
		/// </summary>
		private static string GetRoamingFilePath(string fileName)
		{
			string root = string.IsNullOrEmpty(InternalConstants.RoamingPath) ? Directory.GetCurrentDirectory() : InternalConstants.RoamingPath;
			string basePath = System.IO.Path.GetFullPath(root);
			string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, fileName));
			// A trailing separator in the prefix stops a sibling such as "Data2" from matching
			// root "Data". A name like "..\x.bin" resolves to the parent folder and yields null.
			string prefix = basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + System.IO.Path.DirectorySeparatorChar;
			if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}
			return fullPath;
		}

	}
}
