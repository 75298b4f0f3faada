/*
 * Builds and drives a pop-up message window. On awake it registers its window id, sets its window
 * data, finds its message text and its buttons and labels by child name, and wires the close
 * button. Callers then set the message and enable any of the center, left and right buttons,
 * giving each a label and a click handler. ResetWindow hides those three buttons again, so only
 * buttons set up after a reset show. The close button and the default center button both close the
 * box through UIManager.CloseMessageBox.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace PriveRia
{
    public class UIMessageBox : UIBaseWindow
    {
        private Text messageText;
        private Text centerBtnLabel;
        private Text rightBtnLabel;
        private Text leftBtnLabel;
        private GameObject leftBtn;
        private GameObject rightBtn;
        private GameObject centerBtn;
        private GameObject closeBtn;
        /// <summary>
        /// Assigned to the awakened window in InitWindowOnAwake.
        /// </summary>
        private static UIMessageBox instance;

        public static UIMessageBox Instance
        {
            get
            {
                // Returns the window cached on awake; a new object is constructed only when no
                // window has awoken yet.
                if (instance == null)
                {
                    instance = new UIMessageBox();
                }
                return instance;
            }
        }

        public void SetMsg(string msg)
        {
            // messageText is found only in InitWindowOnAwake, so this must run after awake.
            messageText.text = msg;
        }

        public override void InitWindowData()
        {
            base.InitWindowData();
            // Shown on the pop-up layer, and the back action leaves it open.
            windowData.Layer = WindowLayer.PopUp;
            windowData.BackMode = BackMode.DoNothing;
            windowData.RecycleMode = RecycleMode.Choice2;
        }

        public override void OnUIHide()
        {
            // Hides through UIManager by window id instead of deactivating the object directly.
            UIManager.GetInstance().HideWindow(WindowId.MessageBox, null);
        }

        public override void ShowWindow()
        {
            LayoutHelper.SetActiveIfNotNull(base.gameObject, true);
            IsHidden = false;
        }

        public override void HideWindow(Action callback)
        {
            // The flag is set before deactivation, and a null callback is allowed.
            IsHidden = true;
            LayoutHelper.SetActiveIfNotNull(base.gameObject, false);
            if (callback != null)
            {
                callback();
            }
        }

        public override void InitWindowOnAwake()
        {
            // Id and window data are set before the base initialization runs, so it finds them in
            // place.
            WindowIdValue = WindowId.MessageBox;
            InitWindowData();
            base.InitWindowOnAwake();
            instance = this;
            messageText = LayoutHelper.FindComponentByName<Text>(base.gameObject, "Message");
            // Each named child must exist under this object, because .gameObject is read straight
            // from the lookup result.
            centerBtn = LayoutHelper.FindComponentByName(base.gameObject, "Btns_CenterBtn").gameObject;
            rightBtn = LayoutHelper.FindComponentByName(base.gameObject, "Btns_RightBtn").gameObject;
            leftBtn = LayoutHelper.FindComponentByName(base.gameObject, "Btns_LeftBtn").gameObject;
            closeBtn = LayoutHelper.FindComponentByName(base.gameObject, "Btns_Close").gameObject;
            centerBtnLabel = LayoutHelper.FindComponentByName<Text>(base.gameObject, "Btns_CenterBtn_Label");
            leftBtnLabel = LayoutHelper.FindComponentByName<Text>(base.gameObject, "Btns_LeftBtn_Label");
            rightBtnLabel = LayoutHelper.FindComponentByName<Text>(base.gameObject, "Btns_RightBtn_Label");
            // Only the close handler is wired here; the other buttons get handlers from
            // DefCenterBtn or the Set*CallBack methods.
            UIEventListener.Get(closeBtn).onClick = OnCloseBtnClick;
        }

        private static void OnCloseBtnClick(GameObject obj)
        {
            UIManager.GetInstance().CloseMessageBox(null);
        }

        private static void OnDefCenterBtnClick(GameObject obj)
        {
            UIManager.GetInstance().CloseMessageBox(null);
        }

        /// <summary>
        /// Keeps whatever label text the center button already has.
        /// </summary>
        public void DefCenterBtn()
        {
            LayoutHelper.SetActiveIfNotNull(centerBtn, true);
            UIEventListener.Get(centerBtn).onClick = OnDefCenterBtnClick;
        }

        public void SetCenterBtnCallBack(string label, UIEventListener.ButtonCallback callFunc)
        {
            centerBtnLabel.text = label;
            LayoutHelper.SetActiveIfNotNull(centerBtn, true);
            // Assigning onClick replaces any earlier handler rather than adding to it.
            UIEventListener.Get(centerBtn).onClick = callFunc;
        }

        public void SetRightBtnCallBack(string label, UIEventListener.ButtonCallback callFunc)
        {
            rightBtnLabel.text = label;
            LayoutHelper.SetActiveIfNotNull(rightBtn, true);
            UIEventListener.Get(rightBtn).onClick = callFunc;
        }

        public void SetLeftBtnCallBack(string label, UIEventListener.ButtonCallback callFunc)
        {
            leftBtnLabel.text = label;
            LayoutHelper.SetActiveIfNotNull(leftBtn, true);
            UIEventListener.Get(leftBtn).onClick = callFunc;
        }

        public override void ResetWindow()
        {
            base.ResetWindow();
            // The close button is left as it is, while all three action buttons start hidden for
            // the next message.
            LayoutHelper.SetActiveIfNotNull(centerBtn, false);
            LayoutHelper.SetActiveIfNotNull(leftBtn, false);
            LayoutHelper.SetActiveIfNotNull(rightBtn, false);
        }
    }
}
