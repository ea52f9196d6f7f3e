using System;

namespace XLua
{
    /// <summary>
    /// Lazy Member Types
    /// </summary>
    public enum LazyMemberTypes
    {
        /// <summary>
        /// method
        /// </summary>
        Method = 0,

        /// <summary>
        /// field get accessor
        /// </summary>
        FieldGet = 1,

        /// <summary>
        /// field set accessor
        /// </summary>
        FieldSet = 2,

        /// <summary>
        /// property get accessor
        /// </summary>
        PropertyGet = 3,

        /// <summary>
        /// property set accessor
        /// </summary>
        PropertySet = 4,

        /// <summary>
        /// event
        /// </summary>
        Event = 5,
    }

    /// <summary>
    /// Both take a state pointer and a stack index; ObjectCast also receives a target object and
    /// returns an object.
    /// </summary>
    public delegate object ObjectCast(System.IntPtr L, int idx, object target);
    public delegate bool ObjectCheck(System.IntPtr L, int idx);
    
    /// <summary>
    /// Only a getter is exposed, so implementers need not allow Target to be set.
    /// </summary>
    public interface RawObject
    {
        object Target { get; }
    }
}
