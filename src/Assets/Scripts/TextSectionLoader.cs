/*
 * Loads a tab-separated table from a Resources asset, a WWW download or a caller's string, and
 * parses it into rows keyed by their first cell. Callers can then read, set and export cells. Each
 * loader stores the text in rawText and calls ParseTabText, which clears and rebuilds the shared
 * sections table before the optional callback receives the raw text. Getters, setters and
 * ExportTabSeparated all work on that one table, so a successful load discards earlier edits. The
 * lettered variants of each method behave the same as one another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TextSectionLoader
{
    /// <summary>
    /// Callback type; every loader passes it the full raw text, not the parsed table.
    /// </summary>
    public delegate void TextReceivedHandler(string text);

    /// <summary>
    /// Maps row id to (column header to cell text). Only non-empty cells are stored, so a missing
    /// key means the cell was blank or never set.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> sections = new  System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();

    /// <summary>
    /// Last text handed to ParseTabText, kept so the callback can receive it after parsing.
    /// </summary>
    private string rawText;

    public TextSectionLoader()
    {
        rawText = string.Empty;
    }

    /// <summary>
    /// Coroutine: Resources.Load runs synchronously, then the routine yields once, so parsing and
    /// the callback happen on a later resume. For a text asset, ToString gives its text. If nothing
    /// is found at resourcePath, the table and rawText stay as they were and onComplete is not
    /// invoked.
    /// </summary>
    public IEnumerator StreamResourceText(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    /// <summary>
    /// Empties both the raw text and the parsed table; every ClearText variant does the same.
    /// </summary>
    public void ClearTextA()
    {
        rawText = string.Empty;
        sections.Clear();
    }

    /// <summary>
    /// The invariant culture keeps a dot as the decimal separator, matching GetFloatValueG's
    /// invariant parse; for example, 2.5f is stored as "2.5" on any locale.
    /// </summary>
    public void SetFloatSectionA(string rowId, string column, float value)
    {
        SetSectionValue(rowId, column, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    }

    /// <summary>
    /// Same as StreamResourceText.
    /// </summary>
    public IEnumerator StreamResourceTextB(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    /// <summary>
    /// Returns the live table, not a copy, so changes made through it are seen by every getter and
    /// by ExportTabSeparated.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableA()
    {
        return sections;
    }

    /// <summary>
    /// Same as GetSectionTableA.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableB()
    {
        return sections;
    }

    /// <summary>
    /// Coroutine that downloads sourceUrl with WWW; yielding the request resumes once the download
    /// ends. On error it only logs, which leaves the old table in place and skips onComplete. On
    /// success the response text replaces rawText and is parsed before the callback runs.
    /// </summary>
    public IEnumerator StreamWwwText(string sourceUrl, TextReceivedHandler onComplete = null)
    {
        WWW request = new WWW(sourceUrl);
        Debug.Log(request.url);
        yield return request;

        if (request.error != null)
        {
            Debug.Log("TabFile error:" + request.error + request.url);
        }
        else if (request.isDone)
        {
            Debug.Log("TabFile isDone:");
            rawText = request.text;
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }


        }
    }

    /// <summary>
    /// Same as SetFloatSectionA.
    /// </summary>
    public void SetFloatSectionB(string rowId, string column, float value)
    {
        SetSectionValue(rowId, column, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
    /// <summary>
    /// Same as ClearTextA.
    /// </summary>
    public void ClearTextB()
    {
        rawText = string.Empty;
        sections.Clear();
    }

    /// <summary>
    /// Writes one cell, creating the row if needed. The key column's name is taken from the first
    /// key of the first row found by enumerating sections, or "id" when the table is empty. A new
    /// row stores rowId under that name, so exports show it the same way as parsed rows.
    /// </summary>
    public void SetSectionValue(string rowId, string column, string value)
    {
        string keyColumn = "id";
        bool keyFound = false;
        // Stops after the first cell of the first row; the flag breaks out of the outer loop as
        // well.
        foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<string, string>> rowEntry in sections)
        {
            foreach (System.Collections.Generic.KeyValuePair<string, string> cellEntry in rowEntry.Value)
            {
                keyColumn = cellEntry.Key;
                keyFound = true;
                break;
            }
            if (keyFound)
            {
                break;
            }
        }


        // Example: on an empty table, SetSectionValue("7", "hp", "10") adds row "7" as {id: "7",
        // hp: "10"}. If column equals the key column name, the second Add throws because that key
        // is already present.
        if (!sections.ContainsKey(rowId))
        {
            System.Collections.Generic.Dictionary<string, string> newRow = new System.Collections.Generic.Dictionary<string, string>();
            newRow.Add(keyColumn, rowId);
            newRow.Add(column, value);
            sections.Add(rowId, newRow);
        }
        else
        {
            // The existing row is changed in place: an existing cell is overwritten, and a new
            // column is added to this row only.
            System.Collections.Generic.Dictionary<string, string> existingRow = new System.Collections.Generic.Dictionary<string, string>();
            existingRow = sections[rowId];
            if (!existingRow.ContainsKey(column))
            {
                existingRow.Add(column, value);

            }
            else
            {
                sections[rowId][column] = value;
            }
        }
    }

    /// <summary>
    /// Same as GetSectionTableA.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableC()
    {
        return sections;
    }

    /// <summary>
    /// Same as StreamResourceText.
    /// </summary>
    public IEnumerator StreamResourceTextC(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    /// <summary>
    /// Returns 0 for an empty table, unknown row or missing column, so a blank cell and a real 0
    /// look the same. int.Parse uses the current culture and throws FormatException on text such as
    /// "2.5".
    /// </summary>
    public int GetIntValueA(string rowId, string column)
    {
        if (sections.Count < 1)
        {
            return 0;
        }
        System.Collections.Generic.Dictionary<string, string> row = new System.Collections.Generic.Dictionary<string, string>();
        if (!sections.ContainsKey(rowId))
        {
            return 0;
        }
        row = sections[rowId];
        if (row.Count < 1)
        {
            return 0;
        }
        if (!row.ContainsKey(column))
        {
            return 0;
        }

        return int.Parse(row[column]);
    }


    /// <summary>
    /// Writes the table as tab-separated text and overwrites filePath. The header lists each column
    /// in the order first met while enumerating rows. Each row then gets one cell per header
    /// column, left blank where the row lacks that column.
    /// </summary>
    public void ExportTabSeparated(string filePath)
    {
        string content = string.Empty;
        bool found = false;
        // Holds the distinct column names found so far; columnCount is how many slots are filled.
        string[] columns = new string[255];
        int columnCount = 0;
        foreach (KeyValuePair<string, System.Collections.Generic.Dictionary<string, string>> kvp in sections)
        {
            foreach (KeyValuePair<string, string> kvp2 in kvp.Value)
            {
                found = false;
                // A linear search keeps each name once, even when several rows share it.
                for (int index = 0; index < columnCount; index++)
                {
                    if (columns[index] == kvp2.Key)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    columns[columnCount++] = kvp2.Key;
                    content = content + kvp2.Key + "\t";
                }
            }
        }
        // Example: rows {id: 1, a: x} and {id: 2, b: y} give the header "id\ta\tb\t", then
        // "1\tx\t\t" and "2\t\ty\t". Each line ends with a tab, which ParseTabText reads as one
        // extra empty cell and skips.
        content += "\n";
        foreach (KeyValuePair<string, System.Collections.Generic.Dictionary<string, string>> kvp in sections)
        {
            for (int index = 0; index < columnCount; index++)
            {
                if (kvp.Value.ContainsKey(columns[index]))
                {
                    content = content + kvp.Value[columns[index]] + "\t";
                }
                else
                {
                    content += "\t";
                }
            }
            content += "\n";
        }
        System.IO.StreamWriter writer;
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
        // Both branches call CreateText, which creates the file or truncates an existing one.
        if (!fileInfo.Exists)
        {
            writer = fileInfo.CreateText();
        }
        else
        {
            writer = fileInfo.CreateText();
        }
        // WriteLine adds one more newline after the last row's. ParseTabText skips the resulting
        // empty lines because their first cell is empty.
        writer.WriteLine(content);
        writer.Close();
        writer.Dispose();
    }

    /// <summary>
    /// Same as ClearTextA.
    /// </summary>
    public void ClearTextC()
    {
        rawText = string.Empty;
        sections.Clear();
    }

    /// <summary>
    /// Same as StreamWwwText.
    /// </summary>
    public IEnumerator StreamWwwTextB(string sourceUrl, TextReceivedHandler onComplete = null)
    {
        WWW request = new WWW(sourceUrl);
        Debug.Log(request.url);

        yield return request;

        if (request.error != null)
        {
            Debug.Log("TabFile error:" + request.error + request.url);
        }
        else if (request.isDone)
        {
            Debug.Log("TabFile isDone:");
            rawText = request.text;
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }


        }
    }

    /// <summary>
    /// Same as StreamWwwText.
    /// </summary>
    public IEnumerator StreamWwwTextC(string sourceUrl, TextReceivedHandler onComplete = null)
    {
        WWW request = new WWW(sourceUrl);
        Debug.Log(request.url);

        yield return request;

        if (request.error != null)
        {
            Debug.Log("TabFile error:" + request.error + request.url);
        }
        else if (request.isDone)
        {
            Debug.Log("TabFile isDone:");
            rawText = request.text;
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }




        }
    }

    /// <summary>
    /// Parses text supplied by the caller synchronously, then passes it to onComplete; no coroutine
    /// is needed.
    /// </summary>
    public void ApplyNewlineTableA(string text, TextReceivedHandler onComplete = null)
    {
        rawText = text;
        ParseTabText();
        if (onComplete != null)
        {
            onComplete(rawText);
        }
    }

    /// <summary>
    /// Same as StreamWwwText.
    /// </summary>
    public IEnumerator StreamWwwTextE(string sourceUrl, TextReceivedHandler onComplete = null)
    {
        WWW request = new WWW(sourceUrl);
        Debug.Log(request.url);

        yield return request;

        if (request.error != null)
        {
            Debug.Log("TabFile error:" + request.error + request.url);
        }
        else if (request.isDone)
        {
            Debug.Log("TabFile isDone:");
            rawText = request.text;
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }




        }
    }

    /// <summary>
    /// value + string.Empty formats the int with its default ToString, which GetIntValueA reads
    /// back with int.Parse.
    /// </summary>
    public void SetIntSectionB(string rowId, string column, int value)
    {
        SetSectionValue(rowId, column, value + string.Empty);

    }

    /// <summary>
    /// Same as SetIntSectionB.
    /// </summary>
    public void SetIntSection(string rowId, string column, int value)
    {
        SetSectionValue(rowId, column, value + string.Empty);

    }

    /// <summary>
    /// Same as GetIntValueA.
    /// </summary>
    public int GetIntValueC(string rowId, string column)
    {
        if (sections.Count < 1)
        {
            return 0;
        }
        System.Collections.Generic.Dictionary<string, string> row = new System.Collections.Generic.Dictionary<string, string>();
        if (!sections.ContainsKey(rowId))
        {
            return 0;
        }
        row = sections[rowId];
        if (row.Count < 1)
        {
            return 0;
        }
        if (!row.ContainsKey(column))
        {
            return 0;
        }

        return int.Parse(row[column]);
    }

    /// <summary>
    /// Same as GetSectionTableA.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableD()
    {
        return sections;
    }

    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableE()
    {
        return sections;
    }

    /// <summary>
    /// Same as ClearTextA.
    /// </summary>
    public void ClearTextD()
    {
        rawText = string.Empty;
        sections.Clear();
    }

    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableF()
    {
        return sections;
    }

    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableG()
    {
        return sections;
    }

    /// <summary>
    /// Same as StreamWwwText.
    /// </summary>
    public IEnumerator StreamWwwTextD(string sourceUrl, TextReceivedHandler onComplete = null)
    {
        WWW request = new WWW(sourceUrl);
        Debug.Log(request.url);

        yield return request;

        if (request.error != null)
        {
            Debug.Log("TabFile error:" + request.error + request.url);
        }
        else if (request.isDone)
        {
            Debug.Log("TabFile isDone:");
            rawText = request.text;
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    /// <summary>
    /// Same as GetIntValueA.
    /// </summary>
    public int GetIntValueG(string rowId, string column)
    {
        if (sections.Count < 1)
        {
            return 0;
        }
        System.Collections.Generic.Dictionary<string, string> row = new System.Collections.Generic.Dictionary<string, string>();
        if (!sections.ContainsKey(rowId))
        {
            return 0;
        }
        row = sections[rowId];
        if (row.Count < 1)
        {
            return 0;
        }
        if (!row.ContainsKey(column))
        {
            return 0;
        }

        return int.Parse(row[column]);
    }

    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableH()
    {
        return sections;
    }

    public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> GetSectionTableI()
    {
        return sections;
    }

    /// <summary>
    /// Same as StreamResourceText.
    /// </summary>
    public IEnumerator StreamResourceTextH(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    /// <summary>
    /// Same as StreamWwwText.
    /// </summary>
    public IEnumerator StreamWwwTextF(string sourceUrl, TextReceivedHandler onComplete = null)
    {
        WWW request = new WWW(sourceUrl);
        Debug.Log(request.url);

        yield return request;

        if (request.error != null)
        {
            Debug.Log("TabFile error:" + request.error + request.url);
        }
        else if (request.isDone)
        {
            Debug.Log("TabFile isDone:");
            rawText = request.text;
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }
    public IEnumerator StreamResourceTextI(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }
    /// <summary>
    /// Returns the stored text, or string.Empty for an empty table, unknown row or missing column.
    /// Blank cells are never stored, so they also give string.Empty.
    /// </summary>
    public string GetStringValueG(string rowId, string column)
    {
        if (sections.Count < 1)
        {
            return string.Empty;
        }
        System.Collections.Generic.Dictionary<string, string> row = new System.Collections.Generic.Dictionary<string, string>();
        if (!sections.ContainsKey(rowId))
        {
            return string.Empty;
        }
        row = sections[rowId];
        if (row.Count < 1)
        {
            return string.Empty;
        }

        if (!row.ContainsKey(column))
        {
            return string.Empty;
        }

        return row[column];
    }

    /// <summary>
    /// Returns 0 when the table, row or column is missing. It parses with the invariant culture, so
    /// text written by the SetFloatSection methods, such as "1.5", reads as 1.5 whatever the
    /// current locale. Non-numeric text makes float.Parse throw.
    /// </summary>
    public float GetFloatValueG(string rowId, string column)
    {
        if (sections.Count < 1)
        {
            return 0f;
        }
        System.Collections.Generic.Dictionary<string, string> row = new System.Collections.Generic.Dictionary<string, string>();
        if (!sections.ContainsKey(rowId))
        {
            return 0f;
        }
        row = sections[rowId];
        if (row.Count < 1)
        {
            return 0;
        }
        if (!row.ContainsKey(column))
        {
            return 0;
        }

        return float.Parse(row[column], System.Globalization.CultureInfo.InvariantCulture);
    }

    public IEnumerator StreamResourceTextE(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();
            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    public void ClearTextE()
    {
        rawText = string.Empty;
        sections.Clear();
    }

    /// <summary>
    /// Same as GetStringValueG.
    /// </summary>
    public string GetStringValueD(string rowId, string column)
    {
        if (sections.Count < 1)
        {
            return string.Empty;
        }
        System.Collections.Generic.Dictionary<string, string> row = new System.Collections.Generic.Dictionary<string, string>();
        if (!sections.ContainsKey(rowId))
        {
            return string.Empty;
        }
        row = sections[rowId];
        if (row.Count < 1)
        {
            return string.Empty;
        }

        if (!row.ContainsKey(column))
        {
            return string.Empty;
        }

        return row[column];
    }

    public IEnumerator StreamResourceTextF(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();
            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    public IEnumerator StreamResourceTextG(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();
            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    public IEnumerator StreamResourceTextD(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    /// <summary>
    /// Rebuilds sections from rawText. The first line is the header, and each later line becomes a
    /// row keyed by its first cell. Each non-empty cell is stored under the header name at the same
    /// position.
    /// </summary>
    void ParseTabText()
    {
        Debug.Log(rawText);
        // Cleared first so that a reload replaces the old rows rather than merging with them.
        sections.Clear();
        // Splits on newline and then strips carriage returns, so LF and CRLF files parse the same
        // way.
        string[] lines = rawText.Split((char)10);
        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
        {
            lines[lineIndex] = lines[lineIndex].Replace("\r", string.Empty);
        }
        // Splits on tab. An empty rawText gives a single empty line, so the header is one empty
        // name and no rows are added.
        string[] header = lines[0].Split((char)9);

        for (int lineIndex = 1; lineIndex < lines.Length; lineIndex++)
        {
            System.Collections.Generic.Dictionary<string, string> row = new System.Collections.Generic.Dictionary<string, string>();
            string[] cells = lines[lineIndex].Split((char)9);
            string rowId = cells[0];
            // Lines whose first cell is empty are skipped, including the blank line left after a
            // trailing newline.
            if (rowId.Length < 1)
            {
                continue;
            }
            for (int cellIndex = 0; cellIndex < cells.Length; cellIndex++)
            {
                // Empty cells are left out of the row, so the getters treat them as missing. If
                // two header columns share a name, Add throws when a row has non-empty cells under
                // both.
                if (cells[cellIndex].ToString().Length > 0)
                {
                    row.Add(header[cellIndex], cells[cellIndex]);
                }

            }


            // When two lines share a row id, the first one is kept and later ones are dropped.
            if (!sections.ContainsKey(rowId))
            {
                sections.Add(rowId, row);

            }
        }
    }

    /// <summary>
    /// Same as ApplyNewlineTableA.
    /// </summary>
    public void ApplyNewlineTableB(string text, TextReceivedHandler onComplete = null)
    {
        rawText = text;
        ParseTabText();
        if (onComplete != null)
        {
            onComplete(rawText);
        }
    }

    /// <summary>
    /// Same as StreamResourceText.
    /// </summary>
    public IEnumerator StreamResourceTextJ(string resourcePath, TextReceivedHandler onComplete = null)
    {
        UnityEngine.Object loadedObject = UnityEngine.Resources.Load(resourcePath);
        yield return 1;
        if (loadedObject != null)
        {
            rawText = loadedObject.ToString();
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    /// <summary>
    /// Same as StreamWwwText.
    /// </summary>
    public IEnumerator StreamWwwTextG(string sourceUrl, TextReceivedHandler onComplete = null)
    {
        WWW request = new WWW(sourceUrl);
        Debug.Log(request.url);

        yield return request;

        if (request.error != null)
        {
            Debug.Log("TabFile error:" + request.error + request.url);
        }
        else if (request.isDone)
        {
            Debug.Log("TabFile isDone:");
            rawText = request.text;
            ParseTabText();

            if (onComplete != null)
            {
                onComplete(rawText);
            }
        }
    }

    public void ClearTextF()
    {
        rawText = string.Empty;
        sections.Clear();
    }

    public void ClearTextG()
    {
        rawText = string.Empty;
        sections.Clear();
    }

    /// <summary>
    /// Same as SetFloatSectionA.
    /// </summary>
    public void SetFloatSectionC(string rowId, string column, float value)
    {
        SetSectionValue(rowId, column, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    }

    /// <summary>
    /// Same as GetStringValueG.
    /// </summary>
    public string GetStringValueJ(string rowId, string column)
    {
        if (sections.Count < 1)
        {
            return string.Empty;
        }
        System.Collections.Generic.Dictionary<string, string> row = new System.Collections.Generic.Dictionary<string, string>();
        if (!sections.ContainsKey(rowId))
        {
            return string.Empty;
        }
        row = sections[rowId];
        if (row.Count < 1)
        {
            return string.Empty;
        }

        if (!row.ContainsKey(column))
        {
            return string.Empty;
        }

        return row[column];
    }
}
