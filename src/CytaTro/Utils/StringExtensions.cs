namespace CytaTro.Utils
{
    using System;

    public static class StringExtensions
    {
        /// <summary>
        /// A flag as the text shown in lists: "Yes" or "No".
        /// </summary>
        public static string ToHumanReadableString(this bool value)
        {
            return value ? "Yes" : "No";
        }

        /// <summary>
        /// The user part of "DOMAIN\user" or "user@domain"; a name with neither is returned as it is.
        /// </summary>
        public static string GetUsernameFromString(this string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.Empty;
            }

            int backslash = userName.IndexOf('\\');
            if (backslash >= 0)
            {
                return userName.Substring(backslash + 1);
            }

            int at = userName.LastIndexOf('@');
            return at >= 0 ? userName.Substring(0, at) : userName;
        }

        /// <summary>
        /// The domain part of "DOMAIN\user" or "user@domain"; empty for a name with neither.
        /// </summary>
        public static string GetDomainFromString(this string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.Empty;
            }

            int backslash = userName.IndexOf('\\');
            if (backslash >= 0)
            {
                return userName.Substring(0, backslash);
            }

            int at = userName.LastIndexOf('@');
            return at >= 0 ? userName.Substring(at + 1) : string.Empty;
        }
    }
}
