/*
 * Keeps the state that window managers share: registered windows by id, the windows now shown, a
 * stack of back entries, and the current and previous Normal-layer windows. A bit mask marks which
 * ids this manager controls; lookups, hides and back-shows skip ids outside it. Showing ends in
 * OnShowUIWindow. Hiding removes the window from the shown set before asking it to hide. The
 * return button hides the top back entry's window, then reshows that entry's history and pops the
 * entry inside the hide callback. Showing, loading and returning are left to subclasses; here they
 * answer null or false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PriveRia
{
	public abstract class UIManagerBase : MonoBehaviour
	{
		/// <summary>
		/// Static, so every manager shares it; only OnShowUIWindow sets it, not ShowWindowForBack.
		/// </summary>
		public static WindowId lastWindowID;

		protected bool m_isInitialized = false;
		/// <summary>
		/// Bit n stands for WindowId n, e.g. Draw (3) sets 1 &lt;&lt; 3 = 8; an int holds ids 0 to
		/// 31.
		/// </summary>
		protected int m_managedWindowMask = 0;
		protected Dictionary<WindowId, UIBaseWindow> m_gameWindowList;
		protected Dictionary<WindowId, UIBaseWindow> m_allShownWindows;
		protected Stack<BackSequenceEntry> m_backSequenceData;
		protected UIBaseWindow m_currentShownNormalWindow = null;
		protected UIBaseWindow m_lastShownNormalWindow = null;

		protected class WindowOrderComparer : IComparer<UIBaseWindow>
		{
			public int Compare(UIBaseWindow left, UIBaseWindow right)
			{
				return left.SortOrder - right.SortOrder;
			}
		}

		protected virtual void Awake()
		{
			m_gameWindowList = new Dictionary<WindowId, UIBaseWindow>();
			m_allShownWindows = new Dictionary<WindowId, UIBaseWindow>();
			m_backSequenceData = new Stack<BackSequenceEntry>();
		}

		public virtual void InitWindowManager()
		{
			// Clears the collections without destroying windows, unlike ClearAllWindow; neither
			// method clears the mask.
			m_gameWindowList.Clear();
			m_allShownWindows.Clear();
			m_backSequenceData.Clear();
		}

		protected abstract void RegisterWindowTypes();

		public virtual void ClearAllWindow()
		{
			foreach(KeyValuePair<WindowId, UIBaseWindow> kvp in m_gameWindowList)
			{
				kvp.Value.DestroyWindow();
			}
			m_gameWindowList.Clear();
			m_allShownWindows.Clear();
			m_backSequenceData.Clear();
		}

		public virtual UIBaseWindow ShowWindow(WindowId euiWindow, OpenOptions openParam = null)
		{
			return null;
		}

		protected virtual UIBaseWindow LoadWindowCore(WindowId euiWindow, OpenOptions openParam = null)
		{
			return null;
		}

		public virtual bool ReturnWindow()
		{
			return false;
		}

		public virtual void HideWindow(WindowId euiWindow, Action hiddenAction = null)
		{
			HideWindowDirectly(euiWindow, hiddenAction);
		}

		public virtual UIBaseWindow GetGameWindow(WindowId euiWindow)
		{
			if(!IsUIInCharge(euiWindow) || !m_gameWindowList.ContainsKey(euiWindow))
			{
				return null;
			}
			return m_gameWindowList[euiWindow];
		}

		protected void AddWindowInControl(WindowId euiWindow)
		{
			m_managedWindowMask |= 1 << (int)euiWindow;
		}

		protected bool IsUIInCharge(WindowId euiWindow)
		{
			return (m_managedWindowMask & (1 << (int)euiWindow)) != 0;
		}

		public void ClearBackSequence()
		{
			m_backSequenceData.Clear();
		}

		protected bool ClickReturnBtn()
		{
			// With no back entry, a current Normal window that has an owner is hidden and the
			// owner shown, yet the result is still false.
			if(m_backSequenceData.Count == 0)
			{
				if(m_currentShownNormalWindow == null)
				{
					return false;
				}
				WindowId preWindowId = m_currentShownNormalWindow.GetOwnerId();
				if(preWindowId != default(WindowId))
				{
					HideWindow(m_currentShownNormalWindow.WindowIdentifier, delegate { ShowWindow(preWindowId); });
				}
				return false;
			}
			BackSequenceEntry backData = m_backSequenceData.Peek();
			// A top entry whose window is no longer shown stays on the stack, and nothing happens.
			if(backData.CurrentWindow == null || !m_allShownWindows.ContainsKey(backData.CurrentWindow.WindowIdentifier))
			{
				return false;
			}
			HideWindow(backData.CurrentWindow.WindowIdentifier, delegate
			{
				if(backData.WindowHistory != null)
				{
					for(int i = 0; i < backData.WindowHistory.Count; i++)
					{
						WindowId backId = backData.WindowHistory[i];
						ShowWindowForBack(backId);
						if(i == backData.WindowHistory.Count - 1)
						{
							Debug.Log("change currentShownNormalWindow : " + backId);
							m_lastShownNormalWindow = m_currentShownNormalWindow;
							m_currentShownNormalWindow = GetGameWindow(backId);
						}
					}
				}
				// The pop runs only when the window's hide invokes this action, so the entry stays
				// on the stack until then.
				m_backSequenceData.Pop();
			});
			return true;
		}

		protected void HideAllShownWindow(bool includeFixed = true)
		{
			// Keys are removed after the loop because removing from a Dictionary while enumerating
			// it throws.
			List<WindowId> removedKey = new List<WindowId>();
			foreach(KeyValuePair<WindowId, UIBaseWindow> kvp in m_allShownWindows)
			{
				if(!includeFixed && kvp.Value.windowData.Layer == WindowLayer.Fixed)
				{
					continue;
				}
				removedKey.Add(kvp.Key);
				kvp.Value.HideWindowDirectly();
			}
			for(int i = 0; i < removedKey.Count; i++)
			{
				m_allShownWindows.Remove(removedKey[i]);
			}
		}

		protected void HideWindowDirectly(WindowId euiWindow, Action hiddenAction)
		{
			if(!IsUIInCharge(euiWindow) || !m_allShownWindows.ContainsKey(euiWindow))
			{
				return;
			}
			UIBaseWindow wind = m_allShownWindows[euiWindow];
			m_allShownWindows.Remove(euiWindow);
			wind.HideWindow(hiddenAction);
		}

		protected void OnShowUIWindow(UIBaseWindow baseWindow, WindowId euiWindow)
		{
			baseWindow.ShowWindow();
			// Overwrites any earlier entry for the id; only Normal-layer windows move current to
			// last.
			m_allShownWindows[euiWindow] = baseWindow;
			lastWindowID = euiWindow;
			if(baseWindow.windowData.Layer == WindowLayer.Normal)
			{
				m_lastShownNormalWindow = m_currentShownNormalWindow;
				m_currentShownNormalWindow = baseWindow;
			}
		}

		protected void ShowWindowForBack(WindowId euiWindow)
		{
			// Skips unmanaged ids and ids already shown; unlike OnShowUIWindow, it sets neither
			// lastWindowID nor the current window.
			if(!IsUIInCharge(euiWindow) || m_allShownWindows.ContainsKey(euiWindow))
			{
				return;
			}
			UIBaseWindow wind = GetGameWindow(euiWindow);
			wind.ShowWindow();
			m_allShownWindows[euiWindow] = wind;
		}

		public bool IsWindowsShow(WindowId euiWindow)
		{
			return m_allShownWindows.ContainsKey(euiWindow);
		}

		public UIBaseWindow GetCurWindows()
		{
			return m_currentShownNormalWindow;
		}
	}
}
