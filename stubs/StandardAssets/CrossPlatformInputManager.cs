// Stand-in for the Standard Assets' CrossPlatformInputManager: the virtual axes read the values
// the host sets with StandIn.Engine.SetAxis, as the on-screen controls would.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return UnityEngine.Input.GetAxis(name); }
    }
}
