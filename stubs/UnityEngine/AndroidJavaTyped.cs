// Engine stand-in: the typed Java API the game's AndroidJavaObject carries (CallInt, GetInt, SetInt, ... with a static
// flag). No JVM here: calls return the default of their type, fields hold what was set.
using System.Text;

namespace UnityEngine
{
    public partial class AndroidJavaObject
    {
        T CallTyped<T>(string methodName, bool isStatic, object[] args)
        {
            return isStatic ? CallStatic<T>(methodName, args) : Call<T>(methodName, args);
        }

        T GetTyped<T>(string fieldName, bool isStatic)
        {
            return isStatic ? GetStatic<T>(fieldName) : Get<T>(fieldName);
        }

        void SetTyped<T>(string fieldName, T val, bool isStatic)
        {
            if (isStatic) SetStatic(fieldName, val);
            else Set(fieldName, val);
        }

        static string BytesToString(byte[] bytes)
        {
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        /// <summary>A java.io.ByteArrayInputStream over this object's bytes.</summary>
        public AndroidJavaObject GetByteArrayInputStream()
        {
            return new AndroidJavaObject("java.io.ByteArrayInputStream", Call<byte[]>("toByteArray"));
        }

        public AndroidJavaObject CallAndroidJavaObject(string methodName, bool isStatic, object[] args) { return CallTyped<AndroidJavaObject>(methodName, isStatic, args); }
        public AndroidJavaClass CallAndroidJavaClass(string methodName, bool isStatic, object[] args) { return CallTyped<AndroidJavaClass>(methodName, isStatic, args); }
        public int CallInt(string methodName, bool isStatic, object[] args) { return CallTyped<int>(methodName, isStatic, args); }
        public bool CallBoolean(string methodName, bool isStatic, object[] args) { return CallTyped<bool>(methodName, isStatic, args); }
        public byte CallByte(string methodName, bool isStatic, object[] args) { return CallTyped<byte>(methodName, isStatic, args); }
        public short CallShort(string methodName, bool isStatic, object[] args) { return CallTyped<short>(methodName, isStatic, args); }
        public long CallLong(string methodName, bool isStatic, object[] args) { return CallTyped<long>(methodName, isStatic, args); }
        public float CallFloat(string methodName, bool isStatic, object[] args) { return CallTyped<float>(methodName, isStatic, args); }
        public double CallDouble(string methodName, bool isStatic, object[] args) { return CallTyped<double>(methodName, isStatic, args); }
        public string CallString(string methodName, bool isStatic, object[] args) { return CallTyped<string>(methodName, isStatic, args); }
        public AndroidJavaObject[] CallAndroidJavaObjectArray(string methodName, bool isStatic, object[] args) { return CallTyped<AndroidJavaObject[]>(methodName, isStatic, args); }
        public AndroidJavaClass[] CallAndroidJavaClassArray(string methodName, bool isStatic, object[] args) { return CallTyped<AndroidJavaClass[]>(methodName, isStatic, args); }
        public int[] CallIntArray(string methodName, bool isStatic, object[] args) { return CallTyped<int[]>(methodName, isStatic, args); }
        public bool[] CallBooleanArray(string methodName, bool isStatic, object[] args) { return CallTyped<bool[]>(methodName, isStatic, args); }
        public byte[] CallByteArray(string methodName, bool isStatic, object[] args) { return CallTyped<byte[]>(methodName, isStatic, args); }
        public short[] CallShortArray(string methodName, bool isStatic, object[] args) { return CallTyped<short[]>(methodName, isStatic, args); }
        public long[] CallLongAray(string methodName, bool isStatic, object[] args) { return CallTyped<long[]>(methodName, isStatic, args); }
        public float[] CallFloatArray(string methodName, bool isStatic, object[] args) { return CallTyped<float[]>(methodName, isStatic, args); }
        public double[] CallDoubleArray(string methodName, bool isStatic, object[] args) { return CallTyped<double[]>(methodName, isStatic, args); }
        public string[] CallStringArray(string methodName, bool isStatic, object[] args) { return CallTyped<string[]>(methodName, isStatic, args); }
        public string CallByteArrayToString(string methodName, bool isStatic, object[] args) { return BytesToString(CallByteArray(methodName, isStatic, args)); }

        public AndroidJavaObject GetAndroidJavaObject(string fieldName, bool isStatic = false) { return GetTyped<AndroidJavaObject>(fieldName, isStatic); }
        public AndroidJavaClass GetAndroidJavaClass(string fieldName, bool isStatic = false) { return GetTyped<AndroidJavaClass>(fieldName, isStatic); }
        public int GetInt(string fieldName, bool isStatic = false) { return GetTyped<int>(fieldName, isStatic); }
        public bool GetBoolean(string fieldName, bool isStatic = false) { return GetTyped<bool>(fieldName, isStatic); }
        public byte GetByte(string fieldName, bool isStatic = false) { return GetTyped<byte>(fieldName, isStatic); }
        public short GetShort(string fieldName, bool isStatic = false) { return GetTyped<short>(fieldName, isStatic); }
        public long GetLong(string fieldName, bool isStatic = false) { return GetTyped<long>(fieldName, isStatic); }
        public float GetFloat(string fieldName, bool isStatic = false) { return GetTyped<float>(fieldName, isStatic); }
        public double GetDouble(string fieldName, bool isStatic = false) { return GetTyped<double>(fieldName, isStatic); }
        public string GetString(string fieldName, bool isStatic = false) { return GetTyped<string>(fieldName, isStatic); }
        public AndroidJavaObject[] GetAndroidJavaObjectArray(string fieldName, bool isStatic = false) { return GetTyped<AndroidJavaObject[]>(fieldName, isStatic); }
        public AndroidJavaClass[] GetAndroidJavaClassArray(string fieldName, bool isStatic = false) { return GetTyped<AndroidJavaClass[]>(fieldName, isStatic); }
        public int[] GetIntArray(string fieldName, bool isStatic = false) { return GetTyped<int[]>(fieldName, isStatic); }
        public bool[] GetBooleanArray(string fieldName, bool isStatic = false) { return GetTyped<bool[]>(fieldName, isStatic); }
        public byte[] GetByteArray(string fieldName, bool isStatic = false) { return GetTyped<byte[]>(fieldName, isStatic); }
        public short[] GetShortArray(string fieldName, bool isStatic = false) { return GetTyped<short[]>(fieldName, isStatic); }
        public long[] GetLongAray(string fieldName, bool isStatic = false) { return GetTyped<long[]>(fieldName, isStatic); }
        public float[] GetFloatArray(string fieldName, bool isStatic = false) { return GetTyped<float[]>(fieldName, isStatic); }
        public double[] GetDoubleArray(string fieldName, bool isStatic = false) { return GetTyped<double[]>(fieldName, isStatic); }
        public string[] GetStringArray(string fieldName, bool isStatic = false) { return GetTyped<string[]>(fieldName, isStatic); }
        public string GetByteArrayToString(string fieldName, bool isStatic = false) { return BytesToString(GetByteArray(fieldName, isStatic)); }

        public void SetAndroidJavaObject(string fieldName, AndroidJavaObject val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetAndroidJavClass(string fieldName, AndroidJavaClass val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetInt(string fieldName, int val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetBoolean(string fieldName, bool val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetByte(string fieldName, byte val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetShort(string fieldName, short val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetLong(string fieldName, long val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetFloat(string fieldName, float val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetDouble(string fieldName, double val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
        public void SetString(string fieldName, string val, bool isStatic = false) { SetTyped(fieldName, val, isStatic); }
    }
}
