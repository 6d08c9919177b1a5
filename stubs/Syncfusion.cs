// Stand-in for the vendor library Syncfusion.Pdf (with Syncfusion.Licensing), which no registry
// here serves (it needs a paid licence). Only the members that the wizard calls are here,
// encrypting through iTextSharp.LGPLv2.Core. RegisterLicense always refuses.
using System;
using System.IO;
using iTextSharp.text.pdf;

namespace Syncfusion.Licensing
{
	public static class SyncfusionLicenseProvider
	{
		public static void RegisterLicense(string licenseKey)
		{
			throw new InvalidOperationException("No licence can be registered on this stand-in.");
		}
	}
}

namespace Syncfusion.Pdf.Security
{
	[Flags]
	public enum PdfPermissionsFlags
	{
		/// <summary>No permission beyond opening the document.</summary>
		Default = 0
	}

	public class PdfSecurity
	{
		public string UserPassword { get; set; }
		public string OwnerPassword { get; set; }
		public PdfPermissionsFlags Permissions { get; set; }
	}
}

namespace Syncfusion.Pdf.Parsing
{
	public class PdfLoadedDocument
	{
		readonly PdfReader reader;

		public PdfLoadedDocument(string path)
		{
			reader = new PdfReader(path);
			Security = new Security.PdfSecurity();
		}

		public Security.PdfSecurity Security { get; private set; }

		/// <summary>Writes the document encrypted with the passwords and permissions of Security.</summary>
		public void Save(string path)
		{
			using (FileStream output = new FileStream(path, FileMode.Create))
				PdfEncryptor.Encrypt(reader, output, PdfWriter.STRENGTH128BITS, Security.UserPassword,
					Security.OwnerPassword, (int)Security.Permissions);
		}

		public void Close(bool completely)
		{
			reader.Close();
		}
	}
}
