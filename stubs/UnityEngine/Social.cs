// Stand-in for the platform's sign-in service, not the service: the host sets who is signed in.
namespace UnityEngine
{
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
    }

    public class LocalUser
    {
        public string id;
        public string userName;
    }
}
