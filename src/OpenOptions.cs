/*
 * Bundles two boolean flags with an untyped payload object; fields only, no logic.
 */
using UnityEngine;
using PriveRia;

public class OpenOptions {
    public bool ForceResetWindow;
    public bool ForceClearBackSequence;
    public object Payload;
}
