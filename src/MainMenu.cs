/*
 * Runs the main menu as a state machine in which ChangeState shows the panel that matches the new
 * State and hides all the others. Start calls Loading, which sets runtime options and shows the
 * init panel. It then either shows a one-time no-internet notice or moves on at once through
 * BackButton. From there, the Escape key and UI buttons move between states: BackButton handles
 * the backward moves and PlayButton routes forward to the tutorial, the level list or level 1.
 * Facebook and e-mail sign-up go through AppUsers, and each success callback returns to Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class MainMenu : MonoBehaviour
{

    /// <summary>
    /// Achievement matches no panel in ChangeState, so switching to it would hide every panel.
    /// Tutorial, Loading and Achievement have no case in BackButton, so Escape does nothing in
    /// those states.
    /// </summary>
    public enum State { Init, Social, Email, Menu, Tutorial, Settings, Levels, Loading, Achievement, Exit }

    public GameObject initPanel, mainPanel, settingsPanel, levelsPanel, exitPanel, loadingPanel, tutorialPanel, socialPanel, emailPanel;
    public bool tutorial, requireInternet, login, useEnergy;
    public Text notify;
    public GameObject confirmButton;
    public GameObject energyBar;
    public InputField emailInputField;
    /// <summary>
    /// Static, so it keeps its value when this scene is loaded again. Loading sets it to true, so
    /// every later run of Loading in the same process goes straight into PlayButton.
    /// </summary>
    public static bool toLab;
    public State state;


    public static MainMenu Instance;

    /// <summary>
    /// Static, so the no-internet notice appears at most once per process, even if the menu scene
    /// is reloaded.
    /// </summary>
    private static bool noInternetWindowShowed = false;

    void Awake()
    {
        // Assigned in Awake so other scripts can reach the menu through Instance from their Start
        // methods onward.
        Instance = this;
        Localization.setDictionary("xml/localisation");
        Localization.setLanguage("language");
    }

    void Start()
    {
        Loading();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButton();
        }
    }

    void Loading()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
        // Time.timeScale is global and outlives scene loads, so it is reset here so that a paused
        // or slowed game does not carry over into the menu.
        Time.timeScale = 1;

        initPanel.SetActive(true);
        mainPanel.SetActive(false);
        settingsPanel.SetActive(false);
        levelsPanel.SetActive(false);
        exitPanel.SetActive(false);
        notify.text = "Loading...";
        confirmButton.SetActive(false);
        


        // While the notice is up, BackButton is not called, so state keeps its current value and
        // the init panel stays visible.
        if (requireInternet && Application.internetReachability == NetworkReachability.NotReachable && !noInternetWindowShowed)
        {
            notify.text = "For full functionality need internet connection.";
            confirmButton.SetActive(true);
            noInternetWindowShowed = true;
        }
        else
        {
            BackButton();
        }

        if (toLab)
        {
            PlayButton();
        }
        toLab = true;
    }


    public void PlayButton()
    {
        // Example: with tutorial on and state Menu, the first press shows the tutorial. A second
        // press goes to the level list if LevelsInfo.HasLevels is true, or loads level 1 if it is
        // false.
        if (tutorial && state != State.Tutorial)
        {
            tutorialPanel.SetActive(true);
            mainPanel.SetActive(false);
            // State is set directly rather than through ChangeState, so only the tutorial and main
            // panels are toggled here.
            state = State.Tutorial;
            Laboratory.Instance.Setup();
        }
        else if (!tutorial && LevelsInfo.HasLevels)
        {
            state = State.Levels;
            LevelsButton();
        }
        else if (LevelsInfo.HasLevels && state == State.Tutorial)
        {
            state = State.Levels;
            tutorialPanel.SetActive(false);
            LevelsButton();
        }
        else if (!LevelsInfo.HasLevels)
        {
            LoadLevel(1);
        }
        
    }

    public void LoadLevel(int id)
    {
		// The loading panel is switched on before LevelsInfo.LoadLevel is asked to load the level.
		ChangeState(State.Loading);
        LevelsInfo.LoadLevel(id);
    }

    public void LevelsButton()
    {
        ChangeState(State.Levels);
    }

    public void SettingsButton()
    {
        ChangeState(State.Settings);
    }

    public void AchievementsButton()
    {
        if (AchievementsUI.Instance != null)
        {
            AchievementsUI.Instance.ShowProfileWindow();
        }

    }

    public void ExitButton()
    {
        Application.Quit();
    }

    public void BackButton()
    {
        // Transition table for the back direction. Init leads to Social only when login is on and
        // the user is not registered, and otherwise to Menu. Menu leads to the exit panel, and
        // Exit, Levels and Settings lead back to Menu.
        switch (state)
        {
            case State.Init:
                if(login && !AppUsers.IsRegistered)
                    ChangeState(State.Social);
                else
                    ChangeState(State.Menu);
                break;
            case State.Social:
                ChangeState(State.Menu);
                // An interstitial ad is requested each time the user leaves the social screen this
                // way.
                AdsManager.Instance.ShowInterstitial();
                break;
            case State.Email:
                ChangeState(State.Social);
                break;
            case State.Menu:
                ChangeState(State.Exit);
                break;
            case State.Levels:
                ChangeState(State.Menu);
                break;
            case State.Settings:
                ChangeState(State.Menu);
                break;
            case State.Exit:
                ChangeState(State.Menu);
                break;
        }

    }

    void ChangeState(State state)
    {
        // The parameter shadows the field, so this.state is needed to store it.
        this.state = state;

        initPanel.SetActive(state == State.Init);
        mainPanel.SetActive(state == State.Menu);
        settingsPanel.SetActive(state == State.Settings);
        levelsPanel.SetActive(state == State.Levels);
        exitPanel.SetActive(state == State.Exit);
		loadingPanel.SetActive (state == State.Loading);
        tutorialPanel.SetActive(state == State.Tutorial);
        socialPanel.SetActive(state == State.Social);
        emailPanel.SetActive(state == State.Email);
    }

    public void FBButton_OnClick()
    {
        if (AppUsers.Instance != null)
        {
            // No failure callback is passed, so a failed login leaves the social panel showing.
            AppUsers.Instance.LoginFBAndRegisterUser(FBHandleSuccess, null);
        }

        // The event is logged whether or not a login attempt was started above.
        if (FB.IsInitialized) FB.LogAppEvent("TryToRegisterFacebook");
    }

    public void EmailButton_OnClick()
    {
        ChangeState(State.Email);
    }

    public void ConfirmEmailButton_OnClick()
    {
        string email = emailInputField.text;
        RegexUtilities regex = new RegexUtilities();

        if (regex.IsValidEmail(email))
        {
            AppUsers.Instance.LoginEmailAndRegisterUser(email, EmailHandleSuccess, null);
        }
        else
            emailInputField.text = "Invalid e-mail...";

        if (FB.IsInitialized) FB.LogAppEvent("TryToRegisterEMail");
    }

    private void FBHandleSuccess()
    {
        ChangeState(State.Menu);
    }

    private void EmailHandleSuccess()
    {
        ChangeState(State.Menu);
    }
}
