// Stand-in for the vendor library Aspose.Pdf, which no registry here serves (it needs a paid
// licence). Only the members that the wizard calls are here, doing their work through
// iTextSharp.LGPLv2.Core. License.SetLicense always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text.pdf;

namespace Aspose.Pdf
{
	public class License
	{
		public void SetLicense(Stream stream)
		{
			throw new InvalidOperationException("No licence can be set on this stand-in.");
		}
	}

	public class Document : IDisposable
	{
		internal readonly PdfReader Reader;
		internal readonly List<string> FieldsToFlatten = new List<string>();
		bool decrypted;
		bool optimized;

		public Document(string path) : this(path, null)
		{
		}

		public Document(string path, string password)
		{
			Reader = password == null ? new PdfReader(path) : new PdfReader(path, iTextSharp.text.DocWriter.GetIsoBytes(password));
			Pages = new PageCollection(Reader);
			Form = new Form(this);
			FontUtilities = new FontUtilities(Reader);
		}

		public PageCollection Pages { get; private set; }
		public Form Form { get; private set; }
		public FontUtilities FontUtilities { get; private set; }
		public Annotations.JavascriptAction OpenAction { get; set; }

		/// <summary>The saved file carries no encryption, even when opened with the user password.</summary>
		public void Decrypt()
		{
			decrypted = true;
		}

		/// <summary>Unused objects are dropped and the output is fully compressed.</summary>
		public void OptimizeResources()
		{
			optimized = true;
		}

		public void Save(string path)
		{
			if (OpenAction != null)
			{
				PdfDictionary action = new PdfDictionary(PdfName.Action);
				action.Put(PdfName.S, PdfName.Javascript);
				action.Put(PdfName.Js, new PdfString(OpenAction.Script));
				Reader.Catalog.Put(PdfName.Openaction, action);
			}
			if (optimized)
				Reader.RemoveUnusedObjects();
			PdfStamper stamper;
			PdfReader.AllowOpenWithFullPermissions = decrypted;
			try
			{
				stamper = new PdfStamper(Reader, new FileStream(path, FileMode.Create));
			}
			finally
			{
				PdfReader.AllowOpenWithFullPermissions = false;
			}
			if (optimized)
				stamper.SetFullCompression();
			if (FieldsToFlatten.Count > 0)
			{
				stamper.FormFlattening = true;
				foreach (string name in FieldsToFlatten)
					stamper.PartialFormFlattening(name);
			}
			stamper.Close();
		}

		public void Dispose()
		{
			Reader.Close();
		}
	}

	public class PageCollection
	{
		readonly PdfReader reader;

		internal PageCollection(PdfReader reader)
		{
			this.reader = reader;
		}

		public int Count
		{
			get { return reader.NumberOfPages; }
		}

		/// <summary>Pages are numbered from 1.</summary>
		public Page this[int number]
		{
			get { return new Page(reader, number); }
		}

		public void Delete(int number)
		{
			List<int> kept = new List<int>();
			for (int page = 1; page <= Count; page++)
				if (page != number)
					kept.Add(page);
			reader.SelectPages(kept);
		}
	}

	public class Page
	{
		static readonly HashSet<string> DrawingOperators = new HashSet<string>
		{
			"Tj", "TJ", "'", "\"", "S", "s", "f", "F", "f*", "B", "B*", "b", "b*", "sh", "Do", "BI"
		};
		readonly PdfReader reader;
		readonly int number;

		internal Page(PdfReader reader, int number)
		{
			this.reader = reader;
			this.number = number;
			PdfDictionary resources = reader.GetPageN(number).GetAsDict(PdfName.Resources);
			Resources = resources == null ? null : new Resources(resources);
		}

		public Resources Resources { get; private set; }

		/// <summary>
		/// True when the page's content draws nothing: no text, no painted path, no image and no
		/// XObject. The threshold is not used.
		/// </summary>
		public bool IsBlank(double threshold)
		{
			PdfContentParser parser = new PdfContentParser(new PrTokeniser(reader.GetPageContent(number)));
			List<PdfObject> operands = new List<PdfObject>();
			while (parser.Parse(operands).Count > 0)
			{
				if (DrawingOperators.Contains(operands[operands.Count - 1].ToString()))
					return false;
			}
			return true;
		}
	}

	public class Resources
	{
		internal Resources(PdfDictionary dictionary)
		{
			Images = new ImageCollection(dictionary);
		}

		public ImageCollection Images { get; private set; }
	}

	/// <summary>The image XObjects named in one page's resources.</summary>
	public class ImageCollection
	{
		readonly PdfDictionary resources;

		internal ImageCollection(PdfDictionary resources)
		{
			this.resources = resources;
		}

