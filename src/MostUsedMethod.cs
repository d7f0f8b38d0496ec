/*
 * Builds store, social and share links for the running app and launches Android share intents
 * through a singleton that is created on first use and kept across scenes. Each link getter picks
 * an app-scheme link or an http fallback. It makes that choice by scanning the installed Android
 * packages with checkPackageAppIsPresent, and it also branches on isAmazon, which Start copies
 * from GlobalValues. shareMethod fills in a default message and URL. The doSharing coroutine then
 * may capture a screenshot, reads the file back and hands it to ShareImage, which sends an
 * ACTION_SEND intent. The rating flag and the play count persist in PlayerPrefs and decide when
 * the rate prompt shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MostUsedMethod : MonoBehaviour
{
    public bool isAmazon;
    public bool isAdsOn;

    /// <summary>
    /// Set to true by TakeScreenShotandSave; being static, it is shared by every instance and keeps
    /// its value across scene loads.
    /// </summary>
    public static bool isTakenAlready = false;

    /// <summary>
    /// Appended after the pub: prefix by getMoreAppLink on non-Amazon builds; while it is empty,
    /// the search query names no publisher.
    /// </summary>
    public string playStoreDeveloperName = string.Empty;
    public string iosMoreAppLink = "https://itunes.apple.com/us/developer/sample-studio/id0000000000";
    public string iosRateUsLink = "https://itunes.apple.com/us/app/sample-game/id0000000000?ls=1&mt=8";

    /// <summary>
    /// Rate and share links are made by appending Application.bundleIdentifier to these prefixes.
    /// The scheme form is used when the matching package is installed, the http form otherwise.
    /// </summary>
    public string amazonRateUsLink = "amzn://apps/android?p=";
    public string amazonRateUsLinkHttp = "http://www.amazon.com/gp/mas/dl/android?p=";

    public string playRateUsLink = "market://details?id=";
    public string playRateUsLinkHttp = "https://play.google.com/store/apps/details?id=";

    public string playMoreAppLink = "market://search?q=pub:";
    public string playMoreAppLinkHttp = "http://play.google.com/store/search?q=pub:";

    /// <summary>
    /// getMoreAppLink puts the bundle identifier in place of every 'x' in these two templates, so
    /// any other 'x' added to them would be replaced as well.
    /// </summary>
    public string amazonMoreAppLink = "amzn://apps/android?p=x&showAll=1";
    public string amazonMoreAppLinkHttp = "http://www.amazon.com/gp/mas/dl/android?p=x&showAll=1";



    public string fb = "fb://page/000000000000000";
    public string facebook = "https://www.facebook.com/Sample-Studio-000000000000000/";

    /// <summary>
    /// Relative file name given to the screenshot capture; doSharing looks for it under
    /// Application.persistentDataPath.
    /// </summary>
    public string screenShotName = "screentoshare.png";

    //ADS
    public string IosBannerId = "IOS_BANNER_AD_UNIT_ID";
    public string IosInterId = "IOS_INTERSTITIAL_AD_UNIT_ID";
    public string IosVideoId = "IOS_VIDEO_AD_UNIT_ID";

    public string androidBannerId = "ANDROID_BANNER_AD_UNIT_ID";
    public string androidInterId = "ANDROID_INTERSTITIAL_AD_UNIT_ID";
    public string androidVideoId = "ANDROID_VIDEO_AD_UNIT_ID";


    // Use this for initialization
    private void Start()
    {
        // Until Start has run, isAmazon and isAdsOn keep their field values. A component just
        // created by Instance has both false, so a link requested before Start takes the
        // non-Amazon branch.
        isAmazon = GlobalValues.isAmazon;
        isAdsOn = GlobalValues.isAdsOn;
    }

    public string getAdmobBannerId()
    {
        return androidBannerId;
    }

    public string getAdmobInterId()
    {
        return androidInterId;
    }

    public string getAdmobVideoId()
    {
        return androidVideoId;
    }
    #region Singleton

    private static MostUsedMethod current = null;
    /// <summary>
    /// On first access, creates a GameObject carrying this component and marks it
    /// DontDestroyOnLoad, so later scenes reuse the same instance.
    /// </summary>
    public static MostUsedMethod Instance
    {
        get
        {
            if (current == null)
            {
                GameObject go = new GameObject();
                current = go.AddComponent<MostUsedMethod>();
                go.name = "MostUsedMethod";
                DontDestroyOnLoad(go);
            }
            return current;
        }
        set
        {
        }
    }

    #endregion
    #region Rating
    /// <summary>
    /// Returns this app's store page link. On isAmazon builds it uses the scheme link if the named
    /// package is installed, else the http form. Other builds make the same choice against either
    /// of two package names. Each check scans the whole installed-package list.
    /// </summary>
    public string getRateUsLink()
    {
        if (isAmazon)
        {
            if (checkPackageAppIsPresent("com.amazon.venezia"))
            {
                return amazonRateUsLink + Application.bundleIdentifier;
            }
            else
            {
                return amazonRateUsLinkHttp + Application.bundleIdentifier;
            }
        }
        else
        {
            // The || short-circuits, so the second package scan runs only when the first finds
            // nothing.
            if (checkPackageAppIsPresent("com.android.vending") || checkPackageAppIsPresent("com.google.market"))
            {
                return playRateUsLink + Application.bundleIdentifier;
            }
            else
            {
                return playRateUsLinkHttp + Application.bundleIdentifier;
            }
        }
    }
    #endregion

    #region More Apps

    //Sends user to more app 
    public string getMoreAppLink()
    {
        // Amazon builds fill the bundle identifier into the all-apps template. Other builds search
        // by playStoreDeveloperName and ignore the bundle identifier.
        if (isAmazon)
        {
            if (checkPackageAppIsPresent("com.amazon.venezia"))
            {
                return amazonMoreAppLink.Replace("x", Application.bundleIdentifier);
            }
            else
            {
                return amazonMoreAppLinkHttp.Replace("x", Application.bundleIdentifier);
            }
        }
        else
        {
            if (checkPackageAppIsPresent("com.android.vending") || checkPackageAppIsPresent("com.google.market"))
            {
                return playMoreAppLink + playStoreDeveloperName;
            }
            else
            {
                return playMoreAppLinkHttp + playStoreDeveloperName;
            }
        }
    }
    #endregion

    #region facebook

    // facebook link 
    public string getlikeUsLink()
    {
        // Uses the fb scheme page link only when the named package is installed, else the web page
        // link.
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            return fb;
        }
        else
        {
            return facebook;

        }
    }
    #endregion

    #region share

    // share 
    public string getshareUsLink()
    {
        // Both branches return the http form, so no package check is made here.
        if (isAmazon)
        {
            return amazonRateUsLinkHttp + Application.bundleIdentifier;
        }
        else
        {
            return playRateUsLinkHttp + Application.bundleIdentifier;
        }
    }

    #endregion

    #region Miscellaneous methods

    /// <summary>
    /// Enumerates installed packages through JNI. The Unity player's current activity gives the
    /// PackageManager, getInstalledPackages(0) gives the list, and each entry's packageName is
    /// compared in turn. Returns true at the first match and false after checking every entry. It
    /// needs the Android Java classes of an Android player.
    /// </summary>
    public static bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject apps = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = apps.Call<int>("size");
        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject app = apps.Call<AndroidJavaObject>("get", i);
            string pkgName = app.Get<string>("packageName");
            if (pkgName.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Share

    /// <summary>
    /// A null or empty message or url is replaced with a fixed message and with getshareUsLink().
    /// The sharing runs as a coroutine so that the screenshot can be written before it is read
    /// back.
    /// </summary>
    public void shareMethod(string url = "", string message = "", bool takeScreenShot = true)
    {
        Debug.Log("OnShareCalled");
        if (string.IsNullOrEmpty(message))
        {
            message = "This Game is Awsome Play it and make your score best.";
        }
        if (string.IsNullOrEmpty(url))
        {
            url = getshareUsLink();
        }

        StartCoroutine(doSharing(url, message, takeScreenShot));
    }


    public void TakeScreenShotandSave()
    {
        // The capture is written at the end of the frame, not during this call, which is why
        // doSharing waits before loading the file.
        Application.CaptureScreenshot(screenShotName);
        isTakenAlready = true;
    }

    System.Collections.IEnumerator doSharing(string url, string message, bool takeScreenShot)
    {
        if (takeScreenShot)
        {
            TakeScreenShotandSave();
        }

        // The two waits add up to 0.3 seconds of scaled time, giving the capture time to reach
        // disk. With takeScreenShot false, whatever file already sits at that path is shared.
        yield return new WaitForSeconds(.1f);
        string path = Path.Combine(Application.persistentDataPath, screenShotName);
        yield return new WaitForSeconds(0.2f);

        WWW loadedImage = new WWW("file://" + path);
        yield return loadedImage;
        if (loadedImage.bytes.Length > 0)
        {
            Texture2D texToShare = loadedImage.texture;
            ShareImage(url, message, texToShare);
        }
        else
        {
            ShareImage(url, message);
        }

    }




    /// <summary>
    /// Reads GlobalValues directly rather than the copied fields; returns true only when both
    /// isAmazon and isAdsOn are set.
    /// </summary>
    public bool shouldShowRemoveAdsButton()
    {
        if (GlobalValues.isAmazon)
        {
            if (GlobalValues.isAdsOn)
                return true;
        }
        return false;
    }

    #endregion
    #region Rater


    /// <summary>
    /// Stored in PlayerPrefs under gpcount with 0 as the default, so it persists across sessions;
    /// nothing in this class changes it.
    /// </summary>
    public int gamePlayedCount
    {
        set
        {
            PlayerPrefs.SetInt("gpcount", value);
        }

        get
        {
            return PlayerPrefs.GetInt("gpcount", 0);
        }
    }


    /// <summary>
    /// Persisted as an int, 1 for true and 0 for false; any nonzero stored value reads as true.
    /// </summary>
    public bool isRated
    {
        get { return PlayerPrefs.GetInt("israted1", 0) != 0; }
        set
        {
            PlayerPrefs.SetInt("israted1", value ? 1 : 0);
        }
    }

    /// <summary>
    /// True from the sixth game on while the app is unrated. A count of 6 with isRated false gives
    /// true; a count of 5 gives false.
    /// </summary>
    public bool ShouldShowRate()
    {
        if (gamePlayedCount > 5)
        {
            return !isRated;
        }
        else
        {
            return false;
        }
    }

    public bool shouldShowLeaderboard()
    {
        return false;
    }
    public bool shouldShowShareBtn()
    {
        return true;
    }

    /// <summary>
    /// Marks the app as rated before opening the store, so ShouldShowRate stays false afterwards
    /// even if the link fails to open.
    /// </summary>
    public void YesRateUs()
    {
        isRated = true;
        Application.OpenURL(getRateUsLink());
    }
    #endregion
    /// <summary>
    /// Builds an ACTION_SEND intent and starts it from the current activity. With a texture, it
    /// encodes a PNG, writes it under persistentDataPath and attaches it as EXTRA_STREAM, with
    /// message and url as the text. If any step throws, the catch sends the same text without the
    /// image. Without a texture only the text intent is tried, and a failure is swallowed.
    /// </summary>
    void ShareImage(string url, string message, Texture2D texture = null)
	{
		if (texture != null)
		{
            try
            {
                byte[] bytes = texture.EncodeToPNG();
				// The timestamp has one-second resolution, so two shares within the same second
				// write to the same file.
				string filePath = Path.Combine(Application.persistentDataPath,DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
				File.WriteAllBytes(filePath, bytes);
				
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://"+filePath);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + "\n" + url);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
				intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);
            }
            catch
            {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + "\n" + url);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);

            }
        }
		else
		{
            try
            {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + "\n" + url);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");

                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

                currentActivity.Call("startActivity", intentObject);
            }
            catch 
            {
            }
        }
    }
}
