using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A panel is shown by parenting it under PanelActive and hidden by moving it under PanelInActive.
/// Every static Show method works on one shared instance.
/// </summary>
public class BLETestScript : MonoBehaviour {

	/// <summary>
	/// Both panel fields must be assigned on the instance that gets cached, because every Show
	/// method dereferences them.
	/// </summary>
	public Transform PanelActive;
	public Transform PanelInActive;
    public Transform PanelTypeSelection;

	/// <summary>
	/// This is set by the first Show call that finds its named object carrying this component, and
	/// later calls reuse it whatever name they search for. Unity's overloaded == treats a destroyed
	/// component as null, so the next call after destruction looks it up again.
	/// </summary>
	private static BLETestScript _instance;

    /// <summary>
    /// Show methods differ only in the name they look up and in how many children they leave in
    /// PanelActive. If no object is found, or it lacks this component, the call does nothing and
    /// tran stays where it was.
    /// </summary>
    public static void ShowBackspacePanel(Transform tran)//shows the argument panel
    {
        // GameObject.Find returns only active objects, so the named object must be active when the
        // lookup runs.
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find(@"\b");
            if (BLEScriptObj != null )
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                // Moving index 1 while more than one child remains keeps the original first child:
                // with A, B, C, first B and then C move, and A stays.
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // One-argument SetParent keeps world position; tran becomes the last child, after the
            // kept first child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    // Use this for initialization
    void Start () {
        // Resets the shared busy flag before the first panel is shown.
        BusyScript.IsBusy = false;

        // Show finds the instance through an object named Canvas, not through this component. If
        // _instance is unset and no active Canvas carries this component, nothing is shown.
        Show(PanelTypeSelection);
    }

    public static void ShowHomeRunPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("UIHome_Run");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 1)
			{
				// Moving index 0 while more than one child remains keeps the original last child:
				// with A, B, C, first A and then B move, and C stays.
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// tran goes after the kept last child.
			tran.SetParent(_instance.PanelActive);
		}
	}

    public static void ShowHomeSavePanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("UIHome_Save");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // The last original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowHomeDebugPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("UIHome_Debug");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                // This loop runs down to zero, so tran ends up as the only child. If tran was
                // already there, it is moved out and then back.
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowHomeFindPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("UIHome_Find");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // The last original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowSetupTogglePanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("UISetup_Toggle");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }

        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount >0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }


    public static void ShowPolicyPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("UIPolicy");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowDeleteFolderPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find(@"删除文件夹:");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }



    public static void Show(Transform tran)
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("Canvas");
            if (BLEScriptObj != null )
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Empties PanelActive, so tran becomes its only child.
            tran.SetParent(_instance.PanelActive);
        }
    }


    public static void ShowArmObjectPanel(Transform tran)
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("ArmObject");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // Keeps the first child, while ShowArmObjectAltPanel looks up the same name but keeps
            // the last child.
            tran.SetParent(_instance.PanelActive);
        }
    }

















    //结果
    public static void ShowRetPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("ret");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

	public static void ShowXPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("X");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 1)
			{
				_instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
			}
			// The first original child stays in front of tran.
			tran.SetParent(_instance.PanelActive);
		}
	}

	//查找失败
	public static void ShowNotFoundPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("notfind");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 0)
			{
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// Leaves tran as the only child.
			tran.SetParent(_instance.PanelActive);
		}
	}

	public static void ShowX2Panel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("X2");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 1)
			{
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// The last original child stays in front of tran.
			tran.SetParent(_instance.PanelActive);
		}
	}

	public static void ShowAnswerPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("answer");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 0)
			{
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// Leaves tran as the only child.
			tran.SetParent(_instance.PanelActive);
		}
	}

	public static void ShowSynthesisFailedPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find (@"合成失败！");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 0)
			{
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// Leaves tran as the only child.
			tran.SetParent(_instance.PanelActive);
		}
	}

	//输入汉字！(拼音合成)
	public static void ShowHanziInputPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("请输入汉字！");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 0)
			{
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// Leaves tran as the only child.
			tran.SetParent(_instance.PanelActive);
		}
	}

	//合成舵机速度（速度调节）
	public static void ShowSpeedPanel(Transform tran)
	{
		if (_instance == null)
		{
			GameObject BLEScriptObj = GameObject.Find ("speed");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//清空PanelActive
			while (_instance.PanelActive.childCount > 1)
			{
				_instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
			}
			// The first original child stays in front of tran.
			tran.SetParent(_instance.PanelActive);
		}
	}

	public static void ShowCallWavPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("Call.wav");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 0)
			{
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// Leaves tran as the only child.
			tran.SetParent(_instance.PanelActive);
		}
	}

	public static void ShowEllipsisAltPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("...");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//清空PanelActive
			while (_instance.PanelActive.childCount > 0)
			{
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// Looks up the same name as ShowEllipsisPanel but empties PanelActive, while that
			// method keeps the first child.
			tran.SetParent(_instance.PanelActive);
		}
	}
		
	//UDP信息
	public static void ShowUdpRunningPanel(Transform tran)//shows the argument panel
	{
		if (_instance == null)
		{
			//if the object been found
			GameObject BLEScriptObj = GameObject.Find ("UDP线程正在运行");
			if (BLEScriptObj != null )
			{
				_instance = BLEScriptObj.GetComponent<BLETestScript>();
			}
		}
		//if found successfully
		if (_instance != null)
		{
			//clear PanelActive
			while (_instance.PanelActive.childCount > 0)
			{
				_instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
			}
			// Leaves tran as the only child.
			tran.SetParent(_instance.PanelActive);
		}
	}

    //config
    public static void ShowConfigJsonPanel(Transform tran)//shows the argument panel
    {
        // GameObject.Find treats a name containing '/' as a hierarchy path, so this resolves a
        // path rather than one object with this full name.
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("/config.json");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    //post
    public static void ShowFormDataPanel(Transform tran)//shows the argument panel
    {
        // The '/' makes Find walk the hierarchy as a path.
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("multipart/form-data");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowSaveFilePanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("SaveFile:");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowShiyi1Panel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("shiyi1");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowUiManagerNoControlPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("UIManager has no control power of ");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowEllipsisPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("...");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // Keeps the first child, unlike ShowEllipsisAltPanel, which searches the same name.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowArm1Panel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("Arm1");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowSemicolonPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find(" ; ");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowResourcesPanel(Transform tran)//shows the argument panel
    {
        // The '/' characters make Find resolve this as a hierarchy path.
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("/Resources/");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void Show005Panel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("005");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowCancelPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("取消");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // The last original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowBackslashPairPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find(@"\\");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowNormalWindowPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("UINormalWindowRoot");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowAmpersandPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("&");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // The last original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void Show012Panel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("012");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowServoItemPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("ServoItem");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowToggle1Panel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("Toggle1");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // The last original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowArmObjectAltPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("ArmObject");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Keeps the last child, while ShowArmObjectPanel keeps the first child for the same
            // name.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowScrollViewPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("Scroll View");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 0)
            {
                _instance.PanelActive.GetChild(0).SetParent(_instance.PanelInActive);
            }
            // Leaves tran as the only child.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowMessageBoxNoPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("Message Box click NO.");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }

    public static void ShowPinyinPanel(Transform tran)//shows the argument panel
    {
        if (_instance == null)
        {
            //if the object been found
            GameObject BLEScriptObj = GameObject.Find("pinyin");
            if (BLEScriptObj != null)
            {
                _instance = BLEScriptObj.GetComponent<BLETestScript>();
            }
        }
        //if found successfully
        if (_instance != null)
        {
            //clear PanelActive
            while (_instance.PanelActive.childCount > 1)
            {
                _instance.PanelActive.GetChild(1).SetParent(_instance.PanelInActive);
            }
            // The first original child stays in front of tran.
            tran.SetParent(_instance.PanelActive);
        }
    }
}
