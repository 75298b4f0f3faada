/*
 * Mirrors the Win32 OPENFILENAME structure in field order for GetOpenFileName and GetSaveFileName,
 * which read its settings and write the chosen file back.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class OpenFileName
{
	/// <summary>
	/// Set this to Marshal.SizeOf of this class before each call, or the dialog functions reject
	/// the structure.
	/// </summary>
	public int Size;

	public IntPtr OwnerHandle = IntPtr.Zero;

	public IntPtr InstanceHandle = IntPtr.Zero;

	public string Filter;

	public string CustomFilter;

	public int MaxCustomFilter;

	public int FilterIndex;

	public string FileName;

	public int MaxFile;

	public string FileTitle;

	public int MaxFileTitle;

	public string InitialDirectory;

	public string Title;

	public int Flags;

	public short FileOffset;

	public short FileExtension;

	public string DefaultExtension;

	public IntPtr CustomData = IntPtr.Zero;

	public IntPtr Hook = IntPtr.Zero;

	public string TemplateName;

	public IntPtr ReservedPointer = IntPtr.Zero;

	public int ReservedDword;

	public int FlagsEx;
}
