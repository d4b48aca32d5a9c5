// Stand-in for a class that an Android build generates.
namespace _Microsoft.Android.Resource.Designer;

public class ResourceConstant {
}
