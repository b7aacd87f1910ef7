/*
 * Runs the ranked account flow: sign-up, login, password reset, and the ranked status panel shown
 * after they succeed. The Sync on enable, CreateUser and LoginButton all report to OnCompletion.
 * OnCompletion loads the server's user data into SaveLoadHandler, draws the panel and then
 * requests opponents. FoundOpponents fills MainMenu's easy, medium and hard opponents and the
 * player's place, then draws again. Password reset takes two requests, ForgotPassword then
 * SubmitPassReset, with the email carried between them in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankedScreen : MonoBehaviour
{
    
    public GameObject emailAlreadyTaken;
    public GameObject passwordTooShort;
    public GameObject passwordMismatch;
    public GameObject codeIncorrect;
    public GameObject emailOrPasswordWrong;
    public InputField emailInput;
    public InputField passInput;
    public InputField confirmPassInput;
    public InputField newPassEmailInput;
    public InputField newPassInput;
    public InputField newConfirmPassInput;
    public InputField verificationCode;
    public GameObject grandMasterEffect;

    public GameObject LoadingWheel;

    public GameObject Login;
    public GameObject ResetPass;
    public GameObject TypeEmailForReset;

    public Text rankPoints;
    public Text placement;
    public Text title;
    public List<GameObject> ShieldRank;

    public static RankedScreen instance;

    public GameObject RankedLockedWindow;

    /// <summary>
    /// The player's ranking position; it stays 0 until FoundOpponents sets it from
    /// opponents.yourPlace.
    /// </summary>
    int place;

	public Opponents opponents;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Each opening clears the error messages, the reset panels and every password and code
        // field, while the login email field keeps its text.
        emailAlreadyTaken.SetActive(false);
        passwordTooShort.SetActive(false);
        passwordMismatch.SetActive(false);
        codeIncorrect.SetActive(false);
        LoadingWheel.SetActive(false);
        ResetPass.SetActive(false);
        TypeEmailForReset.SetActive(false);
        passInput.text = string.Empty;
        confirmPassInput.text = string.Empty;
        newPassEmailInput.text = string.Empty;
        newPassInput.text = string.Empty;
        newConfirmPassInput.text = string.Empty;
        verificationCode.text = string.Empty;


        // An id of 0 means no account is loaded. Otherwise local data is pushed with Sync, and the
        // reply goes through OnCompletion just like a login.
        if (SaveLoadHandler.instance.data.id != 0)//LOGGEDIN SO GET RANKED DATA
        {
            LoadingWheel.SetActive(true);
            UserDataStruct userData = SaveLoadHandler.instance.data.ToServer();
            StartCoroutine(UserCom.Sync(userData, OnCompletion));
        }
        else//LOGGED OFF SO LOG IN/SIGN UP
        {
            Login.SetActive(true);
        }
    }

    public void DisplayData()
    {
        grandMasterEffect.SetActive(false);

        //update the text boxes etc with place and rank points
        int points = PlayerPrefs.GetInt("RankPoints");
        rankPoints.text = points.ToString() + " Points";

        // The tier index picks both the league name and the shield. Tier 6 replaces the title with
        // Grandmaster and turns on its effect.
        int tier = MainMenu.instance.GetLeague(points);
        string rank = MainMenu.instance.GetLeagueRank(points);
        title.text = MainMenu.leagues[tier] + " " + rank;

        placement.text = AddSuffixToInt(place);
        if(tier == 6)
        {
            title.text = "Grandmaster";
            grandMasterEffect.SetActive(true);
        }

        // Only the shield at the tier index stays on. At tier 6 shield 5 is also forced on, so
        // Grandmaster shows the tier-5 shield as well as any shield at index 6.
        for (int i = 0; i < ShieldRank.Count; i ++)
        {
            ShieldRank[i].SetActive(i == tier);
        }
        if (tier == 6)
            ShieldRank[5].SetActive(true);

        //check if 3 or more races are unlocked
        int count = 0;
        // Only a flag of exactly 1 counts here, whereas RaceSelector treats any nonzero flag as
        // unlocked.
        if (PlayerPrefs.GetInt("MarshUnlocked") == 1)
            count++;
        if (PlayerPrefs.GetInt("MagmaUnlocked") == 1)
            count++;
        if (PlayerPrefs.GetInt("MechUnlocked") == 1)
            count++;
        if (PlayerPrefs.GetInt("UndeadUnlocked") == 1)
            count++;
        if (PlayerPrefs.GetInt("GiantsUnlocked") == 1)
            count++;

        // The ranked lock window stays up until at least three of the five races are unlocked.
        RankedLockedWindow.SetActive(count < 3);
    }

    /// <summary>
    /// Chooses the English ordinal suffix from the last two digits. 11 to 19 always take th (11th,
    /// 112th); otherwise the last digit decides, so 21 gives 21st, 102 gives 102nd, 3 gives 3rd and
    /// 0 gives 0th.
    /// </summary>
    public string AddSuffixToInt(int input)
    {
        string inputString = input.ToString(); //int input, number as a string

        input %= 100;
        if (input > 10 && input < 20) //numbers from 11 to 19 get th suffix
        { return inputString + "th"; }

        input %= 10;
        if (input == 1) //puts at the end of the string the suffix needed, using modulus operator
        { return inputString + "st"; }

        if (input == 2)
        { return inputString + "nd"; }

        if (input == 3)
        { return inputString + "rd"; }
        return inputString + "th";
    }

    public void CreateUser()
    {
        // ToServer below needs a Data object even for a first-time player.
        if(SaveLoadHandler.instance.data == null)
        {
            SaveLoadHandler.instance.data = new Data();
        }

		// The password must have at least 8 characters and match its confirmation. A failure only
		// shows a message, which stays visible until OnEnable clears it.
		if (passInput.text.Length < 8)
		{
            passwordTooShort.SetActive(true);
            return;
		}
		if(passInput.text != confirmPassInput.text)
		{
            passwordMismatch.SetActive(true);
            return;
		}

        // The email and the Base64 password digest are saved before the request, so they persist
        // whatever the server replies.
        PlayerPrefs.SetString("PlayerEmail", emailInput.text);
        PlayerPrefs.SetString("PlayerDigest", System.Convert.ToBase64String(PassDigest.Digest(passInput.text)));

		UserDataStruct userData = SaveLoadHandler.instance.data.ToServer();
		StartCoroutine(UserCom.CreateUser(userData, OnCompletion));
		LoadingWheel.SetActive(true);
	}

	private void OnCompletion(bool err, string data, long responseCode)
	{
		// Shared callback for Sync, CreateUser and LoginButton. A 500 sends the player back to the
		// login panel, while a 403 falls through every branch, so nothing on screen changes.
		if (err)
		{
            if (responseCode != 403)
            {
                LoadingWheel.SetActive(false);
                if (responseCode == 422)//email already used
                {
                    emailAlreadyTaken.SetActive(true);
                }
                else if (responseCode == 411)//login details incorrect
                {
                    emailOrPasswordWrong.SetActive(true);
                }
                else if (responseCode == 500)
                {
                    Login.SetActive(true);
                }
            }
		}
		else
		{
            // On success the server record replaces local data and the panel is drawn with place
            // at its last value. The opponent lookup then starts with the saved email, and the
            // wheel stays up until FoundOpponents.
            UserDataStruct userData = JsonUtility.FromJson<UserDataStruct>(data);
            if (SaveLoadHandler.instance.data == null)
            {
                SaveLoadHandler.instance.data = new Data();
            }
            SaveLoadHandler.instance.data.FromServer(userData);
            
            DisplayData();
            Login.SetActive(false);
            StartCoroutine(UserCom.FindOpponent(PlayerPrefs.GetString("PlayerEmail"), FoundOpponents));
            LoadingWheel.SetActive(true);
		}
	}

	void FoundOpponents(bool err, string data, long responseCode)
	{
        LoadingWheel.SetActive(false);
        if(err)
		{
		}
        else
		{
            // The reply needs at least three users: users[0] becomes the hard opponent, users[1]
            // the medium one and users[2] the easy one. Each gets fresh Data filled by FromServer,
            // plus its email and skilled win and loss counts.
            opponents = JsonUtility.FromJson<Opponents>(data);

            MainMenu.instance.easyOpponent = new MainMenu.RankedPlayer(string.Empty);
            MainMenu.instance.mediumOpponent = new MainMenu.RankedPlayer(string.Empty);
            MainMenu.instance.hardOpponent = new MainMenu.RankedPlayer(string.Empty);

            place = opponents.yourPlace;

            
            MainMenu.instance.easyOpponent.talents = new Data();
            MainMenu.instance.mediumOpponent.talents = new Data();
            MainMenu.instance.hardOpponent.talents = new Data();
            MainMenu.instance.easyOpponent.talents.FromServer(opponents.users[2], MainMenu.instance.easyOpponent);
            MainMenu.instance.mediumOpponent.talents.FromServer(opponents.users[1], MainMenu.instance.mediumOpponent);
            MainMenu.instance.hardOpponent.talents.FromServer(opponents.users[0], MainMenu.instance.hardOpponent);

            MainMenu.instance.easyOpponent.email = opponents.users[2].email;
            MainMenu.instance.mediumOpponent.email = opponents.users[1].email;
            MainMenu.instance.hardOpponent.email = opponents.users[0].email;

            MainMenu.instance.easyOpponent.skilledLosses = opponents.users[2].skilled_losses;
            MainMenu.instance.mediumOpponent.skilledLosses = opponents.users[1].skilled_losses;
            MainMenu.instance.hardOpponent.skilledLosses = opponents.users[0].skilled_losses;

            MainMenu.instance.easyOpponent.skilledWins = opponents.users[2].skilled_wins;
            MainMenu.instance.mediumOpponent.skilledWins = opponents.users[1].skilled_wins;
            MainMenu.instance.hardOpponent.skilledWins = opponents.users[0].skilled_wins;

            // Drawn again so the newly received place replaces the earlier value.
            DisplayData();
        }
    }

	public void ForgotPassword()
	{
        StartCoroutine(UserCom.ResetPassStart(newPassEmailInput.text, StartedPassReset));
        // Stored so that SubmitPassReset can read the email back for the second request.
        PlayerPrefs.SetString("PlayerEmail", newPassEmailInput.text);
        LoadingWheel.SetActive(true);
    }
    private void StartedPassReset(bool err, string data, long responseCode)
    {
        LoadingWheel.SetActive(false);
        // The code-entry panel opens only if the server accepted the reset request.
        ResetPass.SetActive(!err);
    }
	public void SubmitPassReset()
	{
        // Same password rules as sign-up.
        if (newPassInput.text.Length < 8)
        {
            passwordTooShort.SetActive(true);
            return;
        }
        if (newPassInput.text != newConfirmPassInput.text)
        {
            passwordMismatch.SetActive(true);
            return;
        }

        LoadingWheel.SetActive(true);
        ResetPassStruct reset = new ResetPassStruct();
        reset.email = PlayerPrefs.GetString("PlayerEmail");
		reset.code = verificationCode.text;
		// Unlike the stored copy, the digest is sent as raw bytes rather than Base64 text.
		reset.apsskwdigest9572 = PassDigest.Digest(newPassInput.text);
        StartCoroutine(UserCom.ResetPassDone(reset, DonePassReset));
    }
    private void DonePassReset(bool err, string data, long responseCode)
    {
        LoadingWheel.SetActive(false);
        if (err)
        {
            // Any error other than 422 only hides the wheel.
            if(responseCode == 422)
			{
                codeIncorrect.SetActive(true);
            }
            return;
        }
        else
        {
            UserDataStruct userData = JsonUtility.FromJson<UserDataStruct>(data);
            if (SaveLoadHandler.instance.data == null)
            {
                SaveLoadHandler.instance.data = new Data();
            }
            SaveLoadHandler.instance.data.FromServer(userData);
            // The new password's digest replaces the stored one. Unlike OnCompletion, no opponent
            // lookup follows, so place keeps its previous value.
            PlayerPrefs.SetString("PlayerDigest", System.Convert.ToBase64String(PassDigest.Digest(newPassInput.text)));
            DisplayData();
            ResetPass.SetActive(false);
            Login.SetActive(false);
        }
    }

	public void LoginButton()
	{
        LoadingWheel.SetActive(true);
        ResetPassStruct login = new ResetPassStruct();

        // The digest is written as Base64 and decoded again, so the bytes sent equal
        // PassDigest.Digest of the typed password. The login reuses ResetPassStruct and leaves its
        // code unset.
        PlayerPrefs.SetString("PlayerEmail", emailInput.text);
        PlayerPrefs.SetString("PlayerDigest", System.Convert.ToBase64String(PassDigest.Digest(passInput.text)));

        login.email = PlayerPrefs.GetString("PlayerEmail");
		login.apsskwdigest9572 = System.Convert.FromBase64String(PlayerPrefs.GetString("PlayerDigest"));
		StartCoroutine(UserCom.Login(login, OnCompletion));
	}
}
