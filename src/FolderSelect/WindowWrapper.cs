/*
 * Wraps a raw window handle as an IWin32Window, so a native window can be passed where WinForms
 * expects an owner.
 */
using System;
using System.Windows.Forms;

namespace FolderSelect
{
	public class WindowWrapper : IWin32Window
	{
		private IntPtr handle;

		public WindowWrapper(IntPtr handle)
		{
			this.handle = handle;
		}

		public IntPtr Handle
		{
			get
			{
				return handle;
			}
		}
	}
}
