/*
 * Loads one comma-separated file from Unity's streaming assets folder into memory a single time,
 * then serves its cells as raw strings or parsed integers. Every GetInstance method reads and
 * writes the same static field. Whichever is called first runs the private constructor, which
 * creates the row list and then calls LoadCsv; later calls from any accessor return that same
 * object. All read methods index the shared rows list by zero-based row, then column, and row 0 is
 * the file's first line. Nothing in the class reloads the data after construction, so changes to
 * the file are not seen by an existing instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
public class ConfigTable {
/// <summary>
/// Stays null until a constructor call completes. If loading throws, the assignment never happens,
/// so the next GetInstance call tries the whole load again.
/// </summary>
private static ConfigTable instance;
/// <summary>
/// Holds one string array per file line, in file order. Arrays can differ in length because each
/// line is split on its own. The list is public, so any holder of the instance can change the cells
/// that every reader sees.
/// </summary>
public List<string[]> rows;
/// <summary>
/// Gets its result from int.Parse, which accepts surrounding whitespace and a leading sign: " -7 "
/// gives -7. It throws FormatException for "1.5" or an empty cell, and OverflowException beyond the
/// int range. Every ReadIntCell method in this class has this same body.
/// </summary>
public int ReadIntCell01(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell02(int row, int column) {
return int.Parse(rows[row][column]);
}
/// <summary>
/// On the first call anywhere, this builds and loads the table; after that it returns the cached
/// object. Each GetInstance method has this same body and shares the same field, so they are
/// interchangeable.
/// </summary>
public static ConfigTable GetInstance01() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell03(int row, int column) {
return int.Parse(rows[row][column]);
}
/// <summary>
/// Returns the cell text exactly as split, with no trimming; an empty field between two commas
/// comes back as "". A row index at or past rows.Count throws ArgumentOutOfRangeException. A column
/// index past that line's cell count throws IndexOutOfRangeException.
/// </summary>
public string ReadCell01(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance02() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell02(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance03() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell04(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell03(int row, int column) {
return rows[row][column];
}
public string ReadCell04(int row, int column) {
return rows[row][column];
}
public int ReadIntCell05(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell05(int row, int column) {
return rows[row][column];
}
public int ReadIntCell06(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance04() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell06(int row, int column) {
return rows[row][column];
}
public string ReadCell07(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance05() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell07(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell08(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance06() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance07() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance08() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell09(int row, int column) {
return rows[row][column];
}
/// <summary>
/// Fills rows from directory + "/" + fileName + ".csv". The only caller is the constructor, so the
/// path resolves to the streaming assets folder, then Config, then csv.csv.
/// </summary>
private void LoadCsv(string directory, string fileName) {
// Ensures rows holds only this file's lines. The constructor has just created the list, so it is
// already empty at that point.
rows.Clear();
StreamReader reader = null;
try {
// File.OpenText reads the file as UTF-8 text. A missing file or directory makes this call throw.
reader = File.OpenText(directory + "/" + fileName + ".csv");
Debug.Log("路径找到");
} catch(Exception) {
// Logs the failure message, then rethrows the same exception with its original stack trace. The
// error therefore leaves the constructor and the GetInstance call, and instance stays null.
Debug.Log("路径未找到");
throw;
}
string line;
// ReadLine strips line terminators and returns null at end of file, so a final trailing newline
// adds no extra row. A blank line in the middle still becomes a row whose only cell is "".
while((line = reader.ReadLine()) != null) {
// Splits on every comma, with no handling of quotes: "3,sword,10" becomes ["3","sword","10"], so
// reading column 0 as an int gives 3. A quoted "x,y" field would be broken into two cells.
rows.Add(line.Split(','));
}
// Releases the file handle once every line has been read; both calls run only after the loop
// finishes.
reader.Close();
reader.Dispose();
}
public string ReadCell10(int row, int column) {
return rows[row][column];
}
public int ReadIntCell08(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell09(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell11(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance09() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell10(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell11(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance10() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell12(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell12(int row, int column) {
return rows[row][column];
}
public int ReadIntCell13(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance11() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance12() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell14(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance13() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell15(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell13(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance14() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell14(int row, int column) {
return rows[row][column];
}
public int ReadIntCell16(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell15(int row, int column) {
return rows[row][column];
}
public string ReadCell16(int row, int column) {
return rows[row][column];
}
public int ReadIntCell17(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell18(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance15() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell19(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance16() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell17(int row, int column) {
return rows[row][column];
}
public int ReadIntCell20(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell21(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance17() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell18(int row, int column) {
return rows[row][column];
}
public string ReadCell19(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance18() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell20(int row, int column) {
return rows[row][column];
}
public int ReadIntCell22(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell21(int row, int column) {
return rows[row][column];
}
public int ReadIntCell23(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance19() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance20() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell24(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell22(int row, int column) {
return rows[row][column];
}
public string ReadCell23(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance21() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance22() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell25(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell24(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance23() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell25(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance24() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell26(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance25() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance26() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance27() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell27(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell26(int row, int column) {
return rows[row][column];
}
public int ReadIntCell28(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell27(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance28() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell29(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell30(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance29() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance30() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public static ConfigTable GetInstance31() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell28(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance32() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell31(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell32(int row, int column) {
return int.Parse(rows[row][column]);
}
public string ReadCell29(int row, int column) {
return rows[row][column];
}
public static ConfigTable GetInstance33() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell30(int row, int column) {
return rows[row][column];
}
public string ReadCell31(int row, int column) {
return rows[row][column];
}
public string ReadCell32(int row, int column) {
return rows[row][column];
}
/// <summary>
/// Being private, instances can only come from the GetInstance methods. The list must be created
/// before LoadCsv runs, because LoadCsv calls Clear on it.
/// </summary>
private ConfigTable() {
rows = new List<string[]>();
// Application.streamingAssetsPath supplies the base folder, and the literal arguments give a fixed
// folder and file name; no other path is ever loaded.
LoadCsv(Application.streamingAssetsPath + "/Config", "csv");
}
public static ConfigTable GetInstance34() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public int ReadIntCell33(int row, int column) {
return int.Parse(rows[row][column]);
}
public static ConfigTable GetInstance35() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
public string ReadCell33(int row, int column) {
return rows[row][column];
}
public int ReadIntCell34(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell35(int row, int column) {
return int.Parse(rows[row][column]);
}
public int ReadIntCell36(int row, int column) {
return int.Parse(rows[row][column]);
}
/// <summary>
/// Uses the same null check as the other accessors: once any accessor has loaded the table, this
/// returns it without opening the file again.
/// </summary>
public static ConfigTable GetInstance36() {
if (instance == null) {
instance = new ConfigTable();
}
return instance;
}
/// <summary>
/// Indexes are zero-based like every other reader: the third cell of the file's second line is
/// ReadIntCell37(1, 2), which parses that text as an int.
/// </summary>
public int ReadIntCell37(int row, int column) {
return int.Parse(rows[row][column]);
}
}
