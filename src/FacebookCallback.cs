/// <summary>
/// Called when a FacebookManager call ends: whether it succeeded, and the SDK's result.
/// </summary>
public delegate void FacebookCallback(bool success, object result);
