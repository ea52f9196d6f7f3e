/*
 * Moves a value one frame along a timed motion profile. Each method takes the total distance, the
 * duration needtime and the elapsed usedtime. It returns curpos plus the displacement covered
 * during this frame's Time.deltaTime, and writes the speed at the start of the frame into curV.
 * Nothing is kept between calls, so each frame the caller must add Time.deltaTime to usedtime and
 * pass the returned position back in as curpos. A frame that crosses a phase boundary or the end
 * time is split or clipped, so the per-frame steps add up to distance.
 */
using UnityEngine;

public class AerobaticsUtils
{
    /// <summary>
    /// 转身上仰公式
    /// 推演为二段式结构：频繁修改四个数值 a,b,c,d
    /// 阶段1: 加速+截断  f =-0.5*c*x^2-（a-curv）*x + d  , c=2*distance/pow(a,2)
    /// 阶段2: 阻力+截断  f = 0.5*c*x^2-c*a*x + d
    ///
    /// </summary>
    /// <returns></returns>
    public static float SmoothDamp(float distance, float curpos, ref float curV, float usedtime, float needtime)
    {
        // Phase 1 accelerates from rest over the first half of needtime, and phase 2 mirrors it,
        // decelerating to rest over the second half.
        float proportion = needtime * 0.5f;

        float needtime_pow2 = UnityEngine.Mathf.Pow(proportion, 2);

        // The acceleration is chosen so that each half covers distance/2. For example, distance
        // 100 and needtime 4 give half 2, acceleration 25, peak speed 50, and 0.5*25*2² = 50 per
        // half.
        float curvalue = distance / needtime_pow2;
        float dstpos = curpos;

        //阶段1 variant!----------
        if ( usedtime < proportion )
        {
            curV = curvalue * usedtime;
            if ( usedtime + Time.deltaTime <= proportion )
            {
                dstpos += curV * Time.deltaTime + 0.5f * curvalue * UnityEngine.Mathf.Pow(Time.deltaTime, 2) ;
            }
            else
            {
                //占位距离+截定距离+剩余的正常运动距离
                float tmp = curvalue * proportion;
                // This frame straddles the midpoint. The part before it still accelerates, and the
                // remainder on the next line starts at the peak speed tmp and decelerates.
                dstpos += curV * (proportion - usedtime) + 0.5f * curvalue * UnityEngine.Mathf.Pow((proportion - usedtime), 2);
                dstpos += tmp * (Time.deltaTime + usedtime - proportion) - 0.5f * curvalue * UnityEngine.Mathf.Pow((Time.deltaTime + usedtime - proportion), 2);
            }
        }
        //阶段2-----------------
        else if ( usedtime < needtime )
        {
            // Speed falls linearly and reaches zero exactly at needtime.
            curV = curvalue * (needtime - usedtime);
            if ( usedtime + Time.deltaTime <= needtime )
            {
                dstpos += curV * Time.deltaTime - 0.5f * curvalue * UnityEngine.Mathf.Pow(Time.deltaTime, 2);
            }
            else
            {
                // On the last frame only the time left until needtime is integrated, so the move
                // ends exactly at curpos + distance overall.
                dstpos += curV * (needtime - usedtime) - 0.5f * curvalue * UnityEngine.Mathf.Pow(needtime - usedtime, 2);
            }
        }
        else
        {
            curV = 0;
        }

        return dstpos;
    }
    public static float SmoothDampWithInitV(float distance, float curpos, ref float curV, float usedtime, float needtime, float proTime, float proInitV)
    {

        // Phase 1 gets the fraction proTime of needtime and phase 2 gets the rest. proTime is
        // expected to lie strictly between 0 and 1, because c and d divide by each phase's length.
        float needProAlltime = needtime * proTime;
        float needEndalltime = needtime - needProAlltime;
        float init_value = proInitV;
        float xinit = needtime;
        float xproend = needProAlltime;

        // b is the peak speed and a = proInitV*b is the start speed. Speed rises linearly from a
        // to b at rate c, then falls from b to 0 at rate d. Example: distance 100, needtime 4,
        // proTime 0.5 and proInitV 0.5 give b = 40, a = 20, c = 10, d = 20, and 60 + 40 = 100.
        float b = 2.0f * distance / ((1 + init_value) * xproend + needEndalltime);
        float a = b * init_value;
        float c = (b - a) / xproend;
        float d = b / needEndalltime;

        float dstpos = curpos;

        //阶段1 variant!----------
        if ( usedtime < xproend )
        {
            curV = c * usedtime + a;
            if ( usedtime + Time.deltaTime <= xproend )
            {
                dstpos += curV * Time.deltaTime + 0.5f * c * UnityEngine.Mathf.Pow(Time.deltaTime, 2);
            }
            else
            {
                //占位距离+截定距离+剩余的正常运动距离
                dstpos += curV * (xproend - usedtime) + 0.5f * c * UnityEngine.Mathf.Pow((xproend - usedtime), 2);
                dstpos += b * (Time.deltaTime + usedtime - xproend) - 0.5f * d * UnityEngine.Mathf.Pow((Time.deltaTime + usedtime - xproend), 2);
            }
        }
        //阶段2-----------------
        else if ( usedtime < xinit )
        {
            // This equals b at xproend and 0 at needtime, so speed stays continuous across the
            // phase change.
            curV = d * (xinit - usedtime);

            if ( usedtime + Time.deltaTime <= xinit )
            {
                dstpos += curV * Time.deltaTime - 0.5f * d * UnityEngine.Mathf.Pow(Time.deltaTime, 2);
            }
            else
            {
                dstpos += curV * (xinit - usedtime) - 0.5f * d * UnityEngine.Mathf.Pow(xinit - usedtime, 2);
            }
        }
        else
        {
            curV = 0;
        }

        return dstpos;

    }

