/*
 * Registers itself as the static instance on awake; otherwise it behaves like the base level.
 */
using UnityEngine;

public class LoginLevel : BaseLevel
{
	public static LoginLevel Instance { get; private set; }

	public override void OnLoadingFinished()
	{
		base.OnLoadingFinished ();
	}

	public override void OnAwake()
	{
		Instance = this;
		base.OnAwake ();
	}
}
