// Replacement for NData's data-binding core (the missing part of EZData): a Property raises OnChange when its value
// changes, and a Context finds its properties by path ("A.B" reaches the property B of the context held by A).
using System;
using System.Reflection;
using UnityEngine;

namespace EZData
{
    public abstract class Property
    {
        public event NotifyPropertyChanged OnChange;
        public abstract object GetValueAsObject();
        protected void RaiseChange() { if (OnChange != null) OnChange(); }
    }

    public class Property<T> : Property
    {
        T value;
        public Property() { }
        public Property(T value) { this.value = value; }
        public T GetValue() { return value; }
        public void SetValue(T newValue)
        {
            if (Equals(value, newValue)) return;
            value = newValue;
            RaiseChange();
        }
        public override object GetValueAsObject() { return value; }
    }

    public class Context
    {
        /// <summary>The property named by the path, read through the "&lt;Name&gt;Property" members; null when absent or of another type.</summary>
        public Property<T> FindProperty<T>(string path, IBinding binding)
        {
            return FindProperty(path) as Property<T>;
        }

        public Property FindProperty(string path)
        {
            object holder = this;
            string[] parts = path.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                if (holder == null) return null;
                if (i == parts.Length - 1) return Member(holder, parts[i] + "Property") as Property;
                Property p = Member(holder, parts[i] + "Property") as Property;
                holder = p != null ? p.GetValueAsObject() : Member(holder, parts[i]);
            }
            return null;
        }

        static object Member(object holder, string name)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo pi = holder.GetType().GetProperty(name, flags);
            if (pi != null && pi.GetIndexParameters().Length == 0) return pi.GetValue(holder, null);
            FieldInfo fi = holder.GetType().GetField(name, flags);
            return fi != null ? fi.GetValue(holder) : null;
        }
    }
}

/// <summary>The root data context of a view: bindings below it read their values from the context set here.</summary>
public class NguiRootContext : MonoBehaviour
{
    EZData.Context context;

    public void SetContext(EZData.Context c) { context = c; }

    public EZData.Context GetContext() { return context; }
}
