// Replacement for NData's data-binding core (the missing part of EZData): a Property raises OnChange when its value
// changes, and a Context finds its properties by path ("A.B" reaches the property B of the context held by A).
using System;
using System.Globalization;
using System.Reflection;

namespace EZData
{
    public abstract class Property
    {
        public event NotifyPropertyChanged OnChange;
        Property<string> text;

        public abstract object GetValueAsObject();
        public abstract Type ValueType { get; }

        /// <summary>Sets the value from an object of another type (a number typed into a text field, a double from a slider).</summary>
        public abstract void SetValueFromObject(object value);

        protected void RaiseChange() { if (OnChange != null) OnChange(); }

        /// <summary>The value as text, kept up to date: what a text binding shows of a number or a flag.</summary>
        internal Property<string> AsText()
        {
            if (text == null)
            {
                Property<string> view = new Property<string>(Text());
                OnChange += () => view.SetValue(Text());
                text = view;
            }
            return text;
        }

        string Text()
        {
            object v = GetValueAsObject();
            return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
        }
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
        public override Type ValueType { get { return typeof(T); } }

        public override void SetValueFromObject(object v)
        {
            if (v == null || v is T) { SetValue((T)v); return; }
            Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (t.IsEnum) SetValue((T)Enum.Parse(t, v.ToString()));
            else SetValue((T)Convert.ChangeType(v, t, CultureInfo.InvariantCulture));
        }
    }

    public class StringProperty : Property<string>
    {
    }

    public class Context
    {
        readonly object target;

        public Context() { target = this; }

        /// <summary>A context over another object's "&lt;Name&gt;Property" members (a MonoBehaviourContext).</summary>
        internal Context(object target) { this.target = target; }

        /// <summary>
        /// The property named by the path, read through the "&lt;Name&gt;Property" members; null when absent.
        /// A text property (T = string) is found for a property of any type: it shows that value as text.
        /// </summary>
        public Property<T> FindProperty<T>(string path, IBinding binding)
        {
            Property p = FindProperty(path);
            Property<T> typed = p as Property<T>;
            if (typed == null && p != null && typeof(T) == typeof(string)) typed = (Property<T>)(object)p.AsText();
            return typed;
        }

        public Property FindProperty(string path)
        {
            object holder = Holder(path);
            return holder == null ? null : Member(holder, Last(path) + "Property") as Property;
        }

        /// <summary>The method named by the path's last part, without parameters (a button's command).</summary>
        public Command FindCommand(string path)
        {
            object holder = Holder(path);
            if (holder == null) return null;
            MethodInfo m = holder.GetType().GetMethod(Last(path), BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            return m == null ? null : (Command)Delegate.CreateDelegate(typeof(Command), holder, m);
        }

        /// <summary>The collection named by the path (a list's rows).</summary>
        public Collection FindCollection(string path)
        {
            object holder = Holder(path);
            return holder == null ? null : Member(holder, Last(path)) as Collection;
        }

        static string Last(string path)
        {
            int dot = path.LastIndexOf('.');
            return dot < 0 ? path : path.Substring(dot + 1);
        }

        object Holder(string path)
        {
            object holder = target;
            string[] parts = path.Split('.');
            for (int i = 0; i < parts.Length - 1 && holder != null; i++)
            {
                Property p = Member(holder, parts[i] + "Property") as Property;
                holder = p != null ? p.GetValueAsObject() : Member(holder, parts[i]);
                if (holder is MonoBehaviourContext) holder = ((MonoBehaviourContext)holder).Context.target;
            }
            return holder;
        }

        static object Member(object holder, string name)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = holder.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo pi = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (pi != null && pi.GetIndexParameters().Length == 0) return pi.GetValue(holder, null);
                FieldInfo fi = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (fi != null) return fi.GetValue(holder);
            }
            return null;
        }
    }
}

// NData's mail (message) part: some bindings import it, none uses a member of it.
namespace EZData.Mail
{
}
