/*
 * Shows a full-screen image ad for another game, then moves on to the game scene.
 * LoadFullScreenAds either goes straight to the scene or reads the ad image from persistent
 * storage, crops it to the screen shape and shows it. A load failure also goes on to the scene.
 * Taps go to StartGameOrStore, which opens the store page and then closes the ad. OnCloseAdsClick
 * logs the close, hides the object, clears the shared IsCustomAdShowing flag and loads the scene.
 * Update counts frames so that taps in the first frames are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class FullScreenCustomAdsManager : MonoBehaviour {
    [SerializeField]
    private CustomAdsManager customAdsManager;
    [SerializeField]
    private Image adsImage;

    [SerializeField]
    private GameObject Content;

    [SerializeField]
    private PlayFabSceneManager playFabSceneManager;

    private bool isImageLoaded;
    private bool canOpenAds;
    private int numberOfUpdate;
    // Use this for initialization
    void Start () {

    }

    void Awake()
    {
        numberOfUpdate = 0;
        canOpenAds = false;
    }
    // Update is called once per frame
    void Update () {
		// canOpenAds turns true on the fourth Update after Awake, because the counter reads 0, 1
		// and 2 on the first three calls. It stays true after that.
		if(numberOfUpdate > 2)
        {
            canOpenAds = true;
        }
        numberOfUpdate++;
	}

    public void LoadFullScreenAds()
    {
        // The manager is looked up again on each call, which replaces whatever the serialized
        // field held.
        customAdsManager = FindObjectOfType<CustomAdsManager>();
        if (customAdsManager.CanShowAds())
        {
            SetImage();
        }
        else
        {
            playFabSceneManager.LoadGameSceneInNextFrame();
        }
    }

    void SetImage()
    {
        try
        {
            // The path is the matching key from its first '/'. A key such as "ads/FullScreenX.png"
            // reads persistentDataPath + "/FullScreenX.png", which is the path the download code
            // writes to.
            string path = Application.persistentDataPath + customAdsManager.contentList.Find(item => item.Key.Contains(customAdsManager.FullScreenAdsGameName)&&item.Key.Contains("FullScreen")).Key.Substring(customAdsManager.contentList.Find(item => item.Key.Contains(customAdsManager.FullScreenAdsGameName)&&item.Key.Contains("FullScreen")).Key.IndexOf('/'));
            // The 4x4 size is only a placeholder, because LoadImage resizes the texture to the
            // decoded image.
            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGB24, false);
            texture.LoadImage(File.ReadAllBytes(path));
            // The width keeps 74.6% to 100% of the image, centred by x0. The height is kept whole,
            // so y0 is always 0. On a 1080x1920 portrait screen the factor is 0, so a
            // 1000-pixel-wide image keeps 746 pixels starting at x0 = 127. Lerp clamps the factor,
            // so screens narrower than 9:16 also get 74.6%.
            float tempWidth = texture.width * Mathf.Lerp(0.746f, 1f, RatioFactor());
            float tempHeight = texture.height;
            float x0 = (texture.width - tempWidth) / 2;
            float y0 = (texture.height - tempHeight) / 2;
            Rect rect = new Rect(x0, 0, tempWidth, tempHeight);
            // Any failure above, such as no matching key or a missing file, ends in the catch
            // below, which hides this object and loads the game scene.
            Sprite NewSprite = Sprite.Create(texture, rect, new Vector2(0, 0));
            adsImage.sprite = NewSprite;
            Content.SetActive(true);
            // This needs a CanvasGroup on the same object. Without one the call throws and the
            // catch path runs.
            this.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            CustomAdsManager.IsCustomAdShowing = true;
            Debug.Log(RatioFactor() + " : " + Screen.width + " : " + Screen.height + " : " + tempWidth + " : " + tempHeight + " : " + x0 + " : " + y0);
            SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent("CrossPlatformAds", "FullScreenAdsShow", customAdsManager.FullScreenAdsGameName + "-Show", 1);
            GoogleAnalyticsV4.instance.LogEvent("CrossPlatformAds", "FullScreenAdsShow", customAdsManager.FullScreenAdsGameName + "-Show", 1);
            isImageLoaded = true;
        }catch (System.Exception)
        {
            isImageLoaded = false;
            this.gameObject.SetActive(false);
            playFabSceneManager.LoadGameSceneInNextFrame();
        }



    }
    /// <summary>
    /// Maps the short side over the long side linearly, so 9:16 gives 0 and 3:4 gives 1. The result
    /// is not clamped: 1080x2160 gives (0.5 - 0.5625) / 0.1875 = -0.333.
    /// </summary>
    public float RatioFactor()
    {
        float ratioFactor = 0;
        float ratio = 0;
        float minRatio = 9f / 16;
        float maxRatio = 3f / 4;
        if (IsPortrait())
        {
            ratio = (float)Screen.width / Screen.height;
        }
        else
        {
            ratio = (float)Screen.height / Screen.width;
        }
        float ratioDelta = maxRatio - minRatio;
        float ratioOfCurrentResolutionDeltaMin = ratio - minRatio;
        ratioFactor = ratioOfCurrentResolutionDeltaMin / ratioDelta;
        return ratioFactor;
    }

    bool IsPortrait()
    {
        if (Screen.height > Screen.width )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void StartGameOrStore()
    {
        // A tap before the image is shown, or in the first frames, does nothing. A store open also
        // runs OnCloseAdsClick, so it logs both the click and the close.
        if (isImageLoaded && canOpenAds)
        {
            SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent("CrossPlatformAds", "FullScreenAdsClicked", customAdsManager.FullScreenAdsGameName + "-OpenStore", 1);
            GoogleAnalyticsV4.instance.LogEvent("CrossPlatformAds", "FullScreenAdsClicked", customAdsManager.FullScreenAdsGameName + "-OpenStore", 1);
            Application.OpenURL("market://details?id=" + customAdsManager.GetFullScreenGameId());
            OnCloseAdsClick();
        }
}

public void OnCloseAdsClick()
    {
        SelbeDor.MicroAnalytics.MicroAnalytics.LogEvent("CrossPlatformAds", "FullScreenAdsClosed", customAdsManager.FullScreenAdsGameName + "-Closed", 1);
        GoogleAnalyticsV4.instance.LogEvent("CrossPlatformAds", "FullScreenAdsClosed", customAdsManager.FullScreenAdsGameName + "-Closed", 1);
        this.gameObject.SetActive(false);
        CustomAdsManager.IsCustomAdShowing = false;
        playFabSceneManager.LoadGameSceneInNextFrame();
    }

}
