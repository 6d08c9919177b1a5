using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using EMLConverterWizard;

// Mono's WinForms is not safe for windows on several test threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EMLConverterWizard.Tests
{
	/// <summary>A MainWindow as the program builds it, its private parts reached by name, and sample PDFs.</summary>
	static class Wizard
	{
		public static T Get<T>(MainWindow window, string name)
		{
			return (T)typeof(MainWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
		}

		public static void Set(MainWindow window, string name, object value)
		{
			typeof(MainWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, value);
		}

		public static object Call(MainWindow window, string name, params object[] args)
		{
			foreach (MethodInfo method in typeof(MainWindow).GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				if (method.Name == name && method.GetParameters().Length == args.Length)
					return method.Invoke(window, args);
			throw new MissingMethodException(name);
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "wizard-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Page 1: Courier text, an image and a filled text field; page 2 blank. The document has a
		/// document-level script, a JavaScript open action and an object that nothing uses.
		/// </summary>
		public static string MakeSample(string folder, string name)
		{
			string path = Path.Combine(folder, name);
			Document document = new Document();
			PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
			document.Open();
			document.Add(new Paragraph("Hello", new iTextSharp.text.Font(iTextSharp.text.Font.COURIER, 12)));
			iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(2, 2, 1, 8, new byte[] { 0, 255, 255, 0 });
			image.SetAbsolutePosition(100, 300);
			writer.DirectContent.AddImage(image);
			TextField field = new TextField(writer, new iTextSharp.text.Rectangle(50, 600, 200, 620), "name");
			field.Text = "Alice";
			writer.AddAnnotation(field.GetTextField());
			writer.AddJavaScript("app.alert('document');");
			writer.SetOpenAction(PdfAction.JavaScript("app.alert('open');", writer));
			writer.AddToBody(new PdfString("unused-object"));
			document.NewPage();
			writer.PageEmpty = false;
			document.Close();
			return path;
		}

		/// <summary>Runs one file through ProcessPdfFiles with the given option checked.</summary>
		public static string Run(string option, Action<MainWindow> prepare = null)
		{
			string source = NewFolder();
			string output = NewFolder();
			MainWindow window = new MainWindow();
			Get<RadioButton>(window, option).Checked = true;
			if (prepare != null)
				prepare(window);
			Call(window, "ProcessPdfFiles", 0, 6, output, MakeSample(source, "sample.pdf"), "");
			return output;
		}
	}
}
