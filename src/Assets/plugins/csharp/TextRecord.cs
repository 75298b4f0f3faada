/// <summary>
/// Holds twelve text values for one record, each exposed through a plain get/set property that
/// stores and returns the value with no checks or conversion. The constructor sets ten of the
/// twelve values to empty strings through their setters. Code and Notes are left unset, so they
/// read as null on a new instance until they are assigned.
/// </summary>
public class TextRecord
{

	/// <summary>
	/// Hiding the backing fields from the debugger means each value shows once in variable windows,
	/// through its property, not twice.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string title;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string author;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string code;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string notes;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string key;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string label;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string summary;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string region;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string status;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string origin;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string path;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string owner;

	/// <summary>
	/// Setters accept any value, including null, so an empty default set by the constructor can
	/// later become null.
	/// </summary>
	public string Key
	{
		get
		{
			return key;
		}
		set
		{
			key = value;
		}
	}

	public string Path
	{
		get
		{
			return path;
		}
		set
		{
			path = value;
		}
	}

	public string Label
	{
		get
		{
			return label;
		}
		set
		{
			label = value;
		}
	}

	public string Region
	{
		get
		{
			return region;
		}
		set
		{
			region = value;
		}
	}

	public string Summary
	{
		get
		{
			return summary;
		}
		set
		{
			summary = value;
		}
	}

	public string Author
	{
		get
		{
			return author;
		}
		set
		{
			author = value;
		}
	}

	/// <summary>
	/// The constructor never sets Notes, so it reads null on a fresh record.
	/// </summary>
	public string Notes
	{
		get
		{
			return notes;
		}
		set
		{
			notes = value;
		}
	}

	public string Origin
	{
		get
		{
			return origin;
		}
		set
		{
			origin = value;
		}
	}

	public string Title
	{
		get
		{
			return title;
		}
		set
		{
			title = value;
		}
	}

	/// <summary>
	/// Assigns through the setters, not the fields.
	/// </summary>
	public TextRecord()
	{
		Title = string.Empty;
		Author = string.Empty;
		Key = string.Empty;
		Label = string.Empty;
		Summary = string.Empty;
		Region = string.Empty;
		Status = string.Empty;
		Origin = string.Empty;
		Path = string.Empty;
		Owner = string.Empty;
	}

	/// <summary>
	/// The constructor never sets Code, so it reads null on a fresh record.
	/// </summary>
	public string Code
	{
		get
		{
			return code;
		}
		set
		{
			code = value;
		}
	}

	public string Status
	{
		get
		{
			return status;
		}
		set
		{
			status = value;
		}
	}

	/// <summary>
	/// The constructor sets Owner to empty, so it is not null on a fresh record.
	/// </summary>
	public string Owner
	{
		get
		{
			return owner;
		}
		set
		{
			owner = value;
		}
	}
}
