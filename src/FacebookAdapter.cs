using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Shares pictures to the social network.
/// </summary>
public class FacebookAdapter : MonoBehaviour
{
    public string PictureCaption = "My selfie";

    private static FacebookAdapter sInstance;

    // Finds the adapter in the loaded scenes or creates a persistent one.
    public static FacebookAdapter Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<FacebookAdapter>();
                if (sInstance == null)
                {
                    sInstance = new GameObject("FacebookAdapter").AddComponent<FacebookAdapter>();
                }
                DontDestroyOnLoad(sInstance.gameObject);
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Uploads PNG bytes with PictureCaption.
    /// </summary>
    public void UploadPicture(byte[] bytes)
    {
        FB.UploadPicture(bytes, PictureCaption);
    }
}
