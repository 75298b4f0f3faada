/*
 * Per-window settings: back-sequence clearing, layer, back mode and recycle mode.
 */
using System;
using UnityEngine;
using PriveRia;

public class WindowData {
    public bool ClearsBackSequence;
    public WindowLayer Layer;
    public BackMode BackMode;
    public RecycleMode RecycleMode;
}
