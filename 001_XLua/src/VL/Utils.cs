using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace VL
{
    public static partial class Utils
    {
        /// <summary>
        /// The scene the loading scene (Level3) goes on to.
        /// </summary>
        public static string NextLevel { get; private set; }

        /// <summary>
        /// Goes to the scene through the loading scene: "PreLoadLevel" is broadcast with its name
        /// first, so scripts of the scene being left can tidy up.
        /// </summary>
        public static void LoadLevel(string level)
        {
            NextLevel = level;
            Messenger<string>.Broadcast("PreLoadLevel", level);
            Application.LoadLevel("Level3");
        }

        /// <summary>
        /// Any of the battle terrains, each as likely.
        /// </summary>
        public static TerrainNames GenerateRandomTerrain()
        {
            return (TerrainNames)Random.Range(0, System.Enum.GetValues(typeof(TerrainNames)).Length);
        }

        /// <summary>
        /// Raises the loading bar by the given amount over the given seconds, never past 1.
        /// </summary>
        public static IEnumerator LoadingProgressEffect(LoadingModel model, float progress, float time)
        {
            float from = model.LoadingProgress;
            float to = Mathf.Clamp01(from + progress);
            float start = Time.time;
            while (Time.time - start < time)
            {
                model.LoadingProgress = Mathf.Lerp(from, to, (Time.time - start) / time);
                yield return null;
            }
            model.LoadingProgress = to;
        }

        /// <summary>
        /// Whether a currency is the store's crystal, the diamonds bought for real money.
        /// </summary>
        public static bool IsCrystal(CostType type)
        {
            return type == CostType.diamond;
        }

        /// <summary>
        /// The MD5 digest of the text's UTF-8 bytes, as 32 lower-case hex digits.
        /// </summary>
        public static string Md5Sum(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