    /// <summary>
    /// 俯冲线性减速
    /// 1. usedtime  已经飞行的时间
    /// 2. distance  总体移动的距离
    /// with  curpos  当前高度
    ///   rCurV 返回修改传出的当前速度
    ///   needtime 指定的阻尼衰减持续时间 （等效公式不可变！）
    ///根据平方函数的导数公式V = at + c  推演而来，
    ///c = a = 2 * h / (t^2)
    /// </summary>
    /// <returns></returns>
    public static float LerpDamp(float distance, float curpos, ref float curV, float usedtime, float needtime)
    {
        //四个待定常量
        float dstpos = curpos;
        float needtime_pow2 = UnityEngine.Mathf.Pow(needtime, 2);
        // Constant deceleration b from the start speed a = 2*distance/needtime down to 0. For
        // example, distance 100 over 4 gives b = 12.5 and a = 50, an average of 25 over 4 seconds.
        float b= 2.0f * distance / needtime_pow2;
        float a = b * needtime;

        if ( usedtime < needtime )
        {
            curV = a - usedtime * b;
            if ( usedtime + Time.deltaTime <= needtime )
            {
                float tmp = Time.deltaTime;
                dstpos += curV * tmp - 0.5f * b  * UnityEngine.Mathf.Pow(tmp, 2);
            }
            else
            {
                float tmp = needtime - usedtime;
                dstpos += curV * tmp - 0.5f * b  * UnityEngine.Mathf.Pow(tmp, 2);
            }
        }
        else
        {
            curV = 0;
        }

        return dstpos;
    }

    /// <summary>
    /// 2019-9-10 离场上升特效，线性参考俯冲线性减速
    /// 1. usedtime  已经飞行的时间
    /// 2. distance  总体移动的距离
    /// with  curpos  当前高度
    ///   rCurV 返回修改传出的当前速度
    ///   needtime 指定的阻尼衰减持续时间 （等效公式不可变！）
    ///根据平方函数的导数公式V = at + c  推演而来，
    ///a = c = 2 * h / (t^2)
    /// </summary>
    /// <returns></returns>
    public static float LerpUp(float distance, float curpos, ref float curV, float usedtime, float needtime)
    {
        //四个待定常量
        float dstpos = curpos;
        float needtime_pow2 = UnityEngine.Mathf.Pow(needtime, 2);
        // Constant acceleration from rest. Distance 100 over 4 gives 12.5 and a final speed of 50,
        // after which the else branch sets the speed straight to 0.
        float a = 2.0f * distance / needtime_pow2;
        float b = a ;

        if ( usedtime < needtime )
        {
            curV = usedtime * b;

            if ( usedtime + Time.deltaTime <= needtime )
            {
                float tmp = Time.deltaTime;
                dstpos += curV * tmp + 0.5f * b  * UnityEngine.Mathf.Pow(tmp, 2);
            }
            else
            {
                float tmp = needtime - usedtime;
                dstpos += curV * tmp + 0.5f * b  * UnityEngine.Mathf.Pow(tmp, 2);
            }
        }
        else
        {
            curV = 0;
        }

        return dstpos;
    }

}
