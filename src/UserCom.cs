/*
 * Sends player account and ranked game data to a game server over HTTP, as Unity coroutines that
 * report back through a callback. UserDataStruct is the player record, and JsonUtility turns it
 * into the JSON body for account creation and sync. Each UserCom method builds a request, waits
 * for it, and passes the outcome to an Action<bool, string, long>. A network error never reaches
 * the callback: the method waits and runs itself again with the same arguments. Login and Sync
 * also set a local preference, and SendRankedResult updates local win and loss counters before it
 * posts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// JsonUtility serializes the public fields, so each field name here becomes the JSON key the
/// server receives, and renaming a field changes the payload.
/// </summary>
[Serializable]
public class UserDataStruct
{
    public int id;
    public string email;
    public string name;
    /// <summary>
    /// SetPassword fills this field from PassDigest.Digest. The struct has no plain password field,
    /// so this byte array is the only credential data in the serialized JSON.
    /// </summary>
    public byte[] apsskwdigest9572;
    public string creationTime;
    // game data
    public int gold;
    public int gems;
    public int gold_upgrade;
    public int lives_upgrade;
    // races unlocked
    public bool marsh_unlocked;
    public bool giants_unlocked;
    public bool magma_unlocked;
    public bool undead_unlocked;
    public bool mech_unlocked;
    // upgrade levels
    public int marsh_attack;
    public int marsh_fort;
    public int marsh_survival;
    public int giants_attack;
    public int giants_fort;
    public int giants_survival;
    public int magma_attack;
    public int magma_fort;
    public int magma_survival;
    public int undead_attack;
    public int undead_fort;
    public int undead_survival;
    public int mech_attack;
    public int mech_fort;
    public int mech_survival;
    // ranked stats
    public int rank_points;
    /// <summary>
    /// SendRankedResult updates SaveLoadHandler's own counters, not these fields, so they change
    /// only when the caller copies values in.
    /// </summary>
    public int marsh_ranked_wins;
    public int marsh_ranked_losses;
    public int giants_ranked_wins;
    public int giants_ranked_losses;
    public int magma_ranked_wins;
    public int magma_ranked_losses;
    public int undead_ranked_wins;
    public int undead_ranked_losses;
    public int mech_ranked_wins;
    public int mech_ranked_losses;
    public int skilled_wins;
    public int skilled_losses;

    /// <summary>
    /// The field keeps its previous value until this runs. It must therefore be called before the
    /// struct is serialized for the digest to be sent.
    /// </summary>
    public void SetPassword(string pass)
    {
        apsskwdigest9572 = PassDigest.Digest(pass);
    }
}

/// <summary>
/// None of these methods does anything until a coroutine runner such as
/// MonoBehaviour.StartCoroutine iterates the returned enumerator. In every callback, the first
/// argument is true for an HTTP error, with Unity's error text. It is false for success, with the
/// response body. The third argument is the HTTP status code.
/// </summary>
public class UserCom
{
    /// <summary>
    /// Each method targets exactly one of these base addresses, with POST and a JSON body or with
    /// GET.
    /// </summary>
    static string createUserURI = "https://gameserver.example/createUser/";
    static string listUsersURI = "https://gameserver.example/listUsers/";
    static string resetPassStartURI = "https://gameserver.example/resetPasswordStart/";
    static string resetPassDoneURI = "https://gameserver.example/resetPasswordDone/";
    static string loginURI = "https://gameserver.example/login/";
    static string syncURI = "https://gameserver.example/sync/";
    static string findOpponentsURI = "https://gameserver.example/findOpponents/";
    static string getLeaderboardURI = "https://gameserver.example/getTopTen/";
    static string rankedResultURI = "https://gameserver.example/rankedResult/";

    /// <summary>
    /// Posts the whole player record as JSON with a Content-Type of application/json, so the server
    /// gets the same shape that Sync later sends.
    /// </summary>
    public static IEnumerator CreateUser(UserDataStruct structure, Action<bool, string, long> action)
    {
        string json = JsonUtility.ToJson(structure);
        UnityWebRequest www = new UnityWebRequest(createUserURI);
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        // Yielding SendWebRequest already resumes only when the request finishes. This loop only
        // waits further if it has not.
        while (!www.isDone)
        {
            yield return null;
        }
        // A network error waits one second and yields a fresh call, so the outer coroutine ends
        // only after some HTTP answer has arrived. Every pass sends a new request.
        if (www.isNetworkError)
        {
            yield return new WaitForSeconds(1);
            yield return CreateUser(structure, action);
        }
        else if (www.isHttpError)
        {
            action(true, www.error, www.responseCode);
        }
        else
        {
            action(false, www.downloadHandler.text, www.responseCode);
        }
    }

    /// <summary>
    /// The body is a hand-built JSON object with a single email key, rather than a serialized
    /// struct.
    /// </summary>
    public static IEnumerator ResetPassStart(string email, Action<bool, string, long> action)
    {
        string json = "{\"email\": \"" + email + "\"}";
        UnityWebRequest www = new UnityWebRequest(resetPassStartURI);
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.isNetworkError)
        {
            yield return new WaitForSeconds(1);
            yield return ResetPassStart(email, action);
        }
        else if (www.isHttpError)
        {
            action(true, www.error, www.responseCode);
        }
        else
        {
            action(false, www.downloadHandler.text, www.responseCode);
        }
    }

    /// <summary>
    /// Finishes a reset by posting a ResetPassStruct. Retries and callback values follow the same
    /// pattern as ResetPassStart.
    /// </summary>
    public static IEnumerator ResetPassDone(ResetPassStruct structure, Action<bool, string, long> action)
    {
        string json = JsonUtility.ToJson(structure);
        UnityWebRequest www = new UnityWebRequest(resetPassDoneURI);
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.isNetworkError)
        {
            yield return new WaitForSeconds(1);
            yield return ResetPassDone(structure, action);
        }
        else if (www.isHttpError)
        {
            action(true, www.error, www.responseCode);
        }
        else
        {
            action(false, www.downloadHandler.text, www.responseCode);
        }
    }

    /// <summary>
    /// Login posts a ResetPassStruct as its body, so JsonUtility sends that struct's public fields.
    /// </summary>
    public static IEnumerator Login(ResetPassStruct structure, Action<bool, string, long> action)
    {
        string json = JsonUtility.ToJson(structure);
        UnityWebRequest www = new UnityWebRequest(loginURI);
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.isNetworkError)
        {
            yield return new WaitForSeconds(1);
            yield return Login(structure, action);
        }
        else if (www.isHttpError)
        {
            action(true, www.error, www.responseCode);
        }
        else
        {
            action(false, www.downloadHandler.text, www.responseCode);
            // The callback runs before this line. Code inside the callback that reads the Tutorial
            // preference therefore still sees the old value.
            PlayerPrefs.SetInt("Tutorial", 1);
        }
    }

    /// <summary>
    /// Uploads the full player record. Unlike the account calls, it waits two seconds rather than
    /// one before retrying after a network error.
    /// </summary>
    public static IEnumerator Sync(UserDataStruct structure, Action<bool, string, long> action)
    {
        string json = JsonUtility.ToJson(structure);
        UnityWebRequest www = new UnityWebRequest(syncURI);
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.isNetworkError)
        {
            yield return new WaitForSeconds(2);
            yield return Sync(structure, action);
        }
        else if (www.isHttpError)
        {
            action(true, www.error, www.responseCode);
        }
        else
        {
            action(false, www.downloadHandler.text, www.responseCode);
            PlayerPrefs.SetInt("Tutorial", 1);
        }
    }

    public static IEnumerator FindOpponent(string email, Action<bool, string, long> action)
    {
        // A null email becomes an empty string before EscapeURL. The query then reads ?email= with
        // nothing after it.
        UnityWebRequest www = UnityWebRequest.Get(findOpponentsURI + "?email=" + UnityWebRequest.EscapeURL(email ?? ""));
        var async = www.SendWebRequest();
        // This polls the operation returned by SendWebRequest once per frame, instead of yielding
        // the operation itself.
        while (!async.isDone)
        {
            yield return null;
        }
        if (www.isNetworkError)
        {
            yield return new WaitForSeconds(1);
            yield return FindOpponent(email, action);
        }
        else if (www.isHttpError)
        {
            action(true, www.error, www.responseCode);
        }
        else
        {
            action(false, www.downloadHandler.text, www.responseCode);
        }
    }

    public static IEnumerator GetLeaderboard(Action<bool, string, long> action)
    {
        // The check repeats on every retry because each retry re-enters this method. Closing the
        // window while the server is unreachable ends the coroutine without calling the callback.
        if (!ProfileScreen.instance.leaderboardWindow.activeSelf)
        {
            yield break;
        }
        UnityWebRequest www = UnityWebRequest.Get(getLeaderboardURI);
        var async = www.SendWebRequest();
        while (!async.isDone)
        {
            yield return null;
        }
        if (www.isNetworkError)
        {
            yield return new WaitForSeconds(1);
            yield return GetLeaderboard(action);
        }
        else if (www.isHttpError)
        {
            action(true, www.error, www.responseCode);
        }
        else
        {
            action(false, www.downloadHandler.text, www.responseCode);
        }
    }

    /// <summary>
    /// Only the method's own network-error branch passes retry as true. Outside callers should
    /// leave the default.
    /// </summary>
    public static IEnumerator SendRankedResult(RankedGameResult structure, Action<bool, string, long> action, bool retry = false)
    {
        // A pointDelta of zero counts as a win, because only negative values count as losses. A
        // retry after a network error counts nothing again.
        if (structure.pointDelta < 0 && !retry)
        {
            // Race indexes 0 to 4 map to Marsh, Giants, Magma, Undead and Mech. For example, index
            // 2 with pointDelta -15 adds one to MagmaLosses. Any other index changes no counter,
            // but the result is still posted.
            if (structure.attackerRaceIndex == 0)
            {
                SaveLoadHandler.instance.data.MarshLosses += 1;
            }
            if (structure.attackerRaceIndex == 1)
            {
                SaveLoadHandler.instance.data.GiantsLosses += 1;
            }
            if (structure.attackerRaceIndex == 2)
            {
                SaveLoadHandler.instance.data.MagmaLosses += 1;
            }
            if (structure.attackerRaceIndex == 3)
            {
                SaveLoadHandler.instance.data.UndeadLosses += 1;
            }
            if (structure.attackerRaceIndex == 4)
            {
                SaveLoadHandler.instance.data.MechLosses += 1;
            }
        }
        else if (!retry)
        {
            // With pointDelta 0 or 12 and index 0, MarshWins goes up by one.
            if (structure.attackerRaceIndex == 0)
            {
                SaveLoadHandler.instance.data.MarshWins += 1;
            }
            if (structure.attackerRaceIndex == 1)
            {
                SaveLoadHandler.instance.data.GiantsWins += 1;
            }
            if (structure.attackerRaceIndex == 2)
            {
                SaveLoadHandler.instance.data.MagmaWins += 1;
            }
            if (structure.attackerRaceIndex == 3)
            {
                SaveLoadHandler.instance.data.UndeadWins += 1;
            }
            if (structure.attackerRaceIndex == 4)
            {
                SaveLoadHandler.instance.data.MechWins += 1;
            }
        }
        // Counters are updated before sending, so they stay changed even if the server later
        // answers with an HTTP error.
        string json = JsonUtility.ToJson(structure);
        UnityWebRequest www = new UnityWebRequest(rankedResultURI);
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.method = "POST";
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.isNetworkError)
        {
            yield return new WaitForSeconds(2);
            // This is the single call that sets retry to true, which keeps the local tally from
            // growing on each repeat send.
            yield return SendRankedResult(structure, action, true);
        }
        else if (www.isHttpError)
        {
            action(true, www.error, www.responseCode);
        }
        else
        {
            action(false, www.downloadHandler.text, www.responseCode);
        }
    }
}
