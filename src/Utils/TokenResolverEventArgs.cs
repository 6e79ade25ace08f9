/*
 * Carries one token to the BeforeResolveToken and AfterResolveToken handlers; setting Cancel in
 * the first makes Resolve skip and log that token.
 */
using System;

namespace TaltaBex.Utils
{
    public class TokenResolverEventArgs : EventArgs
    {
        public TokenInfoType TokenData { get; set; }

        public bool Cancel { get; set; }

        public RoyalBase ContextObject { get; set; }

        public string ResolverMessage { get; set; }

        public TokenResolverEventArgs()
        {
            TokenData = null;
            Cancel = false;
            ResolverMessage = string.Empty;
        }
    }
}
