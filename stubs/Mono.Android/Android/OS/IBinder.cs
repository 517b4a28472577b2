// Stand-in for Android.OS.IBinder / Binder (Mono.Android): a window's token.
namespace Android.OS
{
    public interface IBinder
    {
    }

    public class Binder : IBinder
    {
    }
}
