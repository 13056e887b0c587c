/*
 * Closes itself five scaled seconds after starting, so a zero time scale holds it open.
 */
using UnityEngine;
using System.Collections;

public class EmptyForLoadingWnd : BaseWindow
{
	IEnumerator Start()
	{
		yield return new WaitForSeconds(5);
		Window<EmptyForLoadingWnd>.Close();
	}
}
