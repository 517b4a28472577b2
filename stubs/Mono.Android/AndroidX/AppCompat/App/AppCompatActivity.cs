// Stand-in for AndroidX.AppCompat.App.AppCompatActivity (AndroidX AppCompat; kept in the Mono.Android stand-in).
namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Core.App.ComponentActivity
    {
    }
}
