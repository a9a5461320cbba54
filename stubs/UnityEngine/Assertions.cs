// Stand-in for the Unity engine: UnityEngine.Assertions. The scripts import the namespace but call no
// assertion, so the class is empty.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
