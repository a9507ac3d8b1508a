using UnityEngine;

/// <summary>
/// Called with the finished request of an AjaxRequest.Post, failed or not.
/// </summary>
public delegate void AjaxRequestWWWCallback(WWW response);
