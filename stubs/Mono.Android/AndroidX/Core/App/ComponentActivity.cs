// Stand-in for AndroidX.Core.App.ComponentActivity (AndroidX Core; kept in the Mono.Android stand-in):
// the base of AppCompatActivity.
namespace AndroidX.Core.App
{
    public class ComponentActivity : Android.App.Activity
    {
    }
}
