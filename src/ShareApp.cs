using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;

/// <summary>
/// Android only: the AndroidJava calls need the Android player.
/// </summary>
public class ShareApp : MonoBehaviour {
    FloodFill ff;


    public void shareScreen()
    {

        // Create new texture
        Texture2D tShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);

        // Read the screen to texture buffer
        tShot.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);

        // Apply the color changes
        tShot.Apply();

        // Encode the screenshot as a PNG
        byte[] bytes = tShot.EncodeToPNG();
        // The PNG bytes are already encoded, so the texture can be freed before the file write.
        Destroy(tShot);

        // Build path for screenshot
        string sPath = Application.persistentDataPath + "/MyImage.png";

        // Write the screenshot to the persistent folder
        File.WriteAllBytes(sPath, bytes);

        // android.content.Intent
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        // Create instance of android/content/intent class
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[0]);

        // Call the 'setAction()' with 'ACTION_SEND' parameter
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        // android.net.Uri clsss
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        // Create Uri object with 'file://' + 'your persistent path + image path'
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + sPath);

        // Set the extra value with 'EXTRA_STREAM' key and value is 'your path'
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        // Intent.setType replaces the previous type, so only the final "image/jpeg" call takes
        // effect.
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Pix Me Not");
        // The share text includes the current and top scores.
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "My Score " 
            + FloodFill.currentScore+" My top Score "+ FloodFill.topScore + " https://store.example/apps/testing/com.example.PixelMeNot");
        intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // Hands the intent to the current Unity activity; Android shows its own app chooser.
        currentActivity.Call("startActivity", intentObject);

    }
}
