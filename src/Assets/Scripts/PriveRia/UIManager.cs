using UnityEngine;
using System;
using System.Collections.Generic;

namespace PriveRia
{
	public class UIManager : UIManagerBase
	{
		public Transform UIRoot;						
		[System.NonSerialized]
		public Transform UINormalWindowRoot;			
		[System.NonSerialized]
		public Transform UIPopUpWindowRoot;				
		[System.NonSerialized]
		public Transform UIFixedWidowRoot;				
		public List<SaveInfo[]> save_List;
		public int getId;

		private static UIManager s_Instance = null;		
		private int m_wBaseDepthNormal = 100;			
		private int m_wBaseDepthPopUp = 150;			
		private int m_wBaseDepthFix = 2;				

		public static UIManager GetInstance()
		{
			return s_Instance;
		}

		protected override void Awake()
		{
			base.Awake();
			s_Instance = this;
			InitWindowManager();
			Debug.Log("UIManager is call awake.");
			save_List = new List<SaveInfo[]>();
		}

		public override void InitWindowManager()
		{
			base.InitWindowManager();
			RegisterWindowTypes();
			m_isInitialized = true;
			DontDestroyOnLoad(UIRoot);
			if(UINormalWindowRoot == null)
			{
				UINormalWindowRoot = new GameObject("UINormalWindowRoot").transform;
				LayoutHelper.AttachChildResetAndSyncLayerRecursive(UIRoot, UINormalWindowRoot);
				LayoutHelper.SetLayerRecursive(UINormalWindowRoot, UIRoot.gameObject.layer);
			}
			if(UIFixedWidowRoot == null)
			{
				UIFixedWidowRoot = new GameObject("UIFixedWidowRoot").transform;
				LayoutHelper.AttachChildResetAndSyncLayerRecursive(UIRoot, UIFixedWidowRoot);
				LayoutHelper.SetLayerRecursive(UIFixedWidowRoot, UIRoot.gameObject.layer);
			}
			if(UIPopUpWindowRoot == null)
			{
				UIPopUpWindowRoot = new GameObject("UIPopUpWindowRoot").transform;
				LayoutHelper.AttachChildResetAndSyncLayerRecursive(UIRoot, UIPopUpWindowRoot);
				LayoutHelper.SetLayerRecursive(UIPopUpWindowRoot, UIRoot.gameObject.layer);
			}
			LayoutHelper.AttachChildResetAndSyncLayerRecursive(UIPopUpWindowRoot, UIPopUpWindowRoot);
			GameObject normalRoot = GameObject.Find("UINormalWindowRoot");
			if(normalRoot)
			{
				float screenRatio = (float)Screen.height / (float)Screen.width;
				float referenceRatio = LayoutHelper.ReferenceWidth / LayoutHelper.ReferenceHeight;
				float offset = (LayoutHelper.ReferenceWidth - LayoutHelper.ReferenceWidth * (screenRatio / referenceRatio)) / 2f;
				Vector3 pos = normalRoot.transform.localPosition;
				pos.y = pos.y - offset;
			}
		}

		protected override void RegisterWindowTypes()
		{
			m_managedWindowCount = 0;
			AddWindowInControl(WindowId.Phase1);
			AddWindowInControl(WindowId.Phase2);
			AddWindowInControl(WindowId.Phase3);
			AddWindowInControl(WindowId.Phase4);
			AddWindowInControl(WindowId.Phase5);
			AddWindowInControl(WindowId.Phase6);
		}

		public override void ClearAllWindow()
		{
			base.ClearAllWindow();
		}

		public override UIBaseWindow ShowWindow(WindowId euiWindow, OpenOptions openParam = null)
		{
			UIBaseWindow win = LoadWindowCore(euiWindow,openParam);
			if(win != null)
			{
				OnShowUIWindow(win,euiWindow);
				if(win.windowData.IsConnected)
				{
					ClearBackSequence();
				}
				if (openParam != null && openParam.HasError) {
					ClearBackSequence ();
				}
			}
			UIBaseWindow wind = GetGameWindow(euiWindow);
			wind.OnUIShow ();
			wind.transform.SetAsLastSibling ();
			return wind;
		}

		public void ShowUIBuff(string msg)
		{
			UIBaseWindow wind = LoadWindowCore(WindowId.Phase6);
			if (wind != null)
			{
				Debug.Log("ShowUIBuff+++");
				((UIBuff)wind).SetMsg(msg);
			}
			Debug.Log("ShowUIBuff--" + wind.name);
		}

