// Stand-in for the third-party account sign-in SDK (the WeChat authorization the game binds for cash-out):
// the real SDK asks the user to approve in the other app and hands back a one-time auth code that the game
// server exchanges for the account. Here the user always approves and the code is a fresh random string;
// a test may set Declined to play a user who refuses (no code).
using System;
using System.Threading.Tasks;

namespace SignInSdk
{
    public static class SignInProvider
    {
        /// <summary>
        /// When true, RequestAuthCode answers null, as when the user cancels the authorization.
        /// </summary>
        public static bool Declined;

        public static Task<string> RequestAuthCode()
        {
            return Task.FromResult(Declined ? null : Guid.NewGuid().ToString("N"));
        }
    }
}
