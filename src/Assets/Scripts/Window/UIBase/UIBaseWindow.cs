/*
 * Base Unity component for UI windows. It holds a window's data record, its id and owner id, a
 * sort priority and hidden and showing flags, and it offers many overridable lifecycle hooks for
 * subclasses. Showing and hiding work by switching the GameObject's active state and updating the
 * flags, and each destroy method runs a cleanup hook before Object.Destroy. Binding helpers find a
 * named child through LayoutHelper and wire one of its UI events to a callback that receives that
 * child. Predicate methods classify the window from windowData.Layer and windowData.BackMode, so
 * windowData must be non-null before any of them run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace PriveRia
{
    /// <summary>
    /// Most hooks here have empty bodies, so an override of one need not call base. An override of
    /// Awake must call base.Awake, or WindowTransform stays unset and InitWindowOnAwake never runs.
    /// </summary>
    public class UIBaseWindow : MonoBehaviour
    {
        /// <summary>
        /// Configuration record read by every layer and back-mode predicate below. The initializer
        /// gives each instance one, and the InitData methods create a new one only if something has
        /// set this field to null.
        /// </summary>
        public WindowData windowData = new WindowData();
        /// <summary>
        /// Static, so one value is shared by all windows. Each instance construction overwrites it
        /// with UIManagerBase.lastWindowID as it stands at that moment.
        /// </summary>
        [HideInInspector] public static WindowId myLastWindowID;
        // 窗口ID
        protected WindowId WindowIdValue;
        /// <summary>
        /// Outside code cannot set this, because the OwnerId setter is private. Only this class and
        /// subclasses, writing the field directly, can change it.
        /// </summary>
        protected WindowId OwnerWindowId;
        /// <summary>
        /// Cached in Awake and in OnInitHide before their subclass hooks run. It is null until one
        /// of those two has executed.
        /// </summary>
        protected Transform WindowTransform;
        /// <summary>
        /// Starts at 1. SortOrder and every priority accessor read and write this one field, and no
        /// range check is applied.
        /// </summary>
        private int priority = 1;
        /// <summary>
        /// Backs IsHidden and all the hidden-flag accessors. It is kept apart from IsShowing and
        /// from the GameObject's active state, and the methods below set each of these separately.
        /// </summary>
        private bool isHidden = false;
        /// <summary>
        /// Several methods activate the object while leaving this false, so activeSelf alone does
        /// not show whether a showing method ran.
        /// </summary>
        protected bool IsShowing = false;

        /// <summary>
        /// Runs on every instance construction, before Awake, so it captures whatever
        /// UIManagerBase.lastWindowID holds at that point.
        /// </summary>
        public UIBaseWindow()
        {
            //自动记录最近一次打开的窗口
            myLastWindowID = UIManagerBase.lastWindowID;
        }

        #region 委托刷新UI
        /// <summary>
        /// Holds a single bool-returning check. The Set methods assign rather than add, so each
        /// call replaces the earlier handler instead of chaining to it.
        /// </summary>
        private event ConditionCheck completedCheck;
        public virtual void OnPostHide()
        {
        }

        /// <summary>
        /// SetCompletedHandler, SetCompletedCallback and SetCompletedListener have identical
        /// bodies. Passing null clears the check.
        /// </summary>
        protected void SetCompletedHandler(ConditionCheck handler)
        {
            completedCheck = handler;
        }

        protected void SetCompletedCallback(ConditionCheck handler)
        {
            completedCheck = handler;
        }

        protected void SetCompletedListener(ConditionCheck handler)
        {
            completedCheck = handler;
        }

        /// <summary>
        /// Returns false when no check is set, otherwise the check's own result. RaiseCompleted and
        /// TryRaiseCompleted behave the same way.
        /// </summary>
        public bool ExecuteReturnLogic()
        {
            if (completedCheck == null)
            {
                return false;
            }

            return completedCheck();
        }

        public bool RaiseCompleted()
        {
            if (completedCheck == null)
            {
                return false;
            }

            return completedCheck();
        }

        /// <summary>
        /// Returns true when no check is set, otherwise the check's result, so an absent handler
        /// counts as passing. IsCompletedOrEmpty matches this behaviour.
        /// </summary>
        public bool IsCompletedEmpty()
        {
            if (completedCheck == null)
            {
                return true;
            }

            return completedCheck();
        }

        public bool IsCompletedOrEmpty()
        {
            if (completedCheck == null)
            {
                return true;
            }

            return completedCheck();
        }

        public bool TryRaiseCompleted()
        {
            if (completedCheck == null)
            {
                return false;
            }

            return completedCheck();
        }
        #endregion


        /// <summary>
        /// 显示窗口
        /// </summary>
        public virtual void ShowWindow()
        {
            // Leaves isHidden as it was. A window hidden through HideWindow still reports IsHidden
            // true after this, until a hidden setter clears the flag.
            IsShowing = true;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 隐藏窗口
        /// </summary>
        public virtual void HideWindow(System.Action onComplete = null)
        {
            // Goes through the IsHidden property, which writes the same isHidden field as the
            // other hidden setters.
            IsHidden = true;
            IsShowing = false;
            gameObject.SetActive(false);
            // The callback runs synchronously after deactivation, so it sees an already inactive
            // object. A null callback is skipped.
            onComplete?.Invoke();
        }

        public void ActivateAndShow()
        {
            // Clears the hidden flag but leaves IsShowing false, so the object becomes active
            // without being reported as showing.
            StoreHidden(false);
            IsShowing = false;
            gameObject.SetActive(true);
        }

        public void DeactivateAndHide()
        {
            // Clears the hidden flag even though the object is deactivated. HideWindow, by
            // contrast, marks the window hidden.
            StoreHidden(false);
            IsShowing = false;
            gameObject.SetActive(false);
        }

        public void HideAndMarkHidden()
        {
            ApplyHidden(true);
            IsShowing = true;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Activates like ShowActive but reports the window as not showing. ShowImmediate does the
        /// same, and none of these three touches the hidden flag.
        /// </summary>
        public virtual void ActivateWindow()
        {
            IsShowing = false;
            gameObject.SetActive(true);
        }

        public virtual void ShowActive()
        {
            IsShowing = true;
            gameObject.SetActive(true);
        }

        public virtual void ShowImmediate()
        {
            IsShowing = false;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Deactivates without setting the hidden flag, unlike HideWindow.
        /// HideInactiveAndDeactivate has the same body.
        /// </summary>
        public virtual void HideInactive()
        {
            IsShowing = false;
            gameObject.SetActive(false);
        }

        protected virtual void Awake()
        {
            gameObject.SetActive(true);
            // Cached before InitWindowOnAwake runs, so overrides of that hook can already use
            // WindowTransform.
            WindowTransform = gameObject.transform;
            InitWindowOnAwake();
        }

        /// <summary>
        /// 初始窗口，在awake方法中调用此接口
        /// </summary>
        public virtual void InitWindowOnAwake()
        {

        }

        public virtual void ResetWindow()
        {
        }

        public virtual void OnPrepareReveal()
        {

        }

        protected virtual void OnDispose()
        {
        }

        protected virtual void OnReleaseResources()
        {
        }

        public virtual void OnPreShowAnimation()
        {
        }

        /// <summary>
        /// OnDispose runs while the object still exists. Unity applies Object.Destroy only after
        /// the current update, so the window stays reachable until then.
        /// </summary>
        public virtual void ForceDestroy()
        {
            OnDispose();
            UnityEngine.Object.Destroy(gameObject);
        }

        /// <summary>
        /// CleanupAndDestroy, DestroyWindow, ExitAndDestroy and CloseAndDestroy share this body.
        /// ReleaseAndDestroy and ShutdownAndDestroy call OnReleaseResources instead, and
        /// ForceDestroy calls OnDispose, so which override runs depends on the destroy method a
        /// caller picks.
        /// </summary>
        public virtual void CleanupAndDestroy()
        {
            OnCleanup();
            UnityEngine.Object.Destroy(gameObject);
        }

        protected virtual void OnCleanup()
        {
        }

        public virtual void OnPostInit()
        {
        }

        public virtual void OnUIShow()
        {

        }

        public virtual void OnUIHide()
        {
        }

        public virtual void OnLayoutChanged()
        {
        }

        public virtual void DestroyWindow()
        {
            OnCleanup();
            UnityEngine.Object.Destroy(gameObject);
        }

        public virtual void OnPreShow()
        {
        }

        public virtual void ExitAndDestroy()
        {
            OnCleanup();
            UnityEngine.Object.Destroy(gameObject);
        }

        public virtual void ReleaseAndDestroy()
        {
            OnReleaseResources();
            UnityEngine.Object.Destroy(gameObject);
        }

        public virtual void CloseAndDestroy()
        {
            OnCleanup();
            UnityEngine.Object.Destroy(gameObject);
        }

        public virtual void ShutdownAndDestroy()
        {
            OnReleaseResources();
            UnityEngine.Object.Destroy(gameObject);
        }

        /// <summary>
        /// Creates windowData only when it is null. Existing data, including any values already set
        /// in it, is left untouched.
        /// </summary>
        public virtual void InitWindowData()
        {
            if (windowData == null)
            {
                windowData = new WindowData();
            }
        }

        public virtual void OnAfterLoad()
        {

        }

        public virtual void OnBeforeDestroy()
        {
        }

        public virtual void OnPreHide()
        {
        }

        protected virtual void OnHideComplete()
        {
        }

        /// <summary>
        /// Mirrors Awake, except that it deactivates the object and calls OnPrepareReveal instead
        /// of InitWindowOnAwake. The transform is again cached before the hook runs.
        /// </summary>
        protected virtual void OnInitHide()
        {
            gameObject.SetActive(false);
            WindowTransform = gameObject.transform;
            OnPrepareReveal();
        }

        /// <summary>
        /// Same null guard as InitWindowData. The OnStart, OnEnable, OnShow, OnOpen and OnReset
        /// variants repeat it unchanged.
        /// </summary>
        public virtual void InitDataOnLoad()
        {
            if (windowData == null)
            {
                windowData = new WindowData();
            }
        }

        public virtual void InitDataOnStart()
        {
            if (windowData == null)
            {
                windowData = new WindowData();
            }
        }

        /// <summary>
        /// Returns the same field as the OwnerId getter and the other owner lookups.
        /// </summary>
        public WindowId LoadOwnerId()
        {
            return OwnerWindowId;
        }

        public virtual void InitDataOnEnable()
        {
            if (windowData == null)
            {
                windowData = new WindowData();
            }
        }

        protected virtual void OnTeardown()
        {
        }

        public virtual void InitDataOnShow()
        {
            if (windowData == null)
            {
                windowData = new WindowData();
            }
        }

        public virtual void InitDataOnOpen()
        {
            if (windowData == null)
            {
                windowData = new WindowData();
            }
        }

        public virtual void InitDataOnReset()
        {
            if (windowData == null)
            {
                windowData = new WindowData();
            }
        }

        /// <summary>
        /// Clears the hidden flag, leaves IsShowing false and activates the object. The callback
        /// then runs synchronously and sees an active object.
        /// </summary>
        public virtual void ShowWithCallback(System.Action onComplete = null)
        {
            SetHiddenFlag(false);
            IsShowing = false;
            gameObject.SetActive(true);
            onComplete?.Invoke();
        }

        public virtual void HideInactiveAndDeactivate()
        {
            IsShowing = false;
            gameObject.SetActive(false);
        }

        public virtual void OnEnterScene()
        {

        }

        #region ClickEvent 点击类事件监听

        /// <summary>
        /// The handler receives the child GameObject that was found by name, not the component. One
        /// handler can therefore serve several controls and tell them apart by the object it gets.
        /// </summary>
        public delegate void ButtonHandler(GameObject go);

        /// <summary>
        /// Finds the named child through LayoutHelper, wires the Button's onClick and returns the
        /// Button so the caller can configure it further. BtnOnClick, BindButtonAction,
        /// BindButtonClick and BindButtonHandler are identical.
        /// </summary>
        public Button BindButton(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            // If the child has no Button, GetComponent gives null and the next line throws. The
            // name must point at an object that carries the component.
            var button = target.GetComponent<Button>();
            // AddListener appends, so binding the same child twice makes one click run the
            // callback twice. The lambda captures target, so the handler always gets this child.
            button.onClick.AddListener(() => callback(target));
            return button;
        }

        public Button BtnOnClick(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var button = target.GetComponent<Button>();
            button.onClick.AddListener(() => callback(target));
            return button;
        }

        public Button BindButtonAction(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var button = target.GetComponent<Button>();
            button.onClick.AddListener(() => callback(target));
            return button;
        }

        public Button BindButtonClick(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var button = target.GetComponent<Button>();
            button.onClick.AddListener(() => callback(target));
            return button;
        }

        public Button BindButtonHandler(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var button = target.GetComponent<Button>();
            button.onClick.AddListener(() => callback(target));
            return button;
        }

        /// <summary>
        /// The new text is dropped and the callback gets only the child object, so read the text
        /// from the returned InputField. BindInputFieldMessage, BindInputField,
        /// BindInputFieldHandler and InputOnChanged do the same.
        /// </summary>
        public InputField BindInputFieldChanged(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var inputfield = target.GetComponent<InputField>();
            // onValueChanged fires on each edit and also when text is assigned from code. The
            // callback can therefore run once per keystroke.
            inputfield.onValueChanged.AddListener(value => callback(target));
            return inputfield;
        }

        public InputField BindInputFieldMessage(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var inputfield = target.GetComponent<InputField>();

            inputfield.onValueChanged.AddListener(value => callback(target));

            return inputfield;
        }

        public InputField BindInputField(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var inputfield = target.GetComponent<InputField>();
            inputfield.onValueChanged.AddListener(value => callback(target));
            return inputfield;
        }

        public InputField BindInputFieldHandler(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var inputfield = target.GetComponent<InputField>();
            inputfield.onValueChanged.AddListener(value => callback(target));
            return inputfield;
        }

        public InputField InputOnChanged(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var inputfield = target.GetComponent<InputField>();
            inputfield.onValueChanged.AddListener((value) => callback(target));
            return inputfield;
        }

        /// <summary>
        /// BindToggleEvent, BindToggle, BindToggleNotify, ToggleOnClick and BindToggleHandler share
        /// this body. The bool value is dropped, so read isOn from the returned Toggle.
        /// </summary>
        public Toggle BindToggleGroup(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var toggle = target.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener((value) =>
            {
                // In a ToggleGroup, changing the selection fires onValueChanged for both the
                // toggle turning off and the one turning on. The isOn test lets only the one
                // turning on through, so moving from A to B calls back once, for B.
                if ((toggle.group != null && toggle.isOn))
                {
                    callback(target);
                }
                else if (toggle.group == null)
                {
                    // Without a group, changes both on and off call back, so the handler must
                    // check isOn itself.
                    callback(target);
                }
            });
            return toggle;
        }

        public Toggle BindToggleEvent(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var toggle = target.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener((value) =>
            {
                if ((toggle.group != null && toggle.isOn))
                {
                    callback(target);
                }
                else if (toggle.group == null)
                {
                    callback(target);
                }
            });
            return toggle;
        }

        public Toggle BindToggle(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var toggle = target.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener((value) =>
            {
                if ((toggle.group != null && toggle.isOn))
                {
                    callback(target);
                }
                else if (toggle.group == null)
                {
                    callback(target);
                }
            });
            return toggle;
        }

        public Toggle BindToggleNotify(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var toggle = target.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener((value) =>
            {
                if ((toggle.group != null && toggle.isOn))
                {
                    callback(target);
                }
                else if (toggle.group == null)
                {
                    callback(target);
                }
            });
            return toggle;
        }

        public Toggle ToggleOnClick(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var toggle = target.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener((value) =>
            {
                if ((toggle.group != null && toggle.isOn))
                {
                    callback(target);
                }
                else if (toggle.group == null)
                {
                    callback(target);
                }
            });
            return toggle;
        }

        public Toggle BindToggleHandler(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var toggle = target.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener((value) =>
            {
                if ((toggle.group != null && toggle.isOn))
                {
                    callback(target);
                }
                else if (toggle.group == null)
                {
                    callback(target);
                }
            });
            return toggle;
        }

        /// <summary>
        /// The float value is dropped, so read value from the returned Slider. Setting value from
        /// code also fires onValueChanged and calls back. SliderOnChanged is identical.
        /// </summary>
        public Slider BindSlider(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var slider = target.GetComponent<Slider>();
            slider.onValueChanged.AddListener((value) => callback(target));
            return slider;
        }

        public Slider SliderOnChanged(string childName, ButtonHandler callback)
        {
            GameObject target = LayoutHelper.FindComponentByName(gameObject, childName).gameObject;
            var slider = target.GetComponent<Slider>();
            slider.onValueChanged.AddListener((value) => callback(target));
            return slider;
        }
        #endregion

        /// <summary>
        /// Makes the same flag and activation changes as HideWindow, but takes no callback.
        /// </summary>
        public void HideWindowDirectly()
        {
            IsHidden = true;
            IsShowing = false;
            gameObject.SetActive(false);
        }

        public UIManagerBase FindManager()
        {
            // GetComponent searches only this GameObject, not its parents or children. It gives
            // null unless a UIManagerBase sits on the window's own object, and the other manager
            // lookups and ManagerComponent do the same.
            UIManagerBase manager = gameObject.GetComponent<UIManagerBase>();
            return manager;
        }

        public UIManagerBase LookupManager()
        {
            UIManagerBase manager = gameObject.GetComponent<UIManagerBase>();
            return manager;
        }

        public UIManagerBase GetWindowManager()
        {
            UIManagerBase manager = gameObject.GetComponent<UIManagerBase>();
            return manager;
        }

        public UIManagerBase FetchManager()
        {
            UIManagerBase manager = gameObject.GetComponent<UIManagerBase>();
            return manager;
        }

        public UIManagerBase FindManagerInstance()
        {
            UIManagerBase manager = gameObject.GetComponent<UIManagerBase>();
            return manager;
        }

        public UIManagerBase GetManager()
        {
            UIManagerBase manager = gameObject.GetComponent<UIManagerBase>();
            return manager;
        }

        public UIManagerBase ManagerComponent
        {
            get
            {
                UIManagerBase manager = gameObject.GetComponent<UIManagerBase>();
                return manager;
            }
            // The setter discards its value, so the property always reflects the component lookup.
            private set { }
        }

        public WindowId WindowIdentifier
        {
            get
            {
                // An unassigned id equals default(WindowId). The getter logs an error but still
                // returns that value, so the log does not stop a caller from using it.
                if (WindowIdValue == default(WindowId))
                {
                    Debug.LogError("window id is " + WindowId.None);
                }

                return WindowIdValue;
            }
            set => WindowIdValue = value;
        }

        /// <summary>
        /// Same effect as the WindowIdentifier setter.
        /// </summary>
        public void StoreWindowId(WindowId value)
        {
            WindowIdValue = value;
        }

        public WindowId ReadWindowId()
        {
            // Same check and log-then-return behaviour as the WindowIdentifier getter, with a
            // different message.
            if (WindowIdValue == default(WindowId))
            {
                Debug.LogError("speed" + WindowId.None);
            }

            return WindowIdValue;
        }

        public WindowId OwnerId
        {
            get { return OwnerWindowId; }
            private set { OwnerWindowId = value; }
        }

        public WindowId GetOwnerId()
        {
            return OwnerWindowId;
        }

        public WindowId PeekOwnerId()
        {
            return OwnerWindowId;
        }

        public WindowId QueryOwnerId()
        {
            return OwnerWindowId;
        }

        public int SortOrder
        {
            get { return priority; }
            set { priority = value; }
        }

        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }

        /// <summary>
        /// Every predicate from here on reads windowData without a null check, so it must be set
        /// first. This one is true for the HideOther or Kind5 back mode, whatever the layer.
        /// </summary>
        public bool IsPausedState()
        {
            if (windowData.BackMode == BackMode.HideOther)
            {
                return true;
            }

            if (windowData.BackMode == BackMode.Kind5)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for the HideOther or NoNeedBack back mode, whatever the layer.
        /// </summary>
        public bool IsSuspendedState()
        {
            if (windowData.BackMode == BackMode.HideOther)
            {
                return true;
            }

            if (windowData.BackMode == BackMode.NoNeedBack)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The layer checks come first. Tier4 gives true and Normal gives false whatever the
        /// BackMode, and only other layers fall through to the Kind7 test. For example, Normal with
        /// Kind7 returns false, while Fixed with Kind7 returns true.
        /// </summary>
        public bool IsDialogState()
        {
            if (windowData.Layer == WindowLayer.Tier4)
            {
                return true;
            }

            if (windowData.Layer == WindowLayer.Normal)
            {
                return false;
            }

            if (windowData.BackMode == BackMode.Kind7)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tier6 gives true and Normal gives false. Any other layer gives true only with
        /// NoNeedBack, so Fixed with NoNeedBack is true, while Normal with NoNeedBack is false.
        /// </summary>
        public bool IsFullscreenMode()
        {
            if (windowData.Layer == WindowLayer.Tier6)
            {
                return true;
            }

            if (windowData.Layer == WindowLayer.Normal)
            {
                return false;
            }

            if (windowData.BackMode == BackMode.NoNeedBack)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for the HideOther or Kind7 back mode, whatever the layer.
        /// </summary>
        public bool IsActiveOrReadyState()
        {
            if (windowData.BackMode == BackMode.HideOther)
            {
                return true;
            }

            if (windowData.BackMode == BackMode.Kind7)
            {
                return true;
            }

            return false;
        }

        public bool IsLockedState()
        {
            if (windowData.Layer == WindowLayer.Tier8)
            {
                return false;
            }

            if (windowData.Layer == WindowLayer.Normal)
            {
                return false;
            }

            if (windowData.BackMode == BackMode.Kind8)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Tier6 gives false and Normal gives true. Any other layer gives false only with
        /// HideOther, so PopUp with HideOther is false and PopUp with NeedBack is true.
        /// </summary>
        public bool IsPassiveState()
        {
            if (windowData.Layer == WindowLayer.Tier6)
            {
                return false;
            }

            if (windowData.Layer == WindowLayer.Normal)
            {
                return true;
            }

            if (windowData.BackMode == BackMode.HideOther)
            {
                return false;
            }

            return true;
        }

        public bool IsAlwaysVisible()
        {
            if (windowData.Layer == WindowLayer.Tier8)
            {
                return true;
            }

            if (windowData.Layer == WindowLayer.Normal)
            {
                return true;
            }

            if (windowData.BackMode == BackMode.Kind4)
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// False only when the layer is Fixed. Every other layer, including Tier3, returns true
        /// whatever the BackMode.
        /// </summary>
        public bool IsTransitionState()
        {
            if (windowData.Layer == WindowLayer.Tier3)
            {
                return true;
            }

            if (windowData.Layer == WindowLayer.Fixed)
            {
                return false;
            }

            if (windowData.BackMode == BackMode.HideOther)
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// A PopUp layer, a Fixed layer or the NoNeedBack back mode each blocks interaction. For
        /// example, Normal with NeedBack gives true.
        /// </summary>
        public bool CanInteract
        {
            get
            {
                if (windowData.Layer == WindowLayer.PopUp)
                {
                    return false;
                }

                if (windowData.Layer == WindowLayer.Fixed)
                {
                    return false;
                }

                if (windowData.BackMode == BackMode.NoNeedBack)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// False for the HideOther or Kind8 back mode, true for any other, whatever the layer.
        /// </summary>
        public bool IsEnabledState()
        {
            if (windowData.BackMode == BackMode.HideOther)
            {
                return false;
            }

            if (windowData.BackMode == BackMode.Kind8)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// False for the DoNothing or Kind8 back mode, true for any other.
        /// </summary>
        public bool IsStateAllowed()
        {
            if (windowData.BackMode == BackMode.DoNothing)
            {
                return false;
            }

            if (windowData.BackMode == BackMode.Kind8)
            {
                return false;
            }

            return true;
        }

        public bool IsOpenOrClosed()
        {
            if (windowData.BackMode == BackMode.HideOther)
            {
                return true;
            }

            if (windowData.BackMode == BackMode.DoNothing)
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// True for the HideOther or NeedBack back mode, whatever the layer.
        /// </summary>
        public bool IsOpenState
        {
            get
            {
                if (windowData.BackMode == BackMode.HideOther ||
                    windowData.BackMode == BackMode.NeedBack)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Decided by layer alone: Tier4 or Fixed gives true, and every other layer gives false.
        /// </summary>
        public bool IsModalMode()
        {
            if (windowData.Layer == WindowLayer.Tier4)
            {
                return true;
            }

            if (windowData.Layer == WindowLayer.Fixed)
            {
                return true;
            }

            if (windowData.BackMode == BackMode.DoNothing)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// QueryHidden, PeekHidden, GetHiddenFlag, ReadHidden and IsHidden all read isHidden. The
        /// matching setters only store the flag and do not show or hide the GameObject.
        /// </summary>
        public bool QueryHidden()
        {
            return isHidden;
        }

        public void ApplyHidden(bool value)
        {
            isHidden = value;
        }

        public bool PeekHidden()
        {
            return isHidden;
        }

        public void SetHidden(bool value)
        {
            isHidden = value;
        }

        public bool GetHiddenFlag()
        {
            return isHidden;
        }

        public void StoreHidden(bool value)
        {
            isHidden = value;
        }

        public bool ReadHidden()
        {
            return isHidden;
        }

        public void SetHiddenFlag(bool value)
        {
            isHidden = value;
        }

        /// <summary>
        /// These accessors and SortOrder share the priority field. Setting it only stores the
        /// number, and nothing in this class reorders windows because of it.
        /// </summary>
        public int ReadPriority()
        {
            return priority;
        }

        public void SetPriority(int value)
        {
            priority = value;
        }

        public void AssignPriority(int value)
        {
            priority = value;
        }

        public int PeekPriority()
        {
            return priority;
        }

        public void WritePriority(int value)
        {
            priority = value;
        }

        public int GetPriority()
        {
            return priority;
        }

        public void StorePriority(int value)
        {
            priority = value;
        }

        public int FetchPriority()
        {
            return priority;
        }
    }
}
