using UnityEngine;
using System.Collections;

/// <summary>
/// Something that a scene object does when it is started, such as opening the book.
/// </summary>
public abstract class Action : MonoBehaviour
{
	public abstract string ActionName { get; }

	protected abstract IEnumerator _StartAction();

	public Coroutine StartAction()
	{
		Debug.Log("Action: " + ActionName);
		return StartCoroutine(_StartAction());
	}
}
