/*
 * Video-end callback signatures reporting a successful view and whether the call to action was
 * clicked.
 */
using UnityEngine;

namespace DAP
{
    public delegate void DAPVideoAdEndCallback(bool isSuccessfulView, bool isCallToActionClicked);
	internal delegate void DAPVideoAdEndExternalCallback (bool isSuccessfulView, bool isCallToActionClicked);
}
