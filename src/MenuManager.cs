/*
 * Sets up a menu scene. It requests an interstitial, unpauses, clears Globals.loadingFrontScreen
 * and shows the first assigned screen among start, vehicle select and level select. It also keeps
 * one music object alive across scene loads.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    [SerializeField]
    private StartScreen _startScreen;

    [SerializeField]
    private VehicleSelectScreen _vehicleSelectScreen;

    [SerializeField]
    private LevelSelectScreen _levelSelectScreen;

    [SerializeField]
    private LoadingScreen _loadingScreen;

    // Music
    [SerializeField]
    private GameObject _songPrefab;

    private GameObject _songInstance;

    void Start () {

        AdvertManager.Instance.ShowAdmobInterstitial();

        Globals.unpause(true);

        Globals.loadingFrontScreen = false;

        // Only one screen is shown, and start takes priority, so a scene with several assigned
        // shows the start screen.
        if (_startScreen != null) {
            _startScreen.Show();
        }
        else if (_vehicleSelectScreen != null) {
            _vehicleSelectScreen.Show();
        }
        else if (_levelSelectScreen != null) {
            _levelSelectScreen.Show();
        }

        if (_songPrefab != null)
        {
            // An existing song clone is reused, so returning to the menu does not start a second
            // copy of the music.
            _songInstance = GameObject.Find("Song(Clone)")
                ?? Instantiate(_songPrefab) as GameObject;
            // Kept across scene loads, so the race's music setting holds in the menu too.
            DontDestroyOnLoad(_songInstance);
        }
    }

    public void ShowLoadingScreen()
    {
        // Does nothing when the scene has no loading screen assigned.
        if (_loadingScreen != null)
        {
            _loadingScreen.Show();
        }
    }
}
