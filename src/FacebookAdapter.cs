using UnityEngine;
using Analytics;
using Facebook.Unity;

/// <summary>
/// Shares pictures to the social network.
/// </summary>
public class FacebookAdapter : MonoSingleton<FacebookAdapter>
{
    public string PictureCaption = "My selfie";


    /// <summary>
    /// Uploads PNG bytes with PictureCaption.
    /// </summary>
    public void UploadPicture(byte[] bytes)
    {
        FB.UploadPicture(bytes, PictureCaption);
    }
}
