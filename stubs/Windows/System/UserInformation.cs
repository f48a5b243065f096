// Stand-in for the Windows Runtime: the signed-in user is this machine's user.
using System;
using Windows.Foundation;

namespace Windows.System.UserProfile
{
    public static class UserInformation
    {
        public static IAsyncOperation<string> GetDisplayNameAsync()
        {
            return AsyncInfo.FromResult(Environment.UserName);
        }
    }
}
