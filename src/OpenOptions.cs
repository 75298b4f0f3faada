using UnityEngine;
using PriveRia;

public class OpenOptions {
    public bool IsBusy;
    public bool HasError;
    public object Payload;
}
