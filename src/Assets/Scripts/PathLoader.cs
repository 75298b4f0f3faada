/*
 * Reads a JSON document whose "medians" array holds lists of [x, y] pairs, and turns each inner
 * list into a line of Vector2 points kept in one shared list. A synchronous Resources load and a
 * URL-download coroutine both feed the same parser, then invoke the optional callback, even when
 * nothing was loaded. GetInstance lazily creates one shared instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PathLoader
{
    string jsonText;

    public delegate void LoadCallback();

    public void LoadFromResources(MonoBehaviour host, string path, LoadCallback onComplete = null)
    {
        ClearPaths();
        // Resources.Load returns null when no asset exists at the path, leaving paths empty after
        // the clear above.
        Object loadlines = Resources.Load(path);
        if (loadlines != null)
        {
            ParseMedians(loadlines.ToString());
        }
        if (onComplete != null)
            onComplete();
    }

    public static PathLoader GetInstance()
    {
        if (instance == null)
        {
            instance = new PathLoader();
        }
        return instance;
    }

    public bool HasUtf8Bom(byte[] bytes)
    {
        if (bytes.Length >= 3 && bytes[0] == 239 && bytes[1] == 187 && bytes[2] == 191)
            return true;
        return false;
    }

    void ParseMedians(string json)
    {

        List<Vector2> line = null;

        JsonNode root = JSON.Parse(json);
        int count = root["medians"].Count;
        for (int i = 0; i < count; i++)
        {
            line = new List<Vector2>();
            for (int j = 0; j < root["medians"][i].Count; j++)
            {
                // For a median like [[10,20],[30,40]], this yields the points (10,20) and (30,40).
                Vector2 point = new Vector2(root["medians"][i][j][0].AsFloat, root["medians"][i][j][1].AsFloat);
                line.Add(point);
            }
            paths.Add(line);
        }
    }

    public IEnumerator LoadFromUrl(string url, LoadCallback onComplete = null)
    {
        WWW request = new WWW(url);
        Debug.Log(request.url);
        // This suspends until the download ends, so the method must run through StartCoroutine.
        yield return request;
        if (request.error != null)
        {
            Debug.Log("Hanzi error:" + request.error);
            jsonText = string.Empty;
        }
        else if (request.isDone)
        {
            Debug.Log("Hanzi isDone:" + request.text);
            if (HasUtf8Bom(request.bytes))
            {
                // This drops the three marker bytes so the parser sees only the JSON text.
                jsonText = System.Text.Encoding.UTF8.GetString(request.bytes, 3, request.bytes.Length - 3);
            }
            else
            {
                jsonText = request.text;
            }
            // Paths are not cleared on this route, so new lines are appended to any already held.
            ParseMedians(jsonText);
        }
        if (onComplete != null)
            onComplete();
    }

    public List<List<Vector2>> GetPaths()
    {
        // This returns the live list, so a later ClearPaths also empties what callers hold.
        return paths;
    }

    public void ClearPaths()
    {
        paths.Clear();
    }

    private static PathLoader instance = null;

    List<List<Vector2>> paths = new List<List<Vector2>>();
    public PathLoader()
    {
        ClearPaths();
    }
}
