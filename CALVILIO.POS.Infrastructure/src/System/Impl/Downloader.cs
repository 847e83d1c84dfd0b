/*
 * Fetches a URL's whole response body into memory and can also write it to a file, replacing any
 * existing content.
 */
namespace CALVILIO.POS.Infrastructure.System.Impl
{
	using global::System;
	using global::System.IO;
	using global::System.Net;

	public class Downloader : IDownloader
	{
		#region IDownloader Members
		public byte[] DownloadToMemory(string url)
		{
			WebRequest req = WebRequest.Create(url);
			using (WebResponse rsp = req.GetResponse())
			{
				using (Stream responseStream = rsp.GetResponseStream())
				{
					using (MemoryStream s = new MemoryStream())
					{
						int bytesRead;
						byte[] buffer = new byte[4096];
						do
						{
							// Reads 4 KB at a time until Read returns 0; the last pass writes zero
							// bytes.
							bytesRead = responseStream.Read(buffer, 0, buffer.Length);
							s.Write(buffer, 0, bytesRead);
						} while (bytesRead > 0);

						// GetBuffer can be longer than the data written, so only s.Length bytes
						// are copied out.
						byte[] result = new byte[s.Length];

						Array.Copy(s.GetBuffer(), result, result.Length);
						return result;
					}
				}
			}
		}

		public void DownloadToFile(string url, string fileName)
		{
			byte[] buffer = DownloadToMemory(url);
			File.WriteAllBytes(fileName, buffer);
		}

		#endregion
	}
}
