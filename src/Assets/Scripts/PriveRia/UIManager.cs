/*
 * Runs the game's window system as a singleton: Awake records the instance, keeps UIRoot across
 * scene loads and builds the normal, fixed and pop-up layer roots under it, and
 * RegisterWindowTypes limits it to six window ids. Every show path goes through LoadWindowCore,
 * which reuses a cached window or instantiates its prefab from Resources, parents it to its
 * layer's root, and then updates the back sequence. RefreshBackSequenceData hides the windows a
 * new one replaces and pushes their ids as a BackSequenceEntry. HideFromBackSequenceData re-shows
 * that history when the stack's top window is loaded again with BackMode NeedBack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PriveRia
{
	public class UIManager : UIManagerBase
	{
		/// <summary>
		/// Must be assigned in the inspector: InitWindowManager passes it to DontDestroyOnLoad and
		/// parents every layer root under it, and GetTargetRoot returns it for any layer it does
		/// not map.
		/// </summary>
		public Transform UIRoot;						
		/// <summary>
		/// The three layer roots are not serialized, so they start null and InitWindowManager
		/// creates each one under UIRoot.
		/// </summary>
		[System.NonSerialized]
		public Transform UINormalWindowRoot;			
		[System.NonSerialized]
		public Transform UIPopUpWindowRoot;				
		[System.NonSerialized]
		public Transform UIFixedWidowRoot;				
		public List<SaveInfo[]> save_List;
		public int getId;

		/// <summary>
		/// Set in Awake, so GetInstance returns null until an instance has woken, and each later
		/// Awake replaces it.
		/// </summary>
		private static UIManager s_Instance = null;		
		private int m_wBaseDepthNormal = 100;			
		private int m_wBaseDepthPopUp = 150;			
		private int m_wBaseDepthFix = 2;				

		public static UIManager GetInstance()
		{
			return s_Instance;
		}

		/// <summary>
		/// s_Instance is set before InitWindowManager runs; save_List is created empty only after
		/// the window roots exist.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			s_Instance = this;
			InitWindowManager();
			Debug.Log("UIManager is call awake.");
			save_List = new List<SaveInfo[]>();
		}

		/// <summary>
		/// Base setup runs first, then the mask of managed ids is filled; each layer root is
		/// created, attached under UIRoot and given UIRoot's layer only if it is still null.
		/// </summary>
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
			// GameObject.Find matches by name, so this finds the root created above. The offset is
			// zero when Screen.height / Screen.width equals ReferenceWidth / ReferenceHeight.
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
			// Clearing the mask first means only the six ids added below pass IsUIInCharge in
			// LoadWindowCore.
			m_managedWindowMask = 0;
			AddWindowInControl(WindowId.MessageBox);
			AddWindowInControl(WindowId.Home);
			AddWindowInControl(WindowId.Draw);
			AddWindowInControl(WindowId.Setup);
			AddWindowInControl(WindowId.Policy);
			AddWindowInControl(WindowId.Buff);
		}

		public override void ClearAllWindow()
		{
			base.ClearAllWindow();
		}

		/// <summary>
		/// LoadWindowCore returns null for an id that is already shown, so the load-time steps are
		/// skipped. Even then, the cached instance still gets OnUIShow and is moved to the last
		/// sibling, drawing above the other windows under the same root.
		/// </summary>
		public override UIBaseWindow ShowWindow(WindowId euiWindow, OpenOptions openParam = null)
		{
			UIBaseWindow win = LoadWindowCore(euiWindow,openParam);
			if(win != null)
			{
				OnShowUIWindow(win,euiWindow);
				if(win.windowData.ClearsBackSequence)
				{
					ClearBackSequence();
				}
				if (openParam != null && openParam.ForceClearBackSequence) {
					ClearBackSequence ();
				}
			}
			UIBaseWindow wind = GetGameWindow(euiWindow);
			wind.OnUIShow ();
			wind.transform.SetAsLastSibling ();
			return wind;
		}

		/// <summary>
		/// Buff is the one id LoadWindowCore reloads while already shown, so repeated calls replace
		/// the message on the open window. The cast needs the Buff prefab's UIBaseWindow to be a
		/// UIBuff.
		/// </summary>
		public void ShowUIBuff(string msg)
		{
			UIBaseWindow wind = LoadWindowCore(WindowId.Buff);
			if (wind != null)
			{
				Debug.Log("ShowUIBuff+++");
				((UIBuff)wind).SetMsg(msg);
			}
			Debug.Log("ShowUIBuff--" + wind.name);
		}

		/// <summary>
		/// ResetWindow runs before the text and both callbacks are set, so the values set here stay
		/// in place. If a message box is already shown, LoadWindowCore returns null and the call
		/// does nothing.
		/// </summary>
		public void ShowMessageBox(string msg, string leftBtnName, UIEventListener.ButtonCallback leftBtnFunc, string rightBtnName, UIEventListener.ButtonCallback rightBtnFunc)
		{
			UIBaseWindow wind = LoadWindowCore (WindowId.MessageBox);
			if (wind != null) {
				UIMessageBox msg_win = (UIMessageBox)wind;
				msg_win.ResetWindow ();
				msg_win.SetMsg (msg);
				msg_win.SetRightBtnCallBack(rightBtnName, rightBtnFunc);
				msg_win.SetLeftBtnCallBack (leftBtnName, leftBtnFunc);
				OnShowUIWindow (wind,WindowId.MessageBox);
			}
		}

        public void ShowMessageBox(string msg, string btnName, UIEventListener.ButtonCallback btnFunc)
        {
            UIBaseWindow wind = LoadWindowCore(WindowId.MessageBox);
            if (wind != null)
            {
                UIMessageBox msg_win = (UIMessageBox)wind;
                msg_win.ResetWindow();
                msg_win.SetMsg(msg);
                msg_win.SetCenterBtnCallBack(btnName, btnFunc);
                OnShowUIWindow(wind,WindowId.MessageBox);
            }
        }

        /// <summary>
        /// Uses DefCenterBtn for a default single button rather than a caller-supplied label and
        /// callback.
        /// </summary>
        public void ShowMessageBox(string msg)
        {
            UIBaseWindow wind = LoadWindowCore(WindowId.MessageBox);
            if (wind != null)
            {
                ((UIMessageBox)wind).SetMsg(msg);
                ((UIMessageBox)wind).ResetWindow();
                ((UIMessageBox)wind).DefCenterBtn();
                OnShowUIWindow(wind, WindowId.MessageBox);
            }
        }

        /// <summary>
        /// Forwards to HideWindow, which passes the callback on to HideWindowDirectly.
        /// </summary>
        public void CloseMessageBox(Action callback = null)
        {
            HideWindow(WindowId.MessageBox, callback);
        }

        /// <summary>
        /// Called by LoadWindowCore for every loaded window. When the current normal window has
        /// BackMode NoNeedBack, it is hidden and nothing is pushed. Otherwise the shown windows are
        /// scanned, and an entry is pushed if any of them can interact.
        /// </summary>
        public void RefreshBackSequenceData(UIBaseWindow curWindow)
		{
			WindowData winData = curWindow.windowData;
			if(curWindow.IsOpenState)
			{
				bool needHideCurrentNormalWindow = true;
				if(m_currentShownNormalWindow != null)
				{
					if(m_currentShownNormalWindow.windowData.BackMode == BackMode.NoNeedBack)
					{
						needHideCurrentNormalWindow = false;
						HideWindow(m_currentShownNormalWindow.WindowIdentifier);
					}
					Debug.Log("* current shown Normal Window is " + m_currentShownNormalWindow.WindowIdentifier);
				}
				if(m_allShownWindows.Count > 0 && needHideCurrentNormalWindow)
				{
					List<WindowId> needClearKeyList = null;
					List<WindowId> windowHistory = new List<WindowId>();
					List<UIBaseWindow> leftNormalWindowList = new List<UIBaseWindow>();
					BackSequenceEntry backData = new BackSequenceEntry();
					foreach(KeyValuePair<WindowId, UIBaseWindow> kvp in m_allShownWindows)
					{
						bool needClear = true;
						// Nothing is cleared when the new window is NeedBack, and fixed-layer
						// windows are never cleared. For example, loading a non-NeedBack window
						// while Home (normal) and a fixed bar are shown hides and removes Home,
						// and keeps the bar.
						if(winData.BackMode == BackMode.NeedBack ||
						   kvp.Value.windowData.Layer == WindowLayer.Fixed) 
						{
							needClear = false;
						}
						if(needClear) 
						{
							if(needClearKeyList == null)
								needClearKeyList = new List<WindowId>();
							// Keys are gathered and removed after the loop, because removing from
							// m_allShownWindows inside the foreach would invalidate the
							// enumerator.
							needClearKeyList.Add(kvp.Key);
							kvp.Value.HideWindowDirectly();
						}
						// CanInteract is checked after a window may have been hidden, so a cleared
						// window can still enter the history.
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
						// The history is stored in WindowOrderComparer order, which is the order
						// HideFromBackSequenceData re-shows it; its last id becomes the current
						// normal window.
						leftNormalWindowList.Sort(new WindowOrderComparer());
						for(int i = 0; i < leftNormalWindowList.Count; i++) 
						{
							WindowId winId = leftNormalWindowList[i].WindowIdentifier;
							windowHistory.Add(winId);
						}
						backData.CurrentWindow = curWindow;
						backData.WindowHistory = windowHistory;
						m_backSequenceData.Push(backData);
					}
				}
			}
			else if(winData.BackMode == BackMode.NoNeedBack)
			{
				// A NoNeedBack window that is not in its open state hides every shown window.
				HideAllShownWindow(true);
			}
			HideFromBackSequenceData(curWindow);
		}

		
		/// <summary>
		/// Uses Peek, not Pop, so the top entry stays on the stack. If its window differs from
		/// curWindow, the whole stack is cleared. If it matches and curWindow is NeedBack, every id
		/// in the history is shown again through ShowWindowForBack.
		/// </summary>
		private void HideFromBackSequenceData(UIBaseWindow curWindow)
		{
			WindowData winData = curWindow.windowData;
			if(curWindow.IsOpenState && m_backSequenceData.Count > 0)
			{
				BackSequenceEntry backData = m_backSequenceData.Peek();
				if(backData.CurrentWindow != null)
				{
					if(backData.CurrentWindow.WindowIdentifier != curWindow.WindowIdentifier)
					{
						m_backSequenceData.Clear();
					}
					else if(winData.BackMode == BackMode.NeedBack && backData.WindowHistory != null)
					{
						for(int i = 0; i < backData.WindowHistory.Count; i++)
						{
							WindowId needShowWindow = backData.WindowHistory[i];
							if (i == backData.WindowHistory.Count - 1) 
							{
								Debug.Log ("change currentShownNormalWindow : " + needShowWindow);
								// Only the last history entry updates the current and last
								// normal-window fields.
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


		/// <summary>
		/// Every loaded window gets a SortOrder of 1.
		/// </summary>
		void SetCanvasModule(UIBaseWindow curWindow)
		{
			int addDepth = 1;
			curWindow.SortOrder = addDepth;
		}

		void SetBackModule(UIBaseWindow curWindow)
		{
			RecycleMode mode = curWindow.windowData.RecycleMode;
			if(mode == default(RecycleMode))
			{
				return;
			}
		}

		/// <summary>
		/// Returns null for ids outside the mask, and for ids already shown except Buff. A new
		/// instance, or one opened with ForceResetWindow, gets ResetWindow before the back sequence
		/// and sort order are updated.
		/// </summary>
		protected override UIBaseWindow LoadWindowCore(WindowId euiWindow, OpenOptions openParam = null)
		{
			if(!IsUIInCharge(euiWindow))
			{
				Debug.Log("UIManager has no control power of " + euiWindow.ToString());
				return null;
			}
			if(m_allShownWindows.ContainsKey(euiWindow) && !euiWindow.Equals(WindowId.Buff))
			{
				return null;
			}
			UIBaseWindow uiWind = GetGameWindow(euiWindow);
			bool IsWindowToShow = false;
			// Unity's bool conversion is false for a missing or destroyed window, so either case
			// loads the prefab again.
			if (!uiWind)
			{
				IsWindowToShow = true;
				if (WindowRegistry.WindowPrefabNames.ContainsKey(euiWindow))
				{
					// Prefabs load from Resources at PrefabRootPath plus the registered name; an
					// id without a registered name leaves uiWind null.
					string windPath = WindowRegistry.PrefabRootPath + WindowRegistry.WindowPrefabNames[euiWindow];
					GameObject window_prefab = Resources.Load<GameObject>(windPath);
					if (window_prefab != null)
					{
						GameObject window = Instantiate(window_prefab);
						uiWind = window.GetComponent<UIBaseWindow>();
						uiWind.WindowIdentifier = euiWindow;
						if (uiWind != null)
						{
							Transform parentRoot = null;
							// Instantiate appends "(Clone)" to the prefab's name, so a UIBuff
							// instance always goes under the fixed root, whatever layer its
							// windowData names.
							if (uiWind.name == "UIBuff(Clone)")
                            {
                                Debug.Log("ReadyToShowBaseWindow");
                                parentRoot = GetTargetRoot(WindowLayer.Fixed);
							}
							else
							{
                                parentRoot = GetTargetRoot(uiWind.windowData.Layer);
                            }
							LayoutHelper.AttachChildResetAndSyncLayerRecursive(parentRoot, uiWind.gameObject.transform);
							// Caching here lets GetGameWindow return this instance on later loads
							// instead of instantiating again.
							m_gameWindowList[euiWindow] = uiWind;
						}
					}
				}
				
			}
			if (uiWind == null)
			{
				UnityEngine.Debug.LogError("[window instance is null.]" + euiWindow.ToString());
			}
			if(IsWindowToShow || (openParam != null && openParam.ForceResetWindow))
			{
				uiWind.ResetWindow();
			}
			RefreshBackSequenceData(uiWind);
			SetCanvasModule(uiWind);
			SetBackModule(uiWind);
			return uiWind;
		}

        /// <summary>
        /// If the current normal window's ExecuteReturnLogic handles the return, this returns false
        /// without calling ClickReturnBtn.
        /// </summary>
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

        /// <summary>
        /// Fixed, Normal and PopUp map to their roots; any other layer value falls back to UIRoot.
        /// </summary>
        public Transform GetTargetRoot(WindowLayer level)
		{
			if(level == WindowLayer.Fixed)
			{
				return UIFixedWidowRoot;
			}
			else if(level == WindowLayer.Normal)
			{
				return UINormalWindowRoot;
			}
			else if(level == WindowLayer.PopUp)
			{
				return UIPopUpWindowRoot;
			}
			return UIRoot;
        }
	}

}
