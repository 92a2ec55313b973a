/*
 * Shows a screen by activating its object and ending the transition at once, which raises
 * OnFinishTransitionIn; hiding deactivates the object without an event.
 */
using UnityEngine;
using UnityEngine.Events;

public class BaseScreen : MonoBehaviour
{
	public UnityEvent OnFinishTransitionIn = new UnityEvent();

	public bool IsActive
	{
		get { return gameObject.activeSelf; }
	}

	public void Show()
	{
		gameObject.SetActive(true);
		BeginTransitionIn();
	}

	public void Hide()
	{
		FinishTransitionOut();
	}

	// Nothing is tweened: the transition ends at once.
	protected virtual void BeginTransitionIn()
	{
		FinishTransitionIn();
	}

	protected virtual void FinishTransitionIn()
	{
		OnFinishTransitionIn.Invoke();
	}

	protected virtual void FinishTransitionOut()
	{
		gameObject.SetActive(false);
	}
}
