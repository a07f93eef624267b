/*
 * Shares a texture through Android's share sheet. The image is written as a PNG file and sent in
 * an ACTION_SEND intent along with the subject, title and text fields set in the Inspector. One
 * instance is kept across scene loads. Share turns on the activity indicator and
 * OnApplicationPause turns it off, so it stays on until the app is paused.
 */
using UnityEngine;
using System.IO;

public class NativeShare : MonoBehaviour
{
    public Texture2D imageToShare;

    public string subject = string.Empty;
    public string title = string.Empty;
    public string text = string.Empty;

    static NativeShare sInstance;
    /// <summary>
    /// Lazily finds a scene instance when none is registered yet, so callers get null if no
    /// NativeShare exists.
    /// </summary>
    public static NativeShare Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<NativeShare>();
                if (sInstance != null)
                    DontDestroyOnLoad(sInstance.gameObject);
            }
            return sInstance;
        }
    }

    /// <summary>
    /// The first instance to wake up is kept. Any later copy, for example from reloading a scene
    /// that contains one, destroys its GameObject.
    /// </summary>
    void Awake()
    {
        if (sInstance != null)
        {
            if (this != sInstance)
                Destroy(gameObject);
        }
        else
        {
            sInstance = this;
            DontDestroyOnLoad(this);
        }
    }

	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void Share()
    {
        Handheld.StartActivityIndicator();

        // EncodeToPNG needs imageToShare assigned; the fixed file name means each call overwrites
        // the previous file.
        byte[] bytes = imageToShare.EncodeToPNG();
        string filePath = Application.persistentDataPath + "/BajrangiBhaijaan.png";
        File.WriteAllBytes(filePath, bytes);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // The Intent setters return the Intent itself, so the calls are typed as returning
        // AndroidJavaObject even though the result is ignored.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), title);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", filePath);
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
        bool isFileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + isFileExist);
        // The stream extra is attached only if the Java side sees the file, so the share still
        // opens with just text if the write failed to appear.
        if (isFileExist)
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
        // Disposing releases the JNI references held by these wrappers.
        intentClass.Dispose(); intentObject.Dispose(); uriClass.Dispose(); fileObject.Dispose(); uriObject.Dispose(); unity.Dispose(); currentActivity.Dispose();
    }

    /// <summary>
    /// Unity calls this when the app is paused or resumed, for example when the share sheet takes
    /// the foreground.
    /// </summary>
    void OnApplicationPause()
    {
        Debug.Log("OnApplicationPause");
        Handheld.StopActivityIndicator();
    }
}
