/*
 * Holds TextRecord objects in two int-keyed dictionaries, a primary store and a secondary store,
 * reached through one static shared instance that many accessors create on first use. Import
 * methods ignore their string argument. They pull a parsed section table from the
 * TextSectionLoader field, turn each row into a TextRecord by reflection, and add or replace it
 * under the integer read from the row's first entry. ReceiveVersionInfo is the only import that
 * fills the primary store; the others fill the secondary one. SaveAllRecords writes the primary
 * store to version.txt under streaming assets, and StartVersionCheck reads that same path back
 * through a coroutine.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Most public members come in groups that behave identically under different names: upserts and
/// null-returning lookups on each dictionary, clears of both dictionaries, getters of the primary
/// dictionary, and lazy instance accessors. A change made inside one variant is not seen by callers
/// of another.
/// </summary>
public class RecordStore {
    /// <summary>
    /// Public field that the class itself only sets to 0 or 1. The constructor and InitPhase start
    /// it at 0, SetPhaseOne sets 1, and every reset variant puts it back to 0; nothing in this
    /// class reads it.
    /// </summary>
    public int Phase = 0;

    /// <summary>
    /// Empties both dictionaries in place; Phase, the shared instance and the loader field are left
    /// as they are. References already handed out by the primary-map getters stay valid and now
    /// point at the emptied dictionary.
    /// </summary>
    public void ClearStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// Same effect as ClearStores: both dictionaries are emptied, not replaced with new ones.
    /// </summary>
    public void ResetStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// Returns the primary record for IndexID, or null when the key is absent, so callers must
    /// null-check. Checking ContainsKey before the indexer means an unknown ID never raises
    /// KeyNotFoundException.
    /// </summary>
    public TextRecord GetPrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    /// <summary>
    /// Add-or-replace into the secondary store: a new key is added and an existing key has its
    /// record overwritten, so the last write wins. For example, calling it with key 3 and then
    /// again with key 3 leaves only the second record. A null cmdAction is stored like any other
    /// value.
    /// </summary>
    public void SetSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Hands the raw text and ImportSignRecords to the loader's ApplyNewlineTableB.
    /// ImportSignRecords never reads that text itself; it reads section table D from this same
    /// loader field.
    /// </summary>
    public void LoadDataFile(string hts) {
        table.ApplyNewlineTableB(hts, ImportSignRecords);
    }

    /// <summary>
    /// Primary store, keyed by the integer from each row's first entry. It is filled by
    /// ReceiveVersionInfo and the primary upsert methods, and it is the only store SaveAllRecords
    /// writes out.
    /// </summary>
    private Dictionary<int, TextRecord> studyCMDDic = new Dictionary<int, TextRecord>();
    /// <summary>
    /// Secondary store with the same key scheme. Every import except ReceiveVersionInfo writes
    /// here, including ImportPrimaryBatch and ImportBatchRecords.
    /// </summary>
    private Dictionary<int, TextRecord> workCMDDic = new Dictionary<int, TextRecord>();
    /// <summary>
    /// One loader used by every load, import, save and version-check method on this object. The
    /// imports read their rows from its section tables rather than from their own argument.
    /// </summary>
    private TextSectionLoader table = new TextSectionLoader();
    /// <summary>
    /// Registers the new object as the shared instance and starts Phase at 0 through InitPhase.
    /// </summary>
    public RecordStore() {
        // Any direct new RecordStore() replaces the object returned by GetInstance and the other
        // accessors. The previous object's records are then no longer reachable through them.
        instance = this;

        InitPhase();
    }

    /// <summary>
    /// Builds one TextRecord from each row of section table G and upserts it into the secondary
    /// store through RegisterSecondaryRecord; the hts argument is not used. Each record is stored
    /// as soon as its row is done, so if a later row throws, the rows before it stay stored.
    /// </summary>
    public void ImportSecondaryRecords(string hts) {
        // Outer keys name the rows and are not used; only each row's inner name-to-value map
        // matters.
        Dictionary<string,Dictionary <string, string>> list = table.GetSectionTableG();
        bool isFirst = false;
        int key = 0;
        // A row with no entries leaves key unchanged, so its empty record is stored under the
        // previous row's key and replaces that record. If the first row is empty, its record goes
        // under the starting value 0.
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            // Reset for every row, so the value isFirst was given at declaration has no effect.
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    // The first entry the row's dictionary enumerates supplies the key and must be
                    // integer text. "12" or " 12 " gives key 12, while "abc" throws
                    // FormatException and "2147483648" throws OverflowException, ending the import
                    // at that row.
                    key = int.Parse(item.Value);
                    isFirst = false;
                }
                // The entry name must match a public property name exactly, case included. Entries
                // with no matching property are ignored. The key entry is also written to a
                // property when its name matches one.
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    // Types are compared by short name, so an int property (Int32) gets the parsed
                    // number: "5" becomes 5, and non-numeric text throws FormatException.
                    if (property.PropertyType.Name == typeName)
                    {
                        property.SetValue(actionObj, int.Parse(item.Value), null);
                    }
                    else if (property.PropertyType.Name == typeName1)
                    {
                        // Texture2D properties are left at their default; the continue only moves
                        // on to the next entry of the row.
                        continue;
                    }
                    else
                    {
                        // Any other property receives the raw string, so it must accept a string
                        // value, or SetValue throws ArgumentException.
                        property.SetValue(actionObj, item.Value, null);
                    }
                }
            }
            // Runs once per row, after all of that row's entries, so a later row with the same key
            // replaces the earlier record.
            RegisterSecondaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Primary add-or-replace; the last record given for a key wins.
    /// </summary>
    public void SetPrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Primary lookup, returning null for an unknown ID.
    /// </summary>
    public TextRecord FindPrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }
    /// <summary>
    /// Shared object, set by the constructor and created lazily by the static accessors. No clear
    /// or reset method touches it.
    /// </summary>
    private static RecordStore instance = null;
    /// <summary>
    /// Uses the same row-to-record mapping as ImportSecondaryRecords, reading section table H and
    /// storing through SetSecondaryRecord into the secondary store.
    /// </summary>
    public void ReadSecondaryRecords(string hts)
    {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableH();
        bool isFirst = false;
        // The starting key of 1 only matters for an empty first row, whose empty record would be
        // stored under key 1.
        int key = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;

            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            // Secondary upsert, so when a key repeats within the table, the last row's record is
            // kept.
            SetSecondaryRecord(key, actionObj);
        }
    }
    /// <summary>
    /// Lazily creates the shared object on the first call and returns the same one afterwards. All
    /// instance accessors use this field, so whichever is called first creates it.
    /// </summary>
    public static RecordStore GetInstance() {
      if(instance == null) {
        instance = new RecordStore();
      }
      return instance;
     }
    /// <summary>
    /// Writes the primary store out through the loader. It first clears the loader's text, then
    /// sets one value for each non-null public property of each record, using the record's Title as
    /// section and the property name as field, and finally exports once to version.txt. The
    /// secondary store is not saved.
    /// </summary>
    public void SaveAllRecords() {
        table.ClearTextC();
        foreach (KeyValuePair<int, TextRecord> acts in studyCMDDic)
        {
            // All public properties are read, so an int property is written even when it is 0,
            // because its boxed value is never null.
            PropertyInfo[] ps = acts.Value.GetType().GetProperties();
            foreach (PropertyInfo p in ps)
            {
                // Null properties, such as an unset string, are skipped and leave no field for
                // that record.
                if (p.GetValue(acts.Value, null) != null)
                {
                    // The property named Introduce is never written, whatever its value.
                    if (p.Name == "Introduce")
                        continue;
                    string value = p.GetValue(acts.Value, null).ToString();
                    // Carriage returns and line feeds are removed so no value carries a line break
                    // into the export: "a\r\nb" becomes "ab".
                    value = value.Replace("\r", string.Empty);
                    value = value.Replace("\n", string.Empty);
                    // Sections are named by Title, not by the dictionary key, so two records with
                    // the same Title pass the same section name.
                    table.SetSectionValue(acts.Value.Title, p.Name, value);
                }
            }
        }
        // This is the same file that StartVersionCheck reads back.
        string actionFileName = Application.streamingAssetsPath + "/version.txt";
        table.ExportTabSeparated(actionFileName);
    }

    /// <summary>
    /// Primary add-or-replace, behaving the same as SetPrimaryRecord.
    /// </summary>
    public void AddPrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Turns section table F rows into records stored in the secondary store through
    /// StoreSecondaryRecord. An empty first row would be stored under key 1.
    /// </summary>
    public void ImportTertiaryRecords(string hts) {
        Dictionary<string,Dictionary <string, string>> list = table.GetSectionTableF();
        bool isFirst = false;
        int key = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            StoreSecondaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Primary add-or-replace, identical in effect to SetPrimaryRecord.
    /// </summary>
    public void StorePrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Secondary lookup, returning null for an absent key.
    /// </summary>
    public TextRecord FindSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }


    /// <summary>
    /// Secondary add-or-replace, used by ImportTertiaryRecords.
    /// </summary>
    public void StoreSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Another lazy accessor on the same static field; it returns the same object as GetInstance.
    /// </summary>
    public static RecordStore GetSharedInstance() {
        if (instance == null) {
            instance = new RecordStore();
        }
        return instance;
    }

    /// <summary>
    /// Returns the live primary dictionary, not a copy. Changes a caller makes show up in the
    /// store, and later imports or clears show up through the caller's reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryMap() {
        return studyCMDDic;
    }

    public void StartVersionCheck(MonoBehaviour script) {
        string xmlFileName = "file:///" + Application.streamingAssetsPath + "/version.txt";
        script.StartCoroutine(table.StreamWwwTextB(xmlFileName, ReceiveVersionInfo));
    }

    /// <summary>
    /// Primary lookup; returns null when absent.
    /// </summary>
    public TextRecord LookupPrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }


    /// <summary>
    /// Secondary lookup; returns null when absent.
    /// </summary>
    public TextRecord LookupSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    /// <summary>
    /// Lazy accessor on the shared field, same as GetInstance.
    /// </summary>
    public static RecordStore GetDefaultInstance() {
      if(instance == null) {
        instance = new RecordStore();
      }
      return instance;
     }
    /// <summary>
    /// Turns section table B rows into records stored through AddSecondaryEntry in the secondary
    /// store. An empty first row would go under key 0.
    /// </summary>
    public void ImportIndexedRecords(string hts)
    {
        Dictionary<string, Dictionary <string, string>> list = table.GetSectionTableB();
        bool isFirst = true;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            AddSecondaryEntry(key, actionObj);
        }
    }
    /// <summary>
    /// Clears both dictionaries in place, like ClearStores; Phase is not reset.
    /// </summary>
    public void ClearCaches() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// Same effect as ClearStores.
    /// </summary>
    public void EmptyStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// Secondary add-or-replace.
    /// </summary>
    public void StoreSecondaryEntry(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Secondary lookup, returning null for unknown IDs.
    /// </summary>
    public TextRecord FetchSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }


    /// <summary>
    /// Secondary add-or-replace, used by ImportPrimaryBatch.
    /// </summary>
    public void AppendSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }
    /// <summary>
    /// Reads section table G, the same table ImportSecondaryRecords reads, and stores the records
    /// in the secondary store through AppendSecondaryRecord. It does not write to the primary
    /// store.
    /// </summary>
    public void ImportPrimaryBatch(string hts)
    {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableG();
        bool isFirst = true;
        int key = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            AppendSecondaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Secondary lookup; returns null if absent.
    /// </summary>
    public TextRecord QuerySecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }

    /// <summary>
    /// Turns section table D rows into records stored in the secondary store through
    /// AssignSecondaryRecord. LoadSpeedFile is the loader that uses it.
    /// </summary>
    public void ImportSecondaryBatch(string hts)
    {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableD();
        bool isFirst = true;
        int key = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            AssignSecondaryRecord(key, actionObj);
        }
    }
    /// <summary>
    /// Secondary add-or-replace, used by ImportSecondaryIndex.
    /// </summary>
    public void SaveSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Secondary lookup, returning null for unknown IDs.
    /// </summary>
    public TextRecord RetrieveSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    /// <summary>
    /// Primary lookup, returning null for unknown IDs.
    /// </summary>
    public TextRecord RetrievePrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    /// <summary>
    /// Returns the live primary dictionary, the same reference GetPrimaryMap returns.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryTable() {
        return studyCMDDic;
    }

    /// <summary>
    /// Secondary add-or-replace, used by ImportServoRecords and ImportTimedRecords.
    /// </summary>
    public void PutSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryIndex() {
        return studyCMDDic;
    }

    /// <summary>
    /// Callback for StartVersionCheck. It turns section table A into records and upserts them into
    /// the primary store through RegisterPrimaryRecord. Primary records under keys not in the table
    /// are kept, so a reload merges into the store unless a clear runs first.
    /// </summary>
    public void ReceiveVersionInfo(string hts)
    {
        // Table A is also read by ImportBatchRecords, which stores into the secondary store
        // instead.
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableA();
        bool isFirst = true;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
                    isFirst = false;
                }
                PropertyInfo property = actionObj.GetType().GetProperty(item.Key);
                // check that this object has a member with this name
                if (property != null)
                {
                    string typeName = typeof(int).Name;
                    string typeName1 = typeof(Texture2D).Name;
                    // Logs once for every entry that matches a property, so a table produces one
                    // log line per matched field of every row.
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
            // When a key repeats in the table, the last row's record is kept.
            RegisterPrimaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Secondary lookup; returns null when absent.
    /// </summary>
    public TextRecord FindSecondaryEntry(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    /// <summary>
    /// Lazy accessor on the shared field.
    /// </summary>
    public static RecordStore AcquireInstance() {
      if(instance == null) {
        instance = new RecordStore();
      }
      return instance;
     }
    /// <summary>
    /// Lazy accessor on the shared field.
    /// </summary>
    public static RecordStore ResolveInstance() {
      if(instance == null) {
        instance = new RecordStore();
      }
      return instance;
     }
    /// <summary>
    /// Lazy accessor on the shared field.
    /// </summary>
    public static RecordStore ProvideInstance() {
      if(instance == null) {
        instance = new RecordStore();
      }
      return instance;
     }
    /// <summary>
    /// Clears both dictionaries; Phase is not reset.
    /// </summary>
    public void ResetRecords() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }
    /// <summary>
    /// Primary add-or-replace.
    /// </summary>
    public void StorePrimaryEntry(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }
    /// <summary>
    /// Primary lookup; returns null when absent.
    /// </summary>
    public TextRecord ResolvePrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }
    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryLookup() {
        return studyCMDDic;
    }

    /// <summary>
    /// Secondary add-or-replace, used by ImportIndexedRecords and ImportIndexBatch.
    /// </summary>
    public void AddSecondaryEntry(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }
    /// <summary>
    /// Another reader of section table G, storing through SaveSecondaryRecord into the secondary
    /// store. LoadIndexFile uses it.
    /// </summary>
    public void ImportSecondaryIndex(string hts) {
        Dictionary<string,Dictionary <string, string>> list = table.GetSectionTableG();
        bool isFirst = true;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            SaveSecondaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Lazy accessor on the shared field.
    /// </summary>
    public static RecordStore FetchInstance() {
        if (instance == null) {
            instance = new RecordStore();
        }
        return instance;
    }
    /// <summary>
    /// Clears both dictionaries in place.
    /// </summary>
    public void DropStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// Clears both dictionaries in place.
    /// </summary>
    public void PurgeStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// Primary add-or-replace.
    /// </summary>
    public void AssignPrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Sets Phase to 0, like InitPhase.
    /// </summary>
    public void ResetPhase() {
        Phase = 0;
    }

    /// <summary>
    /// Secondary add-or-replace, used by ImportSecondaryRecords, ImportSecondaryConfig,
    /// ReadConfigRecords and ImportBatchRecords.
    /// </summary>
    public void RegisterSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryCollection() {
        return studyCMDDic;
    }

    /// <summary>
    /// Hands the text and ImportSecondaryIndex to ApplyNewlineTableB; ImportSecondaryIndex reads
    /// section table G.
    /// </summary>
    public void LoadIndexFile(string hts)
    {
        table.ApplyNewlineTableB(hts, ImportSecondaryIndex);
    }

    /// <summary>
    /// Lazy accessor on the shared field.
    /// </summary>
    public static RecordStore ObtainInstance() {
        if (instance == null) {
            instance = new RecordStore();
        }
        return instance;
    }

    /// <summary>
    /// Primary add-or-replace, the one ReceiveVersionInfo calls.
    /// </summary>
    public void RegisterPrimaryRecord(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Secondary lookup; returns null when absent.
    /// </summary>
    public TextRecord ResolveSecondaryRecord(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }


    /// <summary>
    /// Primary lookup; returns null when absent.
    /// </summary>
    public TextRecord GetPrimaryEntry(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryRegistry() {
        return studyCMDDic;
    }

    /// <summary>
    /// Lazy accessor on the shared field.
    /// </summary>
    public static RecordStore RetrieveInstance() {
        if (instance == null) {
            instance = new RecordStore();
        }
        return instance;
    }
    /// <summary>
    /// Secondary add-or-replace, used by ImportSignRecords.
    /// </summary>
    public void RegisterSecondaryEntry(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryEntries() {
        return studyCMDDic;
    }

    /// <summary>
    /// The only member that sets Phase to a value other than 0.
    /// </summary>
    public void SetPhaseOne() {
        Phase = 1;
    }

    /// <summary>
    /// Lazy accessor on the shared field.
    /// </summary>
    public static RecordStore FetchDefaultInstance() {
        if (instance == null) {
            instance = new RecordStore();
        }
        return instance;
    }

    /// <summary>
    /// Turns section table D rows into records stored in the secondary store through
    /// RegisterSecondaryRecord. LoadProfileFile uses it.
    /// </summary>
    public void ImportSecondaryConfig(string hts)
    {
        Dictionary<string,Dictionary <string, string>> list = table.GetSectionTableD();
        bool isFirst = false;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            RegisterSecondaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryList() {
        return studyCMDDic;
    }

    /// <summary>
    /// Sets Phase to 0.
    /// </summary>
    public void ResetPhaseZero() {
        Phase = 0;
    }

    /// <summary>
    /// Lazy accessor on the shared field.
    /// </summary>
    public static RecordStore LoadInstance() {
        if (instance == null) {
            instance = new RecordStore();
        }
        return instance;
    }
    /// <summary>
    /// Another reader of section table G, storing through RegisterSecondaryRecord into the
    /// secondary store. LoadGcodeIndex uses it.
    /// </summary>
    public void ReadConfigRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableG();
        bool isFirst = false;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            RegisterSecondaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Hands the text and ReadConfigRecords to ApplyNewlineTableB.
    /// </summary>
    public void LoadGcodeIndex(string hts)
    {
        table.ApplyNewlineTableB(hts, ReadConfigRecords);
    }

    /// <summary>
    /// Primary lookup; returns null when absent.
    /// </summary>
    public TextRecord LookupPrimaryEntry(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }
    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryDirectory() {
        return studyCMDDic;
    }

    /// <summary>
    /// Primary add-or-replace.
    /// </summary>
    public void StorePrimaryBatch(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Reads section table A, as ReceiveVersionInfo does, but stores through
    /// RegisterSecondaryRecord into the secondary store. LoadBatchFile uses it.
    /// </summary>
    public void ImportBatchRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableA();
        bool isFirst = true;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            RegisterSecondaryRecord(key, actionObj);
        }
    }
    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryBook() {
        return studyCMDDic;
    }

    /// <summary>
    /// Hands the text and ImportServoRecords to ApplyNewlineTableB.
    /// </summary>
    public void LoadPostFile(string hts) {
        table.ApplyNewlineTableB(hts, ImportServoRecords);
    }

    /// <summary>
    /// Puts Phase back to 0, the same value every other reset uses.
    /// </summary>
    public void ResetPhaseTwo() {
        Phase = 0;
    }

    /// <summary>
    /// Turns section table D rows into records stored in the secondary store through
    /// PutSecondaryRecord. An empty first row would be stored under key 1.
    /// </summary>
    public void ImportServoRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableD();
        bool isFirst = false;
        int key = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            PutSecondaryRecord(key, actionObj);
        }
    }
    /// <summary>
    /// The only import that reads section table E. It stores through StoreSecondaryBatch into the
    /// secondary store.
    /// </summary>
    public void ImportSecondaryKeyed(string hts) {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableE();
        bool isFirst = false;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            StoreSecondaryBatch(key, actionObj);
        }
    }
    /// <summary>
    /// Hands the text and ImportSecondaryConfig to ApplyNewlineTableB.
    /// </summary>
    public void LoadProfileFile(string hts) {
        table.ApplyNewlineTableB(hts, ImportSecondaryConfig);
    }
    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryCatalog() {
        return studyCMDDic;
    }

    /// <summary>
    /// Secondary lookup; returns null when absent.
    /// </summary>
    public TextRecord LookupSecondaryEntry(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }

    /// <summary>
    /// Turns section table F rows into records stored through AddSecondaryEntry.
    /// ImportTertiaryRecords reads the same table into the same store through a different upsert
    /// method.
    /// </summary>
    public void ImportIndexBatch(string hts) {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableF();
        bool isFirst = false;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            AddSecondaryEntry(key, actionObj);
        }
    }
    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryHolder() {
        return studyCMDDic;
    }

    /// <summary>
    /// Turns section table H rows into records stored in the secondary store through
    /// AssignSecondaryRecord.
    /// </summary>
    public void ImportStatusRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableH();
        bool isFirst = false;
        int key = 1;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            AssignSecondaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Passes ImportSignRecords, the same import LoadDataFile uses, so both loaders fill the
    /// secondary store from section table D.
    /// </summary>
    public void LoadStatusFile(string hts) {
        table.ApplyNewlineTableB(hts, ImportSignRecords);
    }

    /// <summary>
    /// Secondary add-or-replace, used by ImportSecondaryKeyed.
    /// </summary>
    public void StoreSecondaryBatch(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Sets Phase to 0.
    /// </summary>
    public void ResetPhaseThree() {
        Phase = 0;
    }

    /// <summary>
    /// Secondary lookup; returns null when absent.
    /// </summary>
    public TextRecord LookupSecondaryBatch(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    /// <summary>
    /// Secondary lookup; returns null when absent.
    /// </summary>
    public TextRecord FetchSecondaryEntry(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }
    /// <summary>
    /// Primary lookup; returns null when absent.
    /// </summary>
    public TextRecord FetchPrimaryRecord(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    /// <summary>
    /// Clears both dictionaries in place.
    /// </summary>
    public void ClearEverything() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// The only loader here that uses ApplyNewlineTableA, paired with ImportSecondaryBatch.
    /// </summary>
    public void LoadSpeedFile(string hts) {
        table.ApplyNewlineTableA(hts, ImportSecondaryBatch);
    }
    /// <summary>
    /// Returns the live primary dictionary reference.
    /// </summary>
    public Dictionary<int, TextRecord> GetPrimaryStore() {
        return studyCMDDic;
    }

    /// <summary>
    /// Turns section table D rows into records stored in the secondary store through
    /// RegisterSecondaryEntry. LoadDataFile and LoadStatusFile both reach it.
    /// </summary>
    public void ImportSignRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableD();
        bool isFirst = false;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            RegisterSecondaryEntry(key, actionObj);
        }
    }
    /// <summary>
    /// Primary lookup; returns null when absent.
    /// </summary>
    public TextRecord FindPrimaryEntry(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }

    /// <summary>
    /// Primary add-or-replace.
    /// </summary>
    public void SetPrimaryEntry(int IndexID, TextRecord cmdAction) {
        if (!studyCMDDic.ContainsKey(IndexID)) {
            studyCMDDic.Add(IndexID, cmdAction);
        } else {
            studyCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Called by the constructor; sets Phase to 0.
    /// </summary>
    public void InitPhase() {
        Phase = 0;
    }

    /// <summary>
    /// Primary lookup; returns null when absent.
    /// </summary>
    public TextRecord GetPrimaryEntryById(int IndexID) {
        // check the dictionary
        if (studyCMDDic.ContainsKey(IndexID)) {
            return studyCMDDic[IndexID];
        }
        return null;
    }


    /// <summary>
    /// Secondary lookup; returns null when absent.
    /// </summary>
    public TextRecord GetSecondaryEntryById(int IndexID) {
        // check the dictionary
        if (workCMDDic.ContainsKey(IndexID)) {
            return workCMDDic[IndexID];
        }
        return null;
    }

    /// <summary>
    /// Clears both dictionaries in place.
    /// </summary>
    public void FlushStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// Secondary add-or-replace, used by ImportSecondaryBatch and ImportStatusRecords.
    /// </summary>
    public void AssignSecondaryRecord(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }

    /// <summary>
    /// Turns section table H rows into records stored in the secondary store through
    /// PutSecondaryRecord. An empty first row would go under key 0.
    /// </summary>
    public void ImportTimedRecords(string hts) {
        Dictionary<string, Dictionary<string, string>> list = table.GetSectionTableH();
        bool isFirst = true;
        int key = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> row in list)
        {
            TextRecord  actionObj = new TextRecord();
            isFirst = true;
            foreach (KeyValuePair<string, string> item in row.Value)
            {
                if (isFirst)
                {
                    key = int.Parse(item.Value);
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
            PutSecondaryRecord(key, actionObj);
        }
    }

    /// <summary>
    /// Clears both dictionaries in place.
    /// </summary>
    public void RemoveAllStores() {
        studyCMDDic.Clear();
        workCMDDic.Clear();
    }

    /// <summary>
    /// Hands the text and ImportBatchRecords to ApplyNewlineTableB.
    /// </summary>
    public void LoadBatchFile(string hts)
    {
        table.ApplyNewlineTableB(hts, ImportBatchRecords);
    }

    /// <summary>
    /// Secondary add-or-replace; the last record given for a key wins.
    /// </summary>
    public void AssignSecondaryEntry(int IndexID, TextRecord cmdAction) {
        if (!workCMDDic.ContainsKey(IndexID)) {
            workCMDDic.Add(IndexID, cmdAction);
        } else {
            workCMDDic[IndexID] = cmdAction;
        }
    }
}
