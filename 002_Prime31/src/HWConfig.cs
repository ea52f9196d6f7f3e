/*
 * Holds the identifiers, signing keys, user name and token-verification URL as compile-time
 * constants, beside two static settings that code can change at run time.
 */
using System;

public class HWConfig
{
    public const string APP_ID = "YOUR_HUAWEI_APP_ID";
    public const string CP_ID = "YOUR_HUAWEI_CP_ID";
    public const string PayId = "YOUR_HUAWEI_PAY_ID";
    public const string privateKey = "YOUR_HUAWEI_PRIVATE_KEY";
    public const string userName = "现代空战3D";
    public const string verifyTokenUrl = "https://game-backend.example/Huawei/VerifyToken.php";
    /// <summary>
    /// Unlike the constants, debug and notifyUrl are mutable statics, so one assignment changes
    /// them for all readers.
    /// </summary>
    public static bool debug = false;
    public static string notifyUrl = String.Empty;
    public const string payPrivateKey = "YOUR_HUAWEI_PAY_PRIVATE_KEY";
}
