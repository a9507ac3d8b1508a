/*
 * Both notification methods only log once per call site via Helpers.NotImplemented.
 */
using UnityEngine;

public class PushNotifications: MonoBehaviour {

    public static void Queue(int notificationId, string additionalInfo) {

		Helpers.NotImplemented();
    }

    public static void ClearQueue(int notificationId) {

		Helpers.NotImplemented();
    }
}
