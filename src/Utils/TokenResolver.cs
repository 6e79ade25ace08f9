/*
 * Replaces tokens such as $name$ in a string with values from ReplacementValues.
 * BeforeResolveToken handlers can veto single tokens, and each veto is logged. Static helpers list
 * the tokens found in a text, one with a regex and one with a hand-written scan.
 * GetUnregisteredTokenInfo builds values for a fixed set of names from a context object or from
 * explicit credentials, and tags password-like ones with a policy name that the veto log reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CytaTro.Utils;

namespace TaltaBex.Utils
{
    public class TokenResolver
    {
        #region Static Members

        /// <summary>
        /// Needs two or more characters between the indicators, the first not whitespace, so
        /// "$Host$" matches and "$x$" does not.
        /// </summary>
        public static readonly string ReplacementTokenPattern = @"\$([^$\s][^$]+)\$";
        /// <summary>
        /// Needs two or more characters inside the braces, and after the first only letters, digits
        /// and colons, so "{WAIT:500}" matches and "{A}" or "{PAGE UP}" does not.
        /// </summary>
        public static readonly string KeyboardTokenPattern = @"\{([^$\s][A-Za-z0-9:]+)\}";

        public const string TOKEN_THIS = "this.";
        public const char TOKEN_CHARACTER = '$';
        /// <summary>
        /// Resolve turns this marker into a single TokenIndicator only after all replacements, so
        /// the loop never treats the resulting character as a token delimiter.
        /// </summary>
        public const string ESCAPE_STRING = "<-pre-returnstring-escaping-special-algorythm-by-morgan>tits</-pre-returnstring-escaping-special-algorythm-by-morgan>";
        private const string POLICY_DO_NOT_ALLOW_REVEAL_PASSWORDS = "DoNotAllowRevealPasswords";
        private const string TOKEN_KEY_DOCUMENTFILEPATH = "DocumentFilePath";

        #endregion

        public char TokenIndicator { get; set; }

        public string LogMessage { get; set; }

        /// <summary>
        /// Must be set before Resolve, because a foreach over a null list throws; entries are
        /// applied in list order.
        /// </summary>
        public List<TokenInfoType> ReplacementValues { get; set; }

        /// <summary>
        /// Both handlers start as empty delegates, so Resolve can invoke them without a null check.
        /// </summary>
        public EventHandler<TokenResolverEventArgs> BeforeResolveToken = delegate { };

        public EventHandler<TokenResolverEventArgs> AfterResolveToken = delegate { };

        public TokenResolver(char tokenIndicator = TOKEN_CHARACTER)
        {
            TokenIndicator = tokenIndicator;
        }
        
        public string Resolve(string stringToResolve)
        {
            // Holds one line per cancelled token and ends up in LogMessage, which is empty when
            // nothing was cancelled.
            StringBuilder sb = new StringBuilder();
            string returnStr = stringToResolve;

            foreach (TokenInfoType token in ReplacementValues)
            {
                var eventArgs = new TokenResolverEventArgs(){TokenData = token, Cancel = false};

                // A handler that sets Cancel leaves this token unreplaced in the output.
                BeforeResolveToken(this, eventArgs);

                if (eventArgs.Cancel)
                {
                    sb.AppendLine(string.Format("Token was ignored by policy {0}: {1}", token.PolicyName, token.PropertyName));
                    continue;
                }

                // With indicator '$', a token Host valued "srv1" turns "ping $Host$" into "ping
                // srv1"; a value that itself contains a later entry's $name$ is replaced again.
                returnStr = returnStr.Replace(string.Format("{0}{1}{0}", TokenIndicator, token.PropertyName), token.PropertyValue);
                AfterResolveToken(this, eventArgs);
            }

            returnStr = returnStr.Replace(ESCAPE_STRING, TokenIndicator.ToString());

            LogMessage = sb.ToString();
            return returnStr;
        }

        public static List<string> GetTokens(string inputString, string pattern)
        {
            // Returns whole matches, delimiters included, in order of appearance, with duplicates
            // kept.
            return Regex.Matches(inputString, pattern).Cast<Match>().Select(match => match.Value).ToList();
        }
        
        /// <summary>
        /// A space cancels an open token, a doubled indicator is skipped, and text between two
        /// single indicators is returned without them; "x $user$ $$5" gives only "user", and "$a
        /// b$" gives nothing.
        /// </summary>
        public static List<string> GetTokensOld(string inputString, char tokenCharacter)
        {
            List<string> returnTokens = new List<string>();
            bool foundBeginningOfToken = false;
            int beginningOfCurrentToken = 0;

            for (int i = 0; i < inputString.Length; i++)
            {
                if (inputString[i] == ' ')
                {
                    foundBeginningOfToken = false;
                    continue;
                }

                if (inputString[i] == tokenCharacter)
                {
                    if (i + 1 < inputString.Length)
                        if (inputString[i + 1] == tokenCharacter)
                        {
                            foundBeginningOfToken = false;
                            i++;
                            continue;
                        }

                    if (foundBeginningOfToken)
                    {
                        foundBeginningOfToken = false;
                        string currentToken = inputString.Substring(beginningOfCurrentToken + 1, i - beginningOfCurrentToken - 1);
                        if (currentToken.Length > 0)
                            returnTokens.Add(currentToken);
                    }
                    else
                    {
                        foundBeginningOfToken = true;
                        beginningOfCurrentToken = i;
                    }
                }
            }

            return returnTokens;
        }


        /// <summary>
        /// Maps a fixed, case-sensitive set of names to values, using effectiveCredentials in place
        /// of contextObject when credentials are given; any other name returns null.
        /// </summary>
        public TokenInfoType GetUnregisteredTokenInfo(string token, RoyalBase contextObject, CredentialInfo effectiveCredentials)
        {
            TokenInfoType tokenInfo = new TokenInfoType(token, string.Empty, "");
            switch (token)
            {
                case "EffectiveUsername":
                    {
                        // If both effectiveCredentials and contextObject are null, this and the
                        // other credential cases throw; only DocumentFilePath checks contextObject
                        // for null.
                        tokenInfo.PropertyValue = (effectiveCredentials == null ? contextObject.EffectiveUsername : effectiveCredentials.Username);
                        tokenInfo.PolicyName = string.Empty;
                        break;
                    }
                case "EffectiveUserdomain":
                    {
                        tokenInfo.PropertyValue = (effectiveCredentials == null ? contextObject.EffectiveUsername : effectiveCredentials.Username).GetDomainFromString();
                        tokenInfo.PolicyName = string.Empty;
                        break;
                    }
                case "EffectiveUsernameWithoutDomain":
                    {
                        tokenInfo.PropertyValue = (effectiveCredentials == null ? contextObject.EffectiveUsername : effectiveCredentials.Username).GetUsernameFromString();
                        tokenInfo.PolicyName = string.Empty;
                        break;
                    }
                case "EffectivePassword":
                    {
                        tokenInfo.PropertyValue = effectiveCredentials == null ? contextObject.EffectivePassword : effectiveCredentials.Password;
                        // This policy name lets a BeforeResolveToken handler pick out the secret
                        // and cancel it.
                        tokenInfo.PolicyName = POLICY_DO_NOT_ALLOW_REVEAL_PASSWORDS;
                        break;
                    }
                case "EffectiveKeyFile":
                    {
                        tokenInfo.PropertyValue = (effectiveCredentials == null ? contextObject.EffectiveKeyFile : effectiveCredentials.Keyfile);
                        tokenInfo.PolicyName = string.Empty;
                        break;
                    }
                case "EffectivePassphrase":
                    {
                        tokenInfo.PropertyValue = effectiveCredentials == null ? contextObject.EffectivePassphrase : effectiveCredentials.Passphrase;
                        tokenInfo.PolicyName = POLICY_DO_NOT_ALLOW_REVEAL_PASSWORDS;
                        break;
                    }
                case TaltaBex.Utils.TokenResolver.TOKEN_KEY_DOCUMENTFILEPATH:
                    {
                        tokenInfo.PolicyName = string.Empty;
                        tokenInfo.PropertyValue = string.Empty;
                        DallaRex document = contextObject != null ? contextObject.GetDocument() : null;
                        // The path stays empty when there is no document or when the document is
                        // any of the three flagged kinds.
                        if (document != null && document.IsOnePasswordDocument == false && document.IsLastPassDocument == false && !document.IsDocumentStoreDocument)
                            tokenInfo.PropertyValue = document.FileName;
                        break;
                    }
                default:
                    {
                        return null;
                    }
            }

            return tokenInfo;
        }
    }
}
