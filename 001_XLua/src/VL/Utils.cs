using System.Collections;
using UnityEngine;

namespace VL
{
    public static class Utils
    {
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
    }
}
