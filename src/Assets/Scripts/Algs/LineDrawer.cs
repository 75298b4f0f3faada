/*
 * Keeps a list of LineRenderers built from and written back to linepos.txt in the persistent data
 * path. Loading clears the list and streams the file through the loader in a coroutine, whose
 * callback fills the list. Saving writes the current positions to the same path, so edits made at
 * run time come back on the next load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LineDrawer
{
    private TextSectionLoader loader = new TextSectionLoader();   // Content/StreamingAsset 数据访问


    private List<LineRenderer> lines = new List<LineRenderer>();   // 画线对象表


    private static LineDrawer instance = null;

    public LineDrawer()
	{
		// Every construction replaces the static instance, so the accessors return whichever
		// LineDrawer was made last.
		instance = this;
        Initialize();
	}

    public void Initialize()
    {
    }

    /// <summary>
    /// GetSharedInstance, GetCachedInstance and GetInstance all behave the same way: they create an
    /// instance on the first call and then reuse it.
    /// </summary>
    public static LineDrawer GetSharedInstance()
    {
        if (instance == null)
        {
            instance = new LineDrawer();
        }
        return instance;
    }

    public static LineDrawer GetCachedInstance()
    {
        if (instance == null)
        {
            instance = new LineDrawer();
        }
        return instance;
    }

    public static LineDrawer GetInstance()
    {
        if (instance == null)
        {
            instance = new LineDrawer();
        }
        return instance;
    }

    public void LoadLinePositions(MonoBehaviour owner)
    {
        string url = "file:///" + Application.persistentDataPath + "/linepos.txt";

        lines.Clear();
        owner.StartCoroutine(loader.StreamWwwTextB(url, DrawRawImageLines));
    }


    /// <summary>
    /// The text argument is not read. Points come from the loader's section table, with one cloned
    /// "RawImage" LineRenderer per section.
    /// </summary>
    public void DrawRawImageLines(string text)
    {
        Dictionary<string, Dictionary<string, string>> sections = loader.GetSectionTableA();

        //遍历链表中的子链表
        foreach (KeyValuePair<string, Dictionary<string, string>> item in sections)
        {
            GameObject gb = GameObject.Find("RawImage");
            GameObject cloneGb = UnityEngine.Object.Instantiate(gb, gb.transform.position,
                Quaternion.identity);
            LineRenderer line = cloneGb.GetComponent<LineRenderer>();

            line.SetColors(Color.red, Color.blue);
            line.SetWidth(0.01f, 0.01f);

            int pointCount = 0;

           lines.Add(line);
            //遍历子链表元素，将其中的位置信息设置到linerender中
            foreach (KeyValuePair<string, string> itemChild in item.Value)
            {
                // Values are "x;y;z". Entries with fewer than three parts are skipped, and any
                // extra parts are ignored. For example, "1;2;3" becomes the point (1,2,3).
                string[] point = itemChild.Value.Split(';');
                  if (point.Length > 2)
                    {
                       Vector3 p3 = new Vector3(float.Parse(point[0]), float.Parse(point[1]), float.Parse(point[2]));
                        pointCount++;
                        // The vertex count is raised before SetPosition so that index pointCount -
                        // 1 is in range.
                        line.SetVertexCount(pointCount);
                        line.SetPosition(pointCount - 1, p3);
                   }
                
            }
        }
    }



    public void SaveLinePositions()
    {
        loader.ClearTextC();
        for (int i = 0; i < lines.Count; i++)
        {
            for (int j = 0; j < lines[i].positionCount; j++)
            {
                //记录每个点的位置
                Vector3 pos = lines[i].GetPosition(j);
                // Line i's point j is stored under section "i" and key "j", which is the layout
                // DrawRawImageLines reads back.
                loader.SetSectionValue(i + string.Empty, j + string.Empty, pos.x + ";" + pos.y + ";" + pos.z);
            }
        }
        loader.ExportTabSeparated(Application.persistentDataPath + "/linepos.txt");
        Debug.Log("LinePosFile Save OK!");
    }


    /// <summary>
    /// All five getters return the same live list, so a caller's changes to it alter what
    /// SaveLinePositions writes.
    /// </summary>
    public List<LineRenderer> GetLineList()
    {
        return lines;
    }

    public List<LineRenderer> GetLines()
    {
        return lines;
    }

    public List<LineRenderer> GetAllLines()
    {
        return lines;
    }

    public List<LineRenderer> GetRenderers()
    {
        return lines;
    }

    public List<LineRenderer> GetRendererList()
    {
        return lines;
    }
}
