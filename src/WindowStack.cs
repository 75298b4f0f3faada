using System.Collections.Generic;
using PriveRia;

public class WindowStack {
    public List<Phase> WindowHistory;
    public UIBaseWindow CurrentWindow;
}
