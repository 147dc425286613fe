/*
 * Downloads the ad images listed in PlayFab content storage into persistent storage, and caches
 * title data in PlayerPrefs. The steps run as a chain of callbacks. The first Update schedules
 * LoadContent for three seconds later, and LoadContent logs in with a device id. A successful
 * login fetches title data, and the title data triggers the content-list request. The content list
 * builds contentInfoList, the files that need a download. Update then downloads that list one file
 * at a time, gated by canDownloadContent and advanced by contentIndex. The stored games info and
 * versions decide whether the list is processed and which files are fetched again.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.AdminModels;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Plain holder for one game's name, id, probability and version. The constructor stores the four
/// arguments as given.
/// </summary>
public class GamesInfo
{
    public GamesInfo(string gameName,string gameID,float probability,string version)
    {
        this.GameName = gameName;
        this.GameID = gameID;
        this.Probability = probability;
        this.Version = version;
    }
    public string GameName { get; set; }
    public string GameID { get; set; }
    public float Probability { get; set; }
    public string Version { get; set; }
}

public class PlayFabManager : Singleton<PlayFabManager>
{
    string PlayFabId;
    bool isImageDownloaded = false;
    int howManyLoad = 0;
    int imageQuantity = 0;
    [SerializeField]
    private string Key;
    private List<ContentInfo> contentInfoList;
    HttpRequest fileRequest;
    int contentIndex = 0;
    bool canDownloadContent = false;
    private bool startDownload = false;
    string previousGamesInfoJSON;
    private bool downloadSupport;
    private string contentVersionKey = "Version";
    string notificationConfigJSON = "NotificationConfigJSON";
    bool testMode;

    /// <summary>
    /// Starts as an empty delegate, so the login callback can invoke it while no one has
    /// subscribed.
    /// </summary>
    public static System.Action OnPlayFabLoggedIn = () => { };

    /// <summary>
    /// Each static property here is a PlayerPrefs string that lasts across launches and reads as
    /// empty until it is set.
    /// </summary>
    public static string NotificationJSONString
    {
        get { return PlayerPrefs.GetString("LocalNotificationConfigJSON", string.Empty); }
        set { PlayerPrefs.SetString("LocalNotificationConfigJSON", value); }
    }

    public static string PlayFabVersion
    {
        get { return PlayerPrefs.GetString("PLAY_FAB_VERSION", string.Empty); }
        set { PlayerPrefs.SetString("PLAY_FAB_VERSION", value); }
    }
    public static string GamesInfoJSON
    {
        get { return PlayerPrefs.GetString("GAMES_INFO_JSON_STRING", string.Empty); }
        set { PlayerPrefs.SetString("GAMES_INFO_JSON_STRING", value); }
    }
    public static string PlayFabContentVersion
    {
        get { return PlayerPrefs.GetString("PLAY_FAB_CONTENT_VERSION", string.Empty); }
        set { PlayerPrefs.SetString("PLAY_FAB_CONTENT_VERSION", value); }
    }
    public static string PlayFabJsonString
    {
        get { return PlayerPrefs.GetString("PLAYFAB_JSON_STRING", string.Empty); }
        set { PlayerPrefs.SetString("PLAYFAB_JSON_STRING", value); }
    }

    public bool adWasShown { get; set; }
    public static bool IsLowendDevice
    {
        get
        {
            return false;
        }
    }

    protected override void Awakened()
    {
        canDownloadContent = false;
        startDownload = false;
        adWasShown = false;
    }
    void Start()
    {
        // IsLowendDevice returns false, so downloadSupport is true and title data always leads on
        // to the content-list request.
        downloadSupport = !IsLowendDevice;
    }
    private void StartLoadPlayFab()
    {
    }
    void LoadContent()
    {

        // SaveImageOnDisc runs whenever this request finishes. The one component is reused for
        // every file and holds the result of the last file only.
        fileRequest = gameObject.AddComponent<HttpRequest>();
        fileRequest.OnRequestFinished += SaveImageOnDisc;
        contentIndex = 0;
        howManyLoad = 0;

        IsLoadFirstTime();
        LoginToPlayFab();
    }
    private void Update()
    {
        // startDownload is set on the first frame, so LoadContent is scheduled once, until
        // something clears the flag.
        if (!startDownload)
        {
            startDownload = true;
            Invoke("LoadContent", 3.0f);
        }

        // Only one download is in flight at a time. SaveImageOnDisc, or a failed address request,
        // moves the index on and sets the flag again, whether the download succeeded or failed.
        if (canDownloadContent && contentIndex <= contentInfoList.Count - 1)
        {
            // Clearing the flag holds later frames back until this file is done. The flag is only
            // set after contentInfoList is built, so the check above never reads the list while it
            // is null.
            canDownloadContent = false;
            GetContentDownloadURL(contentInfoList.ElementAt(contentIndex).Key);
        }
    }

    private bool IsLoadFirstTime()
    {
        // True only when neither the games info nor the content-list JSON has been stored yet.
        if (GamesInfoJSON == string.Empty && PlayFabJsonString == string.Empty) return true;

        return false;
    }

    public void LoginToPlayFab()
    {
        // Uses the test title settings only when testMode is set and the build is a debug build,
        // and the release settings otherwise.
        if (testMode && Debug.isDebugBuild)
        {
            PlayFabSettings.TitleId = "YOUR_TEST_TITLE_ID";
            PlayFabSettings.DeveloperSecretKey = "YOUR_TEST_DEVELOPER_SECRET_KEY";
        }
        else
        {
            PlayFabSettings.TitleId = "YOUR_TITLE_ID";
            PlayFabSettings.DeveloperSecretKey = "YOUR_DEVELOPER_SECRET_KEY";
        }


        // CreateAccount lets the first login with a new device id create the player account.
        string id = DeviceIdentifier.generateDeviceUniqueIdentifier(false);
        Login(PlayFabSettings.TitleId, id);
    }
    public void Login(string titleId, string customID)
    {
        LoginWithCustomIDRequest loginRequest = new LoginWithCustomIDRequest
        {
            TitleId = titleId,
            CreateAccount = true,
            CustomId = customID
        };

        PlayFabClientAPI.LoginWithCustomID(loginRequest, (result) =>
        {
            // A failed login only logs, so nothing later in the chain runs.
            GetGamesInfo();
            OnPlayFabLoggedIn();

        }, (error) =>
        {
            Debug.Log("Error logging in player with custom ID:");
            Debug.Log(error.ErrorMessage);


        });
    }
    void GetContentDownloadURL(string key)
    {
        var request = new GetContentDownloadUrlRequest()
        {
            Key = key
        };

        PlayFabClientAPI.GetContentDownloadUrl(request, OnGetContentDownloadURLSuccess, (error) =>
        {
            OnPlayFabError(error);
            // A failed address request skips the image, as a failed download does.
            contentIndex++;
            canDownloadContent = true;
        });
    }

    void OnGetContentDownloadURLSuccess(GetContentDownloadUrlResult result)
    {
        Debug.Log(string.Format("Endpoint URL Recieved: {0}", result.URL));
        // The key is read back from the request carried on the result, so the callback knows which
        // file it is for.
        GetContentDownloadUrlRequest request = (GetContentDownloadUrlRequest)result.Request;
        GetFile(result.URL, request.Key);

    }
    public void GetFile(string URL, string fileName)
    {
        // Only the URL is sent. SaveImageOnDisc takes the file path from contentInfoList at
        // contentIndex.
        fileRequest.SendRequest(URL, 60.0f);


    }

    private void OnPlayFabError(PlayFabError error)
    {
        Debug.LogWarning(string.Format("ERROR: [{0}] -- {1}", error.Error, error.ErrorMessage));
    }

    void GetContentListJSON()
    {
        var request = new GetContentListRequest();



        // This goes through the admin API, not the client API. The result arrives in
        // OnGetContentListSuccess.
        PlayFabAdminAPI.GetContentList(request, OnGetContentListSuccess, OnPlayFabError);
    }

    void OnGetContentListSuccess(GetContentListResult result)
    {
        // The list is processed only when the version stored from title data differs from the one
        // recorded at the last processed list. The new version is recorded at once, so with an
        // unchanged version nothing is queued.
        if (PlayFabContentVersion != PlayFabVersion)
        {
            PlayFabContentVersion = PlayFabVersion;
            PlayFabJsonString = PlayFab.SimpleJson.SerializeObject(result);
            imageQuantity = result.Contents.Count;
            contentInfoList = new List<ContentInfo>();
            // previousGamesInfoJSON holds the games info from before this session's title data,
            // and GamesInfoJSON holds the one just stored. If either parses to null, every item is
            // queued.
            JSONArray oldKeysArray = (JSONArray)JSONNode.Parse(previousGamesInfoJSON);
            JSONArray newKeysArray = (JSONArray)JSONNode.Parse(GamesInfoJSON);
            foreach (ContentInfo info in result.Contents)
            {
                string filepath = Application.persistentDataPath + info.Key.Substring(info.Key.IndexOf('/'));
                bool itemIsAlreadyThere = File.Exists(filepath);
                bool itemNeedRefresh = true;
                if (itemIsAlreadyThere && oldKeysArray != null && newKeysArray != null)
                {
                    for (int i = 0; i < oldKeysArray.Count; i++)
                    {
                        for (int p = 0; p < newKeysArray.Count; p++)
                        {
                            // An item is skipped only when its file exists and some old and new
                            // entries meet three conditions: they share a GameName, they share a
                            // Version that is present and not "999", and the key contains
                            // "FullScreen" plus that name. So "999" always forces a download. For
                            // example, "ads/FullScreenX.png" with old and new entries {GameName:
                            // X, Version: 2} is skipped, but a new Version 3 queues it again.
                            bool versionNumberTheSame = oldKeysArray[i]["Version"] != null && newKeysArray[p]["Version"] != null && (!oldKeysArray[i]["Version"].Value.Equals("999")) && !newKeysArray[p]["Version"].Value.Equals("999") && oldKeysArray[i]["Version"].ToString().Equals(newKeysArray[p]["Version"].ToString());
                            if (info.Key.Contains("FullScreen" + ((string)oldKeysArray[i]["GameName"])) && oldKeysArray[i]["GameName"].ToString().Equals(newKeysArray[p]["GameName"].ToString()) && versionNumberTheSame)
                            {
                                itemNeedRefresh = false;
                            }
                        }
                    }
                }

                if (itemNeedRefresh)
                {
                    Debug.Log("Image Need refresh " + info.Key);

                    contentInfoList.Add(info);

                }
            }
            // Hands the list to Update, which begins at the contentIndex of 0 set in LoadContent.
            // An empty list starts nothing.
            canDownloadContent = true;
        }

    }

    void SaveImageOnDisc()
    {
        // The request's error state is read before the try. A failed download keeps its own
        // message, while a write exception replaces it.
        string errorMessage = fileRequest.p_errorMessage;
        bool successful = fileRequest.p_error == HttpRequest.RequestError.NONE;
        try
        {


            if (successful)
            {

                // contentIndex still points at this file, because it only moves on at the end of
                // the method.
                File.WriteAllBytes(Application.persistentDataPath + contentInfoList.ElementAt(contentIndex).Key.Substring(contentInfoList.ElementAt(contentIndex).Key.IndexOf('/')), fileRequest.p_fileData);
                Debug.Log(contentInfoList.ElementAt(contentIndex).Key);
                howManyLoad++;

            }
        }
        catch (System.Exception e)
        {
            successful = false;
            errorMessage = e.Message;

        }

        if (!successful)
        {
            Debug.LogWarning(errorMessage);

        }
        contentIndex++;
        canDownloadContent = true;

    }

    void GetGamesInfo()
    {
        var request = new PlayFab.ClientModels.GetTitleDataRequest();
        List<string> keys = new List<string>();
        keys.Add(Key);
        keys.Add(contentVersionKey);
        request.Keys = keys;

        PlayFabClientAPI.GetTitleData(request, OnGetTitleDataSuccess, OnPlayFabError);
    }

    void OnGetTitleDataSuccess(PlayFab.ClientModels.GetTitleDataResult result)
    {
        // The old games info must be captured before it is overwritten below.
        // OnGetContentListSuccess compares the two to decide which images are still current.
        previousGamesInfoJSON = GamesInfoJSON;
        if (downloadSupport)
        {
            if (GamesInfoJSON != result.Data[Key]) GamesInfoJSON = result.Data[Key];
            // PlayFabVersion becomes the server's version, which OnGetContentListSuccess compares
            // with the last processed one.
            if (PlayFabVersion != result.Data[contentVersionKey]) PlayFabVersion = result.Data[contentVersionKey];
            GetContentListJSON();
        }

    }
}
