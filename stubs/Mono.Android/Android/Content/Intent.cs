// Stand-in for Android.Content.Intent and ComponentName (Mono.Android): what to start, with action, data and extras.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        public ComponentName Component { get; set; }

        /// <summary>
        /// Categories starts empty, whereas Android's getCategories gives null until a category is
        /// added.
        /// </summary>
        public ICollection<string> Categories { get; } = new List<string>();

        /// <summary>The extras, or null when none were put.</summary>
        public Bundle Extras { get; private set; }

        public Intent AddCategory(string category) { Categories.Add(category); return this; }

        /// <summary>
        /// Extras hands out the very Bundle written here, so changing it changes the intent;
        /// Android's getExtras returns a copy.
        /// </summary>
        public Intent PutExtra(string name, string value)
        {
            (Extras ??= new Bundle()).PutString(name, value);
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            foreach (string key in extras.KeySet())
                (Extras ??= new Bundle()).Put(key, extras.Get(key));
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public override string ToString() =>
            $"Intent {{ act={Action} dat={DataString} cmp={Component?.ClassName} extras={(Extras == null ? 0 : Extras.Size())} }}";
    }

    public sealed class ComponentName
    {
        public ComponentName(Context packageContext, Type type)
        {
            PackageName = packageContext?.PackageName;
            ClassName = type.AssemblyQualifiedName;
        }

        public string PackageName { get; }

        /// <summary>The activity class (here the assembly-qualified .NET type name).</summary>
        public string ClassName { get; }
    }
}

namespace Android.Content
{
    /// <summary>No activity takes the intent.</summary>
    public class ActivityNotFoundException : System.Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}
