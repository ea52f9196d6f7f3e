/// <summary>
/// Holds constant app, store and secret-key values and the trade and token-verification URLs;
/// notifyUrl alone is a mutable static that code may reassign at run time.
/// </summary>
public class VivoConfig
{
    public const string AppId = "YOUR_VIVO_APP_ID";
    public static string notifyUrl = "http://game-backend.example/Vivo/PayCallback.php";
    public const string StoreId = "YOUR_VIVO_STORE_ID";
    public const string SecretKey = "YOUR_VIVO_SECRET_KEY";
    public const string tradeInfoUrl = "http://game-backend.example/Vivo/Trade.php";
    public const string verifyTokenUrl = "http://game-backend.example/Vivo/VerifyToken.php";
}
