/*
 * Notification callback signature taking a successful-view flag and a call-to-action-clicked flag.
 */
using UnityEngine;

namespace DAP
{
    public delegate void NotificationCallback(bool isSuccessfulView, bool isCallToActionClicked);
}
