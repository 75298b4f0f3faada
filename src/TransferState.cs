using UnityEngine;
using PriveRia;

public class TransferState {
    public bool IsBusy;
    public bool HasError;
    public object Payload;
}
