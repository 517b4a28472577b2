// Stand-in for Java.IO.File (Mono.Android): a path on the device's storage.
namespace Java.IO
{
    public class File
    {
        public File(string path) { Path = path; }

        public File(File parent, string child) { Path = System.IO.Path.Combine(parent.Path, child); }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool Exists() => System.IO.Directory.Exists(Path) || System.IO.File.Exists(Path);

        /// <summary>
        /// A failed creation throws here; Java's mkdirs returns false.
        /// </summary>
        public bool Mkdirs()
        {
            if (Exists()) return false;
            System.IO.Directory.CreateDirectory(Path);
            return true;
        }

        public override string ToString() => Path;
    }
}
