/*
 * Drives a race scene's screen flow. Start shows the ready screen with the intro camera flag set,
 * and ties the camera switch to the in-game screen's transition. It also swaps in the won or lost
 * screen when the race ends. Button handlers mostly raise shared Globals or UniversalInput flags
 * for other code to act on. Restart, next track and main menu set Globals.loadingFrontScreen
 * before showing the loading screen.
 */
using TouchScript;
using UnityEngine;

public class InGameManager : MonoBehaviour {

    [SerializeField]
    private ReadyScreen _readyScreen;

    [SerializeField]
    private InGameScreen _inGameScreen;

    [SerializeField]
    private RaceWonScreen _raceWonScreen;

    [SerializeField]
    private RaceLostScreen _raceLostScreen;

    [SerializeField]
    private LoadingScreen _loadingScreen;

    private CameraFollowAlt _cameraFollowAlt;

    void Start () {

        Globals.introCameraView = true;

        _readyScreen.Show();

        _cameraFollowAlt = FindObjectOfType<CameraFollowAlt>();
        // The camera moves to its scene view only once the in-game screen finishes transitioning
        // in, not at the moment StartRace runs.
        _inGameScreen.OnFinishTransitionIn.AddListener(_cameraFollowAlt.SetSceneCamera);

        _inGameScreen.RaceWon += delegate {
            _inGameScreen.Hide();
            _raceWonScreen.Show();
        };

        _inGameScreen.RaceLost += delegate {
            _inGameScreen.Hide();
            _raceLostScreen.Show();
        };
    }

    public void StartRace()
    {
        Globals.introCameraView = false;
        _readyScreen.Hide();
        _inGameScreen.Show();
    }

    public void SwitchCameraView()
    {
        _cameraFollowAlt.SwitchViews();
    }

    public void TogglePause()
    {
        // Only a flag is raised here, and the pause happens wherever UniversalInput.PauseKey is
        // read; Respawn works the same way with ResetKey.
        UniversalInput.PauseKey = true;
    }

    public void Respawn()
    {
        UniversalInput.ResetKey = true;
    }

    public void RestartRace()
    {
        // An interstitial is requested before the loading screen appears, here and in NextTrack.
        AdvertManager.Instance.ShowAdmobInterstitial();
        Globals.loadingFrontScreen = false;
        _loadingScreen.Show();
    }

    public void MainMenu()
    {
        Globals.loadingFrontScreen = true;
        _loadingScreen.Show();
        Globals.unpause(true);
    }

    public void NextTrack()
    {
        AdvertManager.Instance.ShowAdmobInterstitial();
        Globals.loadingFrontScreen = false;
        // The level is raised before the loading screen shows, so a level of 3 becomes 4 for
        // whatever loads next.
        Globals.level++;
        _loadingScreen.Show();
    }

    public void ToggleMusic()
    {
        Globals.musicEnabled = !Globals.musicEnabled;
        GameObject song = GameObject.Find("Song(Clone)");
        // The song is found by its clone name and set to 0.5 volume when enabled or 0 when not.
        // The flag still flips when no song exists.
        if(song != null) song.audio.volume = Globals.musicEnabled ? 0.5f : 0;
        if (_inGameScreen.IsActive) _inGameScreen.UpdateMusicText();
    }

}
