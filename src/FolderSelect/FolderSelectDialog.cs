using System;
using System.Windows.Forms;

namespace FolderSelect
{
	/// <summary>
	/// Asks for a folder with a FolderBrowserDialog owned by the given window handle.
	/// </summary>
	public class FolderSelectDialog
	{
		public string FileName { get; private set; }

		public bool ShowDialog(IntPtr owner)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(new WindowWrapper(owner)) != DialogResult.OK)
					return false;
				FileName = dialog.SelectedPath;
				return true;
			}
		}
	}
}
