/*
 * Removes the checkbox from one TreeView node by sending the native TVM_SETITEM message with the
 * node's state image cleared; the private struct mirrors the Win32 TVITEM layout.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EMLConverterWizard
{
	public static class TreeViewExtensions
	{
		private const int TVIF_STATE = 8;
		private const int TVIS_STATEIMAGEMASK = 0xF000;
		private const int TV_FIRST = 0x1100;
		private const int TVM_SETITEM = TV_FIRST + 63;

		public static void HideCheckBox(this TreeNode node)
		{
			TreeViewItem tvi = new TreeViewItem();
			tvi.HItem = node.Handle;
			tvi.Mask = TVIF_STATE;
			tvi.StateMask = TVIS_STATEIMAGEMASK;
			// Only bits in StateMask are written, so State 0 clears the state image that holds the
			// checkbox and leaves the selection and expansion bits alone.
			tvi.State = 0;
			SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
		}

		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TreeViewItem Param);

		/// <summary>
		/// Field order and types must match TVITEM exactly for SendMessage to read the item
		/// correctly.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
		private struct TreeViewItem
		{
			public int Mask;
			public IntPtr HItem;
			public int State;
			public int StateMask;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string Text;
			public int TextMax;
			public int Image;
			public int SelectedImage;
			public int Children;
			public IntPtr Param;
		}
	}
}