		public void ShowMessageBox(string msg, string leftBtnName, UIEventListener.ButtonCallback leftBtnFunc, string rightBtnName, UIEventListener.ButtonCallback rightBtnFunc)
		{
			UIBaseWindow wind = LoadWindowCore (WindowId.Phase1);
			if (wind != null) {
				UIMessageBox msg_win = (UIMessageBox)wind;
				((UIMessageBox)wind).ResetWindow ();
				msg_win.SetMsg (msg);
				msg_win.SetRightBtnCallBack(rightBtnName, rightBtnFunc);
				msg_win.SetLeftBtnCallBack (leftBtnName, leftBtnFunc);
				OnShowUIWindow (wind,WindowId.Phase1);
			}
		}

        public void ShowMessageBox(string msg, string btnName, UIEventListener.ButtonCallback btnFunc)
        {
            UIBaseWindow wind = LoadWindowCore(WindowId.Phase1);
            if (wind != null)
            {
                UIMessageBox msg_win = (UIMessageBox)wind;
                ((UIMessageBox)wind).ResetWindow();
                msg_win.SetMsg(msg);
                msg_win.SetCenterBtnCallBack(btnName, btnFunc);
                OnShowUIWindow(wind,WindowId.Phase1);
            }
        }

        public void ShowMessageBox(string msg)
        {
            UIBaseWindow wind = LoadWindowCore(WindowId.Phase1);
            if (wind != null)
            {
                ((UIMessageBox)wind).SetMsg(msg);
                ((UIMessageBox)wind).ResetWindow();
                ((UIMessageBox)wind).DefCenterBtn();
                OnShowUIWindow(wind, WindowId.Phase1);
            }
        }

        public void CloseMessageBox(Action callback = null)
        {
            HideWindow(WindowId.Phase1, callback);
        }

        public void RefreshBackSequenceData(UIBaseWindow curWindow)
		{
			WindowData winData = curWindow.windowData;
			if(curWindow.IsOpenState)
			{
				bool needHideCurrentNormalWindow = true;
				if(m_currentShownNormalWindow != null)
				{
					if(m_currentShownNormalWindow.windowData.Connection == BackMode.Kind3)
					{
						needHideCurrentNormalWindow = false;
						HideWindow(m_currentShownNormalWindow.WindowIdentifier);
					}
					Debug.Log("* current shown Normal Window is " + m_currentShownNormalWindow.WindowIdentifier);
				}
				if(m_allShownWindows.Count > 0 && needHideCurrentNormalWindow)
				{
					List<WindowId> needClearKeyList = null;
					List<WindowId> wlist = new List<WindowId>();
					List<UIBaseWindow> leftNormalWindowList = new List<UIBaseWindow>();
					BackSequenceEntry wd = new BackSequenceEntry();
					foreach(KeyValuePair<WindowId, UIBaseWindow> kvp in m_allShownWindows)
					{
						bool needClear = true;
						if(winData.Connection == BackMode.Kind2 ||
						   kvp.Value.windowData.ConfigData == WindowLayer.Tier1) 
						{
							needClear = false;
						}
						if(needClear) 
						{
							if(needClearKeyList == null)
								needClearKeyList = new List<WindowId>();
							needClearKeyList.Add(kvp.Key);
							kvp.Value.HideWindowDirectly();
						}
						if(kvp.Value.CanInteract)
						{
							leftNormalWindowList.Add(kvp.Value);
						}
					}
					if(needClearKeyList != null)
					{
						for(int i = 0; i < needClearKeyList.Count; i++)
						{
							m_allShownWindows.Remove(needClearKeyList[i]);
						}
					}
					if(leftNormalWindowList.Count > 0)
					{
						leftNormalWindowList.Sort(new WindowOrderComparer());
						for(int i = 0; i < leftNormalWindowList.Count; i++) 
						{
							WindowId winId = leftNormalWindowList[i].WindowIdentifier;
							wlist.Add(winId);
						}
						wd.CurrentWindow = curWindow;
						wd.WindowHistory = wlist;
						m_backSequenceData.Push(wd);
					}
				}
			}
			else if(winData.Connection == BackMode.Kind3)
			{
				HideAllShownWindow(true);
			}
			HideFromBackSequenceData(curWindow);
		}

		
		private void HideFromBackSequenceData(UIBaseWindow curWindow)
		{
			WindowData winData = curWindow.windowData;
			if(curWindow.IsOpenState && m_backSequenceData.Count > 0)
			{
				BackSequenceEntry wd = m_backSequenceData.Peek();
				if(wd.CurrentWindow != null)
				{
					if(wd.CurrentWindow.WindowIdentifier != curWindow.WindowIdentifier)
					{
						m_backSequenceData.Clear();
					}
					else if(winData.Connection == BackMode.Kind2 && wd.WindowHistory != null)
					{
						for(int i = 0; i < wd.WindowHistory.Count; i++)
						{
							WindowId needShowWindow = wd.WindowHistory[i];
							if (i == wd.WindowHistory.Count - 1) 
							{
								Debug.Log ("change currentShownNormalWindow : " + needShowWindow);
								m_lastShownNormalWindow = m_currentShownNormalWindow;
								m_currentShownNormalWindow = GetGameWindow (needShowWindow);
							}
							ShowWindowForBack (needShowWindow);
						}
					}
				}
				else
				{
					Debug.LogError("Back data hide target window is null!");
				}
			}
		}


