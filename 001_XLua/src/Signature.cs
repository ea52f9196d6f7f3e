/*
 * Reads the app's signing certificate on Android through Java calls and returns the text of its
 * public key that follows "modulus". GetSignature fetches the first signature's raw bytes from the
 * package manager. GetPublicKey parses those bytes as an X.509 certificate and cuts that part out
 * of the key's string form. On other platforms GetPublicKey returns a fixed string.
 */
using UnityEngine;
using Debug = MyDebug.Debug;


public class Signature {
    /// <summary>
    /// 获取应用签名
    /// </summary>
    /// <returns>The signature.</returns>
    static byte[] GetSignature()
    {
		    if (Application.platform == RuntimePlatform.Android)
		    {
		        var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		        var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		        var packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		        var ApplicationContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		        var packageName = ApplicationContext.Call<string>("getPackageName");
				Debug.Log("packageName : " + packageName);
		        // Flag 64 is PackageManager.GET_SIGNATURES, which makes the returned info carry
		        // the signatures array that is read next.
		        var packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 64);
		        var signatures = packageInfo.Get<AndroidJavaObject[]>("signatures");
		        if (signatures != null && signatures.Length > 0)
		        {
		            // Only the first signature is used; null is returned off Android or when no
		            // signature is found.
		            return signatures[0].Call<byte[]>("toByteArray");
		        }
		    }

		return null;
    }

    /// <summary>
    /// Gets the public key.
    /// </summary>
    /// <returns>The public key.</returns>
    public static string GetPublicKey()
    {
		if (Application.platform == RuntimePlatform.Android)
		{
		        byte[] bytes = GetSignature();
		        if (bytes != null)
		        {
		            var certificateFactory = new AndroidJavaClass("java.security.cert.CertificateFactory");
		            var x509 = certificateFactory.CallStatic<AndroidJavaObject>("getInstance", "X.509");
		            var byteArrayInputStream = new AndroidJavaObject("java.io.ByteArrayInputStream", bytes);
		            var certificate = x509.Call<AndroidJavaObject>("generateCertificate", byteArrayInputStream);
		            var publicKey = certificate.Call<AndroidJavaObject>("getPublicKey");
		            var publicKeyString = publicKey.Call<string>("toString");
		            var javaStringClass = new AndroidJavaObject("java/lang/String", publicKeyString);
		            var startPos = javaStringClass.Call<int>("indexOf", "modulus");
		            var endPos = javaStringClass.Call<int>("indexOf", "public");
		            if (startPos >= 0 && endPos >= 0)
		            {
		                // Example: for "modulus XY public", startPos is 0 and endPos is 11, so
		                // substring(8, 10) gives "XY". The offset skips "modulus" plus one
		                // separator, and the end drops the character before "public".
		                return javaStringClass.Call<string>("substring", startPos + 8, endPos - 1);
		            }
		        }
		        // On Android, an empty string is returned whenever the signature or either marker
		        // is missing.
		        return string.Empty;
		}

		return "87fe8187c9a4e7cade91dc18a30dde172fb3383241c683c4cb2a425e37b5654dfc93419d2eac7453b8ac5caeb91a30fd228665a64e7708871a73417ae3d132ed0954e33e6ee67968ab10caad9b5bda88b4d58183f2bf0ba20fd34ba7764b2b7f53b535065c9fc65b84c7d435e388ff9d83f4c34879d5ce870d5cad5d7f9aec47";
    }
}
