/*
 * Pairs a list of WindowId values with one UIBaseWindow; holds data only.
 */
using System.Collections.Generic;
using PriveRia;

public class BackSequenceEntry {
    public List<WindowId> WindowHistory;
    public UIBaseWindow CurrentWindow;
}