		void SetCanvasModule(UIBaseWindow curWindow)
		{
			int addDepth = 1;
			curWindow.SortOrder = addDepth;
		}

		void SetBackModule(UIBaseWindow curWindow)
		{
			RecycleMode mode = curWindow.windowData.Buffer;
			if(mode == default(RecycleMode))
			{
				return;
			}
		}

		protected override UIBaseWindow LoadWindowCore(WindowId euiWindow, OpenOptions openParam = null)
		{
			if(!IsUIInCharge(euiWindow))
			{
				Debug.Log("UIManager has no control power of " + euiWindow.ToString());
				return null;
			}
			if(m_allShownWindows.ContainsKey(euiWindow) && !euiWindow.Equals(WindowId.Phase6))
			{
				return null;
			}
			UIBaseWindow uiWind = GetGameWindow(euiWindow);
			bool IsWindowToShow = false;
			if (!uiWind)
			{
				IsWindowToShow = true;
				if (WindowRegistry.WindowPrefabNames.ContainsKey(euiWindow))
				{
					string windPath = WindowRegistry.PrefabRootPath + WindowRegistry.WindowPrefabNames[euiWindow];
					GameObject window_prefab = Resources.Load<GameObject>(windPath) as GameObject;
					if (window_prefab != null)
					{
						GameObject window = Instantiate(window_prefab) as GameObject;
						uiWind = window.GetComponent<UIBaseWindow>();
						uiWind.WindowIdentifier = euiWindow;
						if (uiWind != null)
						{
							Transform UIRoot = null;
							if (uiWind.name == "UIBuff(Clone)")
                            {
                                Debug.Log("ReadyToShowBaseWindow");
                                UIRoot = GetTargetRoot(WindowLayer.Tier1);
							}
							else
							{
                                UIRoot = GetTargetRoot(uiWind.windowData.ConfigData);
                            }
							LayoutHelper.AttachChildResetAndSyncLayerRecursive(UIRoot, uiWind.gameObject.transform);
							m_gameWindowList[euiWindow] = uiWind;
						}
					}
				}
				
			}
			if (uiWind == null)
			{
				UnityEngine.Debug.LogError("[window instance is null.]" + euiWindow.ToString());
			}
			if(IsWindowToShow || (openParam != null && openParam.IsBusy))
			{
				uiWind.ResetWindow();
			}
			RefreshBackSequenceData(uiWind);
			SetCanvasModule(uiWind);
			SetBackModule(uiWind);
			return uiWind;
		}

        public override bool ReturnWindow()
		{
			if(m_currentShownNormalWindow != null)
			{
				bool didRetrun = m_currentShownNormalWindow.ExecuteReturnLogic();
				if(didRetrun) return false;
			}
			return ClickReturnBtn();
		}

		public override void HideWindow(WindowId euiWindow, Action hiddenAction = null)
		{
			HideWindowDirectly(euiWindow, hiddenAction);
		}

        public Transform GetTargetRoot(WindowLayer level)
		{
			if(level == WindowLayer.Tier1)
			{
				return UIFixedWidowRoot;
			}
			else if(level == WindowLayer.Tier0)
			{
				return UINormalWindowRoot;
			}
			else if(level == WindowLayer.Tier2)
			{
				return UIPopUpWindowRoot;
			}
			return UIRoot;
        }
	}

}
