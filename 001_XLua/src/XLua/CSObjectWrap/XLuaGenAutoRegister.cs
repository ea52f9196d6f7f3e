using System;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Hands each generated wrapper to the translator, which runs its __Register when Lua first reaches the type.
    /// </summary>
    public static class XLuaGenAutoRegister
    {
        public static void Init(ObjectTranslator translator)
        {
            translator.DelayWrapLoader(typeof(BulletMove), BulletMoveWrap.__Register);
            translator.DelayWrapLoader(typeof(Client), ClientWrap.__Register);
            translator.DelayWrapLoader(typeof(UnityEngine.AndroidJavaObject), UnityEngineAndroidJavaObjectWrap.__Register);
        }
    }
}
