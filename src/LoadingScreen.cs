/*
 * Once the loading screen has finished transitioning in, it hides the banner and waits until the
 * end of the frame. It then loads either the chosen level or scene 0 and resets the globals.
 */
using System.Collections;
using UnityEngine;

public class LoadingScreen : BaseScreen
{
	
	protected override void FinishTransitionIn ()
	{
		base.FinishTransitionIn ();
		if(Globals.loadingFrontScreen)
			StartCoroutine(StartLoadingFrontScreen());
		else
			StartCoroutine(StartLoadingLevel());
	}

	private IEnumerator StartLoadingLevel()
	{
		AdvertManager.Instance.HideAdmobBanner ();
		yield return new WaitForEndOfFrame();
		// A different scene loads asynchronously, while the scene that is already open reloads
		// synchronously.
		if(Globals.level != Application.loadedLevel) 
			Application.LoadLevelAsync(Globals.level);
		else   
			Application.LoadLevel(Globals.level);
		Globals.resetValues();
	}

	private IEnumerator StartLoadingFrontScreen()
	{
		AdvertManager.Instance.HideAdmobBanner ();
		yield return new WaitForEndOfFrame();
		Globals.loadingFrontScreen = false;
		Application.LoadLevel(0); 
		Globals.resetValues();
	}


}
