/*
 * Mirrors the Win32 BROWSEINFO structure field by field, so SHBrowseForFolder can read and fill it
 * through FileDialogs.BrowseForFolder.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class BrowseFolderInfo
{
	public IntPtr Owner = IntPtr.Zero;

	public IntPtr RootFolder = IntPtr.Zero;

	public string DisplayName;

	public string Title;

	public uint Flags;

	public IntPtr Callback = IntPtr.Zero;

	public IntPtr LParam = IntPtr.Zero;

	public int ImageIndex;
}
