using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
public class RecordStore {
    public int Phase = 0;

    public void ClearStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public void ResetStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public TextRecord GetPrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    public void SetSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public void LoadDataFile(string hts) {
        httpC.ApplyNewlineTableB(hts, ImportSignRecords);
    }

    private Dictionary<int, TextRecord> studyCMDDic = new Dictionary<int, TextRecord>();
    private Dictionary<int, TextRecord> workCMDDic = new Dictionary<int, TextRecord>();
    private TextSectionLoader httpC = new TextSectionLoader();
    public RecordStore() {
        actionGMR = this;

        InitPhase();
    }

    public void ImportSecondaryRecords(string hts) {
        Dictionary<string,Dictionary <string, string>> list = httpC.GetSectionTableG();
        bool isFirst = false;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            RegisterSecondaryRecord(prefab, actionObj);
        }
    }

    public void SetPrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    public TextRecord FindPrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }
    private static RecordStore actionGMR = null;
    public void ReadSecondaryRecords(string hts)
    {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableH();
        bool isFirst = false;
        int prefab = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;

            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            SetSecondaryRecord(prefab, actionObj);
        }
    }
    public static RecordStore GetInstance() {
      if(actionGMR == null) {
        actionGMR = new RecordStore();
      }
      return actionGMR;
     }
    public void SaveAllRecords() {
        httpC.ClearTextC();
        foreach (KeyValuePair<int, TextRecord> acts in studyCMDDic)
        {
            PropertyInfo[] ps = acts.Value.GetType().GetProperties();
            foreach (PropertyInfo p in ps)
            {
                if (p.GetValue(acts.Value, null) != null)
                {
                    if (p.Name == "Introduce")
                        continue;
                    string value = p.GetValue(acts.Value, null).ToString();
                    value = value.Replace("\r", string.Empty);
                    value = value.Replace("\n", string.Empty);
                    httpC.SetSectionValue(acts.Value.Title, p.Name, value);
                }
            }
        }
        string actionFileName = Application.streamingAssetsPath + "/version.txt";
        httpC.ExportTabSeparated(actionFileName);
    }

    public void AddPrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    public void ImportTertiaryRecords(string hts) {
        Dictionary<string,Dictionary <string, string>> list = httpC.GetSectionTableF();
        bool isFirst = false;
        int prefab = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            StoreSecondaryRecord(prefab, actionObj);
        }
    }

    public void StorePrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    public TextRecord FindSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }


    public void StoreSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public static RecordStore GetSharedInstance() {
        if (actionGMR == null) {
            actionGMR = new RecordStore();
        }
        return actionGMR;
    }

    public Dictionary<int, TextRecord> GetPrimaryMap() {
        return studyCMDDic;
    }

    public void StartVersionCheck(MonoBehaviour script) {
        string xmlFileName = "file:///" + Application.streamingAssetsPath + "/version.txt";
        script.StartCoroutine(httpC.StreamWwwTextB(xmlFileName, ReceiveVersionInfo));
    }

    public TextRecord LookupPrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }


    public TextRecord LookupSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    public static RecordStore GetDefaultInstance() {
      if(actionGMR == null) {
        actionGMR = new RecordStore();
      }
      return actionGMR;
     }
    public void ImportIndexedRecords(string hts)
    {
        Dictionary<string, Dictionary <string, string>> list = httpC.GetSectionTableB();
        bool isFirst = true;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            AddSecondaryEntry(prefab, actionObj);
        }
    }
    public void ClearCaches() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public void EmptyStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public void StoreSecondaryEntry(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public TextRecord FetchSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }


    public void AppendSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }
    public void ImportPrimaryBatch(string hts)
    {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableG();
        bool isFirst = true;
        int prefab = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            AppendSecondaryRecord(prefab, actionObj);
        }
    }

    public TextRecord QuerySecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }

    public void ImportSecondaryBatch(string hts)
    {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableD();
        bool isFirst = true;
        int prefab = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            AssignSecondaryRecord(prefab, actionObj);
        }
    }
    public void SaveSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public TextRecord RetrieveSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    public TextRecord RetrievePrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    public Dictionary<int, TextRecord> GetPrimaryTable() {
        return studyCMDDic;
    }

    public void PutSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public Dictionary<int, TextRecord> GetPrimaryIndex() {
        return studyCMDDic;
    }

    public void ReceiveVersionInfo(string hts)
    {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableA();
        bool isFirst = true;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    Debug.Log("info.PropertyType.Name:" + property.PropertyType.Name + "         prop：" + typeName + "         prop1：" + typeName1);
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            RegisterPrimaryRecord(prefab, actionObj);
        }
    }

    public TextRecord FindSecondaryEntry(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    public static RecordStore AcquireInstance() {
      if(actionGMR == null) {
        actionGMR = new RecordStore();
      }
      return actionGMR;
     }
    public static RecordStore ResolveInstance() {
      if(actionGMR == null) {
        actionGMR = new RecordStore();
      }
      return actionGMR;
     }
    public static RecordStore ProvideInstance() {
      if(actionGMR == null) {
        actionGMR = new RecordStore();
      }
      return actionGMR;
     }
    public void ResetRecords() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }
    public void StorePrimaryEntry(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }
    public TextRecord ResolvePrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }
    public Dictionary<int, TextRecord> GetPrimaryLookup() {
        return studyCMDDic;
    }

    public void AddSecondaryEntry(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }
    public void ImportSecondaryIndex(string hts) {
        Dictionary<string,Dictionary <string, string>> list = httpC.GetSectionTableG();
        bool isFirst = true;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            SaveSecondaryRecord(prefab, actionObj);
        }
    }

    public static RecordStore FetchInstance() {
        if (actionGMR == null) {
            actionGMR = new RecordStore();
        }
        return actionGMR;
    }
    public void DropStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public void PurgeStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public void AssignPrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    public void ResetPhase() {
        Phase = 0;
    }

    public void RegisterSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public Dictionary<int, TextRecord> GetPrimaryCollection() {
        return studyCMDDic;
    }

    public void LoadIndexFile(string hts)
    {
        httpC.ApplyNewlineTableB(hts, ImportSecondaryIndex);
    }

    public static RecordStore ObtainInstance() {
        if (actionGMR == null) {
            actionGMR = new RecordStore();
        }
        return actionGMR;
    }

    public void RegisterPrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    public TextRecord ResolveSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }


    public TextRecord GetPrimaryEntry(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    public Dictionary<int, TextRecord> GetPrimaryRegistry() {
        return studyCMDDic;
    }

    public static RecordStore RetrieveInstance() {
        if (actionGMR == null) {
            actionGMR = new RecordStore();
        }
        return actionGMR;
    }
    public void RegisterSecondaryEntry(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public Dictionary<int, TextRecord> GetPrimaryEntries() {
        return studyCMDDic;
    }

    public void SetPhaseOne() {
        Phase = 1;
    }

    public static RecordStore FetchDefaultInstance() {
        if (actionGMR == null) {
            actionGMR = new RecordStore();
        }
        return actionGMR;
    }

    public void ImportSecondaryConfig(string hts)
    {
        Dictionary<string,Dictionary <string, string>> list = httpC.GetSectionTableD();
        bool isFirst = false;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            RegisterSecondaryRecord(prefab, actionObj);
        }
    }

    public Dictionary<int, TextRecord> GetPrimaryList() {
        return studyCMDDic;
    }

    public void ResetPhaseZero() {
        Phase = 0;
    }

    public static RecordStore LoadInstance() {
        if (actionGMR == null) {
            actionGMR = new RecordStore();
        }
        return actionGMR;
    }
    public void ReadConfigRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableG();
        bool isFirst = false;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            RegisterSecondaryRecord(prefab, actionObj);
        }
    }

    public void LoadGcodeIndex(string hts)
    {
        httpC.ApplyNewlineTableB(hts, ReadConfigRecords);
    }

    public TextRecord LookupPrimaryEntry(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }
    public Dictionary<int, TextRecord> GetPrimaryDirectory() {
        return studyCMDDic;
    }

    public void StorePrimaryBatch(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    public void ImportBatchRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableA();
        bool isFirst = true;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            RegisterSecondaryRecord(prefab, actionObj);
        }
    }
    public Dictionary<int, TextRecord> GetPrimaryBook() {
        return studyCMDDic;
    }

    public void LoadPostFile(string hts) {
        httpC.ApplyNewlineTableB(hts, ImportServoRecords);
    }

    public void ResetPhaseTwo() {
        Phase = 0;
    }

    public void ImportServoRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableD();
        bool isFirst = false;
        int prefab = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            PutSecondaryRecord(prefab, actionObj);
        }
    }
    public void ImportSecondaryKeyed(string hts) {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableE();
        bool isFirst = false;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            StoreSecondaryBatch(prefab, actionObj);
        }
    }
    public void LoadProfileFile(string hts) {
        httpC.ApplyNewlineTableB(hts, ImportSecondaryConfig);
    }
    public Dictionary<int, TextRecord> GetPrimaryCatalog() {
        return studyCMDDic;
    }

    public TextRecord LookupSecondaryEntry(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }

    public void ImportIndexBatch(string hts) {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableF();
        bool isFirst = false;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            AddSecondaryEntry(prefab, actionObj);
        }
    }
    public Dictionary<int, TextRecord> GetPrimaryHolder() {
        return studyCMDDic;
    }

    public void ImportStatusRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableH();
        bool isFirst = false;
        int prefab = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            AssignSecondaryRecord(prefab, actionObj);
        }
    }

    public void LoadStatusFile(string hts) {
        httpC.ApplyNewlineTableB(hts, ImportSignRecords);
    }

    public void StoreSecondaryBatch(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public void ResetPhaseThree() {
        Phase = 0;
    }

    public TextRecord LookupSecondaryBatch(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    public TextRecord FetchSecondaryEntry(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    public TextRecord FetchPrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    public void ClearEverything() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public void LoadSpeedFile(string hts) {
        httpC.ApplyNewlineTableA(hts, ImportSecondaryBatch);
    }
    public Dictionary<int, TextRecord> GetPrimaryStore() {
        return studyCMDDic;
    }

    public void ImportSignRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableD();
        bool isFirst = false;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            RegisterSecondaryEntry(prefab, actionObj);
        }
    }
    public TextRecord FindPrimaryEntry(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    public void SetPrimaryEntry(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    public void InitPhase() {
        Phase = 0;
    }

    public TextRecord GetPrimaryEntryById(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }


    public TextRecord GetSecondaryEntryById(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }

    public void FlushStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public void AssignSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    public void ImportTimedRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = httpC.GetSectionTableH();
        bool isFirst = true;
        int prefab = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dates in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in dates.Value)
            {
                if (isFirst)
                {
                    prefab = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        continue;
                    }
                    else
                    {
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            PutSecondaryRecord(prefab, actionObj);
        }
    }

    public void RemoveAllStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    public void LoadBatchFile(string hts)
    {
        httpC.ApplyNewlineTableB(hts, ImportBatchRecords);
    }

    public void AssignSecondaryEntry(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }
}
