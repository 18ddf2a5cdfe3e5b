/*
 * Two Action subclasses whose _StartAction finishes at once: one sets Book.Open, the other calls
 * PandoraTauntManager.PlayNextTaunt. The empty AddComponentMenu keeps both out of the component
 * menu.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class OpenBookAction : Action
{
	public override string ActionName {
		get {
			return "Open Book";
		}
	}


	protected override IEnumerator _StartAction ()
	{
		Book.Open = true;

		yield break;
	}
}


[AddComponentMenu("")]
public class PandoraTauntAction : Action
{
	public override string ActionName {
		get {
			return "Pandora Taunt";
		}
	}

	protected override IEnumerator _StartAction ()
	{
		PandoraTauntManager.PlayNextTaunt();
		yield break;
	}
}
