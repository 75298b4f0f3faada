/*
 * Downloads a binary file through Unity's WWW coroutine, splits it into fixed 33-byte records, and
 * keeps those whose first byte is 0xFB in a dictionary keyed by a running counter. A caller starts
 * LoadFile, or any LoadFileCoroutine wrapper, with StartCoroutine. Once the download succeeds, the
 * bytes are stored, ParseRecords rebuilds the dictionary, and then the optional callback receives
 * the raw bytes. Every getter reads that one shared dictionary, so the getters find nothing until
 * a load has finished, and each new load clears and refills it. The clamped getters limit a column
 * argument by columnCount, then add a fixed offset before reading a record.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecordFileParser
{
    /// <summary>
    /// Callback type for LoadFile. It is handed the whole downloaded byte array, not the parsed
    /// records.
    /// </summary>
    public delegate void DataLoadedHandler(byte[] data);

    /// <summary>
    /// Holds the last successfully downloaded file. It is kept between calls and is read by
    /// ParseRecords.
    /// </summary>
    private byte[] fileBytes;

    /// <summary>
    /// Nothing happens until the enumerator is stepped, normally through StartCoroutine. On a
    /// download error only a log line is written, and fileBytes, records and the callback are left
    /// untouched, so earlier records stay in place.
    /// </summary>
    public IEnumerator LoadFile(string url, DataLoadedHandler onLoaded = null)
    {
        WWW www = new WWW(url);
        UnityEngine.Debug.Log(www.url);
        // Yielding the WWW object suspends the coroutine until the request finishes, so the checks
        // below always run on a completed request.
        yield return www;

        if (www.error != null)
        {
            Debug.Log("ActionFile error:" + www.error);

        }
        else if (www.isDone)
        {
            Debug.Log("ActionFile isDone:");
            fileBytes = www.bytes;
            // Parsing runs before the callback, so a handler that calls the getters already sees
            // the new records.
            ParseRecords();
            if (onLoaded != null)
            {
                onLoaded(fileBytes);
            }
        }
    }

    /// <summary>
    /// Each numbered wrapper only forwards to LoadFile and returns its enumerator, so all of them
    /// behave the same way.
    /// </summary>
    public IEnumerator LoadFileCoroutine01(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine02(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine03(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine04(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine05(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine07(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine08(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine09(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine10(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine11(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine12(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine13(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine14(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }
    public IEnumerator LoadFileCoroutine15(string url, DataLoadedHandler onLoaded = null) { return LoadFile(url, onLoaded); }

    /// <summary>
    /// Returns the live dictionary rather than a copy. A later load clears and refills this same
    /// object, and any change a caller makes goes into it.
    /// </summary>
    public Dictionary<int, int[]> GetRecords()
    {
        return records;
    }
    /// <summary>
    /// Keys run 0, 1, 2 over kept records only, so a key is not the record's position in the file.
    /// An unknown key throws KeyNotFoundException.
    /// </summary>
    public int[] GetRecord(int key)
    {
        return records[key];
    }

    public int GetValueAt3(int recordIndex)
    {
        return records[recordIndex][3];
    }

    public int GetValueAt28(int recordIndex)
    {
        return records[recordIndex][28];
    }

    /// <summary>
    /// A negative column becomes 1 and anything from 20 up becomes 19, then 4 is added. For
    /// example, column -3 reads index 5 and column 25 reads index 23.
    /// </summary>
    public int GetClampedValueAt4Upper(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 1;
        }

        if (column >= columnCount)
        {
            column = columnCount - 1;
        }

        return records[recordIndex][column + 4];
    }

    /// <summary>
    /// Column 0 is left as it is, and 20 or more becomes 20, so index 28 is the highest read. For
    /// example, column 30 reads 20 + 8 = 28.
    /// </summary>
    public int GetClampedValueAt8Alt(int recordIndex, int column)
    {
        if (column < 1)
        {
            column = 0;
        }

        if (column >= columnCount)
        {
            column = columnCount;
        }

        return records[recordIndex][column + 8];
    }

    public int GetClampedValueAt4(int recordIndex, int column)
    {
        if (column < 1)
        {
            column = 0;
        }

        if (column >= columnCount)
        {
            column = columnCount;
        }

        return records[recordIndex][column + 4];
    }

    /// <summary>
    /// Both bounds pull inward here. Column 0 becomes 1 and reads index 3, and column 20 becomes 19
    /// and reads index 21.
    /// </summary>
    public int GetClampedValueAt2(int recordIndex, int column)
    {
        if (column < 1)
        {
            column = 1;
        }

        if (column >= columnCount)
        {
            column = columnCount - 1;
        }

        return records[recordIndex][column + 2];
    }

    public int GetClampedValueAt5(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 1;
        }

        if (column >= columnCount)
        {
            column = columnCount;
        }

        return records[recordIndex][column + 5];
    }

    public int GetClampedValueAt3Lower(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 0;
        }

        if (column >= columnCount)
        {
            column = columnCount - 1;
        }

        return records[recordIndex][column + 3];
    }

    public int GetClampedValueAt2Alt(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 0;
        }

        if (column >= columnCount)
        {
            column = columnCount;
        }

        return records[recordIndex][column + 2];
    }

    public int GetClampedValueAt7(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 1;
        }

        if (column >= columnCount)
        {
            column = columnCount - 1;
        }

        return records[recordIndex][column + 7];
    }

    public int GetClampedValueAt1(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 1;
        }

        if (column >= columnCount)
        {
            column = columnCount - 1;
        }

        return records[recordIndex][column + 1];
    }

    public int GetClampedValueAt3(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 1;
        }

        if (column >= columnCount)
        {
            column = columnCount;
        }

        return records[recordIndex][column + 3];
    }

    public int[] GetRecordAt01(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt06(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt02(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt08(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt05(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt09(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt04(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt07(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt03(int key)
    {
        return records[key];
    }

    public int[] GetRecordAt10(int key)
    {
        return records[key];
    }

    /// <summary>
    /// Gathers record columns 29 to 31 into a new three-byte array. The casts lose nothing because
    /// every stored value came from a single byte.
    /// </summary>
    public byte[] GetStatusBytesAt29(int recordIndex)
    {
        byte[] result = new byte[3];
        result[0] = (byte)records[recordIndex][29];
        result[1] = (byte)records[recordIndex][30];
        result[2] = (byte)records[recordIndex][31];
        return result;
    }

    public int GetClampedValueAt8(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 0;
        }

        if (column >= columnCount)
        {
            column = columnCount - 1;
        }

        return records[recordIndex][column + 8];
    }

    public int GetClampedValueAt4Alt(int recordIndex, int column)
    {
        if (column < 0)
        {
            column = 0;
        }

        if (column >= columnCount)
        {
            column = columnCount;
        }

        return records[recordIndex][column + 4];
    }

    public int GetMinClampedValueAt3(int recordIndex, int column)
    {
        if (column < 1)
        {
            column = 1;
        }

        if (column >= columnCount)
        {
            column = columnCount;
        }

        return records[recordIndex][column + 3];
    }

    #region 函数接口
    /// <summary>
    /// All of these return the same live records dictionary, not copies.
    /// </summary>
    public Dictionary<int, int[]> GetRecordCopy10()  { return records; }
    public Dictionary<int, int[]> GetRecordMap()  { return records;  }
    public Dictionary<int, int[]> GetRecordCopy08()  { return records;   }
    public Dictionary<int, int[]> GetRecordCopy07() { return records;   }
    public Dictionary<int, int[]> GetRecordIndex() { return records; }
    public Dictionary<int, int[]> GetRecordCopy02() { return records; }
    public Dictionary<int, int[]> GetRecordCopy01() { return records; }
    public Dictionary<int, int[]> GetRecordCopy09() { return records; }
    public Dictionary<int, int[]> GetRecordCopy13() { return records; }
    public Dictionary<int, int[]> GetRecordCopy06() { return records; }
    public Dictionary<int, int[]> GetRecordCopy04() { return records; }
    public Dictionary<int, int[]> GetRecordCopy03() { return records; }
    public Dictionary<int, int[]> GetRecordCopy12() { return records; }
    public Dictionary<int, int[]> GetRecordCopy11() { return records; }
    public Dictionary<int, int[]> GetRecordCopy05() { return records; }
    #endregion

    /// <summary>
    /// Bytes per record. ParseRecords and every record array use this width, so column indexes run
    /// from 0 to 32.
    /// </summary>
    private int recordLength = 33;
    /// <summary>
    /// Upper bound used by the clamped getters. With the largest offset of 8, the highest column
    /// they can reach is 28.
    /// </summary>
    private int columnCount = 20;
    private Dictionary<int, int[]> records = new Dictionary<int, int[]>();

    private void ParseRecords()
    {
        int offset = 0;
        int nextKey = 0;
        // Clearing first means a reload replaces the earlier records instead of making Add throw
        // on keys that already exist.
        this.records.Clear();
        // Integer division drops a trailing partial record. A 100-byte file yields three records
        // from 99 bytes and ignores the last byte.
        for (int recordIndex = 0; recordIndex < this.fileBytes.Length / this.recordLength; recordIndex++)
        {
            int[] record = new int[this.recordLength];
            offset = recordIndex * this.recordLength;
            for (int column = 0; column < this.recordLength; column++)
            {
                // Each byte is widened to an int in the range 0 to 255.
                record[column] = this.fileBytes[offset++];
            }
            // X2 formats the first byte as two upper-case hex digits, so only records that begin
            // with byte 0xFB are kept.
            if (record[0].ToString("X2") == "FB")
            {
                // nextKey advances only for kept records, which keeps keys dense from 0 with no
                // gaps left by skipped records.
                this.records.Add(nextKey++, record);
            }
        }
    }
}
