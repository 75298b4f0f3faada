/*
 * Fetches G-code text from a URL with Unity's WWW and turns it into groups of 2D points, one group
 * per tool-on stroke. A stroke opens on an M3/M03 or a G0/G00 rapid move, gathers the X/Y point of
 * each later G line, and is stored on M5/M05. Both the StartLoadTextAsync coroutine and the
 * GcodeReady poll read the shared www request and run ParseGcode, which refills groups. Start the
 * coroutine first, then read the points through GetVectorGroups or GetPoint.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class GcodePathLoader
{
    /// <summary>
    /// One list of points per finished stroke, in file order; replaced on every parse.
    /// </summary>
    List<List<Vector2>> groups = new List<List<Vector2>>();
    public GcodePathLoader()
    {
        groups.Clear();
    }

    private static ConfigLoader instance;

    /// <summary>
    /// Lazily creates one shared ConfigLoader on first access and returns that same object
    /// afterwards.
    /// </summary>
    public static ConfigLoader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConfigLoader();
            }
            return instance;
        }
    }

    public delegate void LoadCompletedHandler(string text);

    /// <summary>
    /// Stays false until the request has finished without error; after that, each read parses the
    /// text again, so groups is rebuilt every time.
    /// </summary>
    public bool GcodeReady
    {
        get
        {
            if (www != null && www.isDone)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    ParseGcode(www.text);
                    return true;
                }
            }
            return false;
        }
    }

    private WWW www;

    private string[] parts;

    /// <summary>
    /// Both indexes must be in range: groupIndex within groups and pointIndex within that stroke.
    /// </summary>
    public Vector2 GetPoint(int groupIndex, int pointIndex)
    {
        return groups[groupIndex][pointIndex];
    }

    public List<List<Vector2>> GetVectorGroups()
    {
        return groups;
    }

    public string[] GetSplitResult()
    {
        return parts;
    }

    /// <summary>
    /// Returns null for null or empty text; otherwise returns the pieces from String.Split.
    /// </summary>
    public string[] SplitByCharOrArray(string text, char separator)
    {
        if (text != null && text != string.Empty)
        {
            string[] pieces = text.Split(separator);

            if (pieces.Length < 1)
            {
                return new[] { text };
            }
            return pieces;
        }
        return null;
    }

    private void ParseGcode(string text)
    {
        groups.Clear();
        StringReader reader = new StringReader(text);
        string line = null;
        List<Vector2> stroke = null;
        while ((line = reader.ReadLine()) != null)
        {
            line = line.Trim();
            // Turns a feed word into a separate token, so "G1 X1 Y2 F100" splits into words none
            // of which starts with X or Y except the coordinates.
            line = line.Replace("F", " ");
            if (!string.IsNullOrEmpty(line))
            {
                if (line.IndexOf("G0 ") > -1 || line.IndexOf("G00 ") > -1)
                {
                    // A rapid move starts a fresh stroke; any stroke still open without an M5 is
                    // dropped here.
                    stroke = new List<Vector2>();
                    Vector2 start = new Vector2();
                    string[] words = line.Split(' ');
                    // Index 0 is the command word, so only later words are scanned for
                    // coordinates.
                    for (int i = 1; i < words.Length; i++)
                    {
                        if (words[i].StartsWith("X"))
                        {
                            start.x = float.Parse(words[i].Substring(1), CultureInfo.InvariantCulture);
                        }
                        if (words[i].StartsWith("Y"))
                        {
                            start.y = float.Parse(words[i].Substring(1), CultureInfo.InvariantCulture);
                        }
                    }
                    // A point is kept only if the line carries both X and Y; otherwise the unset
                    // axis would stay 0.
                    if (line.IndexOf("X") > -1 && line.IndexOf("Y") > -1)
                    {
                        stroke.Add(start);
                    }
                }
                else
                {
                    if (line.StartsWith("M3") || line.StartsWith("M03"))
                    {
                        // M3 opens an empty stroke only when none is open, so a rapid move before
                        // it keeps its start point.
                        if (stroke == null)
                        {
                            stroke = new List<Vector2>();
                            continue;
                        }
                    }
                    if (line.IndexOf("G") > -1 && stroke != null)
                    {
                        Vector2 point = new Vector2();
                        string[] words = line.Split(' ');
                        for (int i = 1; i < words.Length; i++)
                        {
                            if (words[i].StartsWith("X"))
                            {
                                point.x = float.Parse(words[i].Substring(1), CultureInfo.InvariantCulture);
                            }
                            if (words[i].StartsWith("Y"))
                            {
                                point.y = float.Parse(words[i].Substring(1), CultureInfo.InvariantCulture);
                            }
                        }
                        if (line.IndexOf("X") > -1 && line.IndexOf("Y") > -1)
                        {
                            stroke.Add(point);
                        }
                    }
                    else if ((line.StartsWith("M5") || line.StartsWith("M05")) && stroke != null)
                    {
                        // Only strokes closed by M5 reach groups; a stroke still open at end of
                        // file is not stored.
                        groups.Add(stroke);
                        stroke = null;
                    }
                }
            }
        }
        Debug.Log("vector num: " + groups.Count);
    }

    public IEnumerator StartLoadTextAsync(string url, LoadCompletedHandler onLoaded = null)
    {
        // Stored in www so that GcodeReady can poll the same request.
        WWW request = www = new WWW(url);
        Debug.Log(request.url);
        yield return request;
        if (request.error != null)
        {
            Debug.Log("GcodeFile error:" + request.error);
        }
        else if (request.isDone)
        {
            Debug.Log("GcodeFile isDone:");
            ParseGcode(request.text);
            if (onLoaded != null)
            {
                onLoaded(request.text);
            }
        }
    }
}
