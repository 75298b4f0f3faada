/*
 * Declares Windows entry points for the shell folder picker and the common open and save dialogs.
 * A folder pick goes through BrowseForFolder, whose returned item ID list pointer
 * GetPathFromIdList turns into a path. The file dialogs fill the passed OpenFileName in place.
 */
using System;
using System.Runtime.InteropServices;

public class FileDialogs
{
	[DllImport("shell32.dll", EntryPoint = "SHGetPathFromIDList", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
	public static extern bool GetPathFromIdList([In] IntPtr idList, [In][Out] char[] path);

	[DllImport("Comdlg32.dll", EntryPoint = "GetOpenFileName", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
	public static extern bool GetOpenFileName([In][Out] OpenFileName info);

	[DllImport("shell32.dll", EntryPoint = "SHBrowseForFolder", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
	public static extern IntPtr BrowseForFolder([In][Out] BrowseFolderInfo info);

	[DllImport("Comdlg32.dll", EntryPoint = "GetSaveFileName", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
	public static extern bool GetSaveFileName([In][Out] OpenFileName info);
}
