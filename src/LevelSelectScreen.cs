/*
 * Enables level buttons up to the highest unlocked level stored under "max" and makes each one
 * select its level and open the loading screen. The banner ad shows once the screen is in and
 * hides once it is out.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LevelSelectScreen : BaseScreen
{

	[SerializeField]
	private GridLayoutGroup _grid;

	[SerializeField]
	private MenuManager _menuManager;
	

	private void Start()
	{
		// The stored value is a 1-based level number, so subtracting 1 gives the last enabled
		// button index. For example, max 3 enables buttons 0 to 2.
		int maxLevelUnlocked = PlayerPrefs.GetInt("max",1) - 1;

		Button[] buttons = _grid.GetComponentsInChildren<Button>(true);

		for (int i = 0; i < buttons.Length; i++)
		{
			if(i <= maxLevelUnlocked)
			{
				// Copying the value into a per-iteration local gives each lambda its own level
				// number, so button i always selects level i + 1.
				var index = i + 1;
				buttons[i].onClick.AddListener(()=>SelectLevel(index));
			}else
			{
				buttons[i].interactable = false;
			}
		}
		// On the first run this seeds the key with level 1.
		if(!PlayerPrefs.HasKey("max"))
		{
			PlayerPrefs.SetInt("max",1);
			PlayerPrefs.Save();
		}
	}



	protected override void FinishTransitionIn ()
	{
		base.FinishTransitionIn ();
		AdvertManager.Instance.ShowAdmobBanner ();
	}

	protected override void FinishTransitionOut ()
	{
		base.FinishTransitionOut ();
		AdvertManager.Instance.HideAdmobBanner ();
	}

	public void SelectLevel(int index)
	{
		Globals.level = index;
		Globals.loadingFrontScreen = false;
		_menuManager.ShowLoadingScreen ();
	}
}