		List<PdfName> ImageNames()
		{
			List<PdfName> names = new List<PdfName>();
			PdfDictionary xobjects = resources.GetAsDict(PdfName.Xobject);
			if (xobjects != null)
			{
				foreach (PdfName name in xobjects.Keys)
				{
					PdfDictionary xobject = PdfReader.GetPdfObject(xobjects.Get(name)) as PdfDictionary;
					if (xobject != null && PdfName.Image.Equals(xobject.Get(PdfName.Subtype)))
						names.Add(name);
				}
			}
			return names;
		}

		public int Count
		{
			get { return ImageNames().Count; }
		}

		/// <summary>Removes the images from the page and from the file.</summary>
		public void Clear()
		{
			PdfDictionary xobjects = resources.GetAsDict(PdfName.Xobject);
			foreach (PdfName name in ImageNames())
			{
				PdfReader.KillIndirect(xobjects.Get(name));
				xobjects.Remove(name);
			}
		}
	}

	public class FontUtilities
	{
		readonly PdfReader reader;

		internal FontUtilities(PdfReader reader)
		{
			this.reader = reader;
		}

		/// <summary>The fonts of each page's resources, page by page.</summary>
		public Text.Font[] GetAllFonts()
		{
			List<Text.Font> fonts = new List<Text.Font>();
			for (int page = 1; page <= reader.NumberOfPages; page++)
			{
				PdfDictionary resources = reader.GetPageN(page).GetAsDict(PdfName.Resources);
				PdfDictionary pageFonts = resources == null ? null : resources.GetAsDict(PdfName.Font);
				if (pageFonts == null)
					continue;
				foreach (PdfName name in pageFonts.Keys)
				{
					PdfName baseFont = pageFonts.GetAsDict(name).GetAsName(PdfName.Basefont);
					fonts.Add(new Text.Font(PdfName.DecodeName(baseFont.ToString())));
				}
			}
			return fonts.ToArray();
		}
	}

	public class Form
	{
		readonly Document document;

		internal Form(Document document)
		{
			this.document = document;
		}

		public Forms.Field[] Fields
		{
			get
			{
				List<Forms.Field> fields = new List<Forms.Field>();
				foreach (string name in document.Reader.AcroFields.Fields.Keys)
					fields.Add(new Forms.Field(document, name));
				return fields.ToArray();
			}
		}
	}
}

namespace Aspose.Pdf.Text
{
	public class Font
	{
		internal Font(string fontName)
		{
			FontName = fontName;
		}

		public string FontName { get; private set; }
	}
}

namespace Aspose.Pdf.Annotations
{
	public class JavascriptAction
	{
		internal readonly string Script;

		public JavascriptAction(string script)
		{
			Script = script;
		}
	}
}

namespace Aspose.Pdf.Forms
{
	public class Field
	{
		readonly Document document;
		readonly string name;

		internal Field(Document document, string name)
		{
			this.document = document;
			this.name = name;
		}

		/// <summary>The field is turned into page content when the document is saved.</summary>
		public void Flatten()
		{
			document.FieldsToFlatten.Add(name);
		}
	}
}

namespace Aspose.Pdf.Facades
{
	public class PdfFileInfo
	{
		string path;

		public void BindPdf(string path)
		{
			this.path = path;
		}

		/// <summary>True when the file does not open without a password.</summary>
		public bool HasOpenPassword
		{
			get
			{
				try
				{
					new PdfReader(path).Close();
					return false;
				}
				catch (BadPasswordException)
				{
					return true;
				}
			}
		}
	}

	public class PdfJavaScriptStripper
	{
		/// <summary>
		/// Writes the input without its JavaScript: document-level scripts, JavaScript actions
		/// (the open action among them) and additional actions.
		/// </summary>
		public bool Strip(string input, string output)
		{
			PdfReader reader = new PdfReader(input);
			for (int number = 1; number < reader.XrefSize; number++)
				StripObject(reader.GetPdfObject(number));
			PdfStamper stamper = new PdfStamper(reader, new FileStream(output, FileMode.Create));
			stamper.Close();
			reader.Close();
			return true;
		}

		static void StripObject(PdfObject obj)
		{
			if (obj == null || obj.IsIndirect())
				return;
			if (obj.IsDictionary() || obj.IsStream())
			{
				PdfDictionary dictionary = (PdfDictionary)obj;
				dictionary.Remove(PdfName.Aa);
				dictionary.Remove(PdfName.Javascript);
				if (PdfName.Javascript.Equals(dictionary.Get(PdfName.S)))
					dictionary.Remove(PdfName.Js);
				foreach (PdfName key in new List<PdfName>(dictionary.Keys))
					StripObject(dictionary.Get(key));
			}
			else if (obj.IsArray())
			{
				foreach (PdfObject item in ((PdfArray)obj).ArrayList)
					StripObject(item);
			}
		}
	}
}
