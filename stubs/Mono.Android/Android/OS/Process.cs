// Stand-in for Android.OS.Process (Mono.Android): the app's process. Killing it is the system's job
// (Instrumentation.KillApplicationProcess), since on the stand-in phone the app shares the host's process.
namespace Android.OS
{
    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        public static void KillProcess(int pid)
        {
            if (pid == MyPid())
                Android.App.Instrumentation.Current?.KillApplicationProcess();
        }
    }
}
