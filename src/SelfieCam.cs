/*
 * Turns a front-camera shot into a selfie template. StartCamera picks a random template, records
 * its fully opaque pixels in facePixels and starts the first front-facing camera. ClickPhoto runs
 * TakePhoto once: it grabs the screen, scales it to the template size and copies the camera
 * colours into the final and output textures at each recorded pixel. Retake and QuitCam undo the
 * capture state, and Share encodes the final texture as a PNG.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SelfieCam : MonoBehaviour
{
	public RawImage camCanvas;
	public RawImage overlay;
	public RawImage outputPic;
	public Texture2D[] refTextures;
	public Texture2D[] finalTextures;
	public Texture2D[] outputTextures;
	public Texture2D[] overlayTextures;
	public GameObject ButtonPanel;
	public GameObject ResultPanel;
	public AudioSource selfieAudio;
	
	WebCamTexture camTexture;
	WebCamDevice[] devices;
	List<PixTex> facePixels;
	bool isProcessing;
	int selfieImageIndex;

	Vector3 straightCanvas;
	Vector3 flippedCanvas;

	void Awake ()
	{
		devices = WebCamTexture.devices;
		camTexture = new WebCamTexture();
		straightCanvas = new Vector3(0, 0, 0);
		flippedCanvas = new Vector3(180, 0, 0);
	}

	void OnDisable ()
	{
		camTexture.Stop ();
	}

	void Update(){
		// Other orientations keep whatever rotation was last set.
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
			camCanvas.rectTransform.rotation = Quaternion.Euler(straightCanvas);
		}
		else if (Screen.orientation == ScreenOrientation.LandscapeRight) {
			camCanvas.rectTransform.rotation = Quaternion.Euler(flippedCanvas);
		}
	}

	public void SetupCamSettings(){
		// The int overload of Random.Range excludes the maximum, so the index falls in 0 to
		// Length-1. The reference, overlay, final and output arrays must line up at this index.
		selfieImageIndex = Random.Range (0, refTextures.Length);
		overlay.texture = overlayTextures[selfieImageIndex];
		facePixels = new List<PixTex>();
		for (int i=refTextures[selfieImageIndex].height-1;i>=0;i--) {
			for (int j = refTextures[selfieImageIndex].width-1;j>=0;j--) {
				// Only pixels with alpha exactly 1 count, so partly transparent edge pixels are
				// never replaced. GetPixel needs the texture to be readable.
				if (refTextures[selfieImageIndex].GetPixel(j,i).a == 1) {
					PixTex tempPix = new PixTex();
					tempPix.x = j;
					tempPix.y = i;
					tempPix.color = refTextures[selfieImageIndex].GetPixel(j,i);
					facePixels.Add(tempPix);
				}
			}
		}
	}
	
	public void StartCamera ()
	{	
		SetupCamSettings();
		// Stops at the first front-facing device. If there is none, no camera starts.
		foreach(WebCamDevice tempDevice in devices){
			if (tempDevice.isFrontFacing){
				SetCamera (tempDevice.name);
				break;
			}
		}
	}
	
	public void ClickPhoto(){
		// isProcessing stays true until Retake or QuitCam, so repeated taps start at most one
		// capture.
		if (!isProcessing) {
			isProcessing = true;
			StartCoroutine (TakePhoto ());
		}
	}
	
	public void Retake(){
		ResultPanel.SetActive(false);
		ButtonPanel.SetActive (true);
		overlay.enabled = true;
		isProcessing = false;
		camTexture.Play ();
	}
	
	public void Share(){
		byte[] bytes = finalTextures[selfieImageIndex].EncodeToPNG ();
		FacebookAdapter.Instance.UploadPicture (bytes);
	}
	
	public void GoToFb(){
		Application.OpenURL("https://www.facebook.com/ExampleSelfieGame?fref=ts");
	}
	
	public void QuitCam(){
		camTexture.Stop ();
		ResultPanel.SetActive(false);
		ButtonPanel.SetActive(true);
		overlay.enabled = true;
		isProcessing = false;
	}
	
	void SetCamera(string camName){
		camTexture.Stop ();
		camTexture.deviceName = camName;
		camCanvas.texture = camTexture;
		camTexture.Play ();
	}
	
	IEnumerator TakePhoto(){
		if (camTexture.isPlaying) {
			camTexture.Pause ();
			overlay.enabled = false;
			ButtonPanel.SetActive(false);
			// Waiting for the end of the frame lets ReadPixels copy a fully rendered frame in
			// which the overlay and buttons are already hidden.
			yield return new WaitForEndOfFrame ();
			int width = Screen.width;
			int height = Screen.height;
			Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
			tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
			// Scaling the screen grab to the template size (for example, 1920x1080 down to the
			// template's width and height) makes the stored face coordinates point at matching
			// spots.
			TextureScale.Bilinear (tex, refTextures[selfieImageIndex].width, refTextures[selfieImageIndex].height);
			tex.Apply ();
			foreach (PixTex pix in facePixels) {
				// SetPixel needs these textures to be readable. Only the recorded face pixels
				// change, and the rest of each template is kept.
				finalTextures[selfieImageIndex].SetPixel (pix.x, pix.y, tex.GetPixel (pix.x, pix.y));
				outputTextures[selfieImageIndex].SetPixel (pix.x, pix.y, tex.GetPixel (pix.x, pix.y));
			}
			// Frees the temporary screen texture once its pixels have been copied.
			Destroy (tex);
			finalTextures[selfieImageIndex].Apply ();
			outputTextures[selfieImageIndex].Apply ();
			outputPic.texture = outputTextures[selfieImageIndex];
			ResultPanel.SetActive(true);
		}
	}
}
