// Stand-in for Android.Net.Uri (Mono.Android): an intent's data (app links).
namespace Android.Net
{
    public class Uri
    {
        readonly string uriString;
        readonly System.Uri parsed;

        Uri(string s)
        {
            uriString = s;
            System.Uri.TryCreate(s, System.UriKind.Absolute, out parsed);
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme => parsed?.Scheme;
        public string Host => parsed?.Host;
        /// <summary>
        /// Path stays percent-encoded here; Android's getPath decodes it.
        /// </summary>
        public string Path => parsed?.AbsolutePath;

        public override string ToString() => uriString;
    }
}
