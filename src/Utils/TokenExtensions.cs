/*
 * Replaces $-delimited tokens in a string with values taken from a context object, and picks
 * unused object names inside a folder. The resolving pass reads custom properties,
 * $DateTime.<format>$ tokens, and registered and password properties, and otherwise asks
 * TokenResolver for unregistered tokens. It collects one TokenInfoType per value before the
 * resolver substitutes them, and reports unresolved and duplicate tokens in a single log message.
 * The outer overload runs that pass, then rewrites this.-prefixed tokens and resolves them against
 * a second object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TaltaBex.Utils
{
  public static class TokenExtensions
  {
    #region Public Methods
    /// <summary>
    /// Null input yields an empty string; without thisResolverObject the result is just the first
    /// pass.
    /// </summary>
    public static string ResolveTokens(this string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials = null, RoyalBase thisResolverObject = null, CredentialInfo thisResolverObjectCreds = null, System.Action<object, TokenResolverEventArgs> logAction = null, System.Action<object, TokenResolverEventArgs> beforeAction = null, System.Action<object, TokenResolverEventArgs> afterAction = null)
    {
      if (inputString == null)
      {
        return string.Empty;
      }

      var tmp = inputString.ResolveTokens(contextObject, effectiveCredentials, logAction, beforeAction, afterAction);
      if (thisResolverObject == null)
      {
        return tmp;
      }

      bool resolveAgainstThis = false;
      foreach (var token in TokenResolver.GetTokens(tmp, TokenResolver.ReplacementTokenPattern))
      {
        // Replacing the bare token keeps its dollar signs, so $this.Name$ becomes $Name$
        // everywhere in the string, ready for the second pass.
        var cleansedToken = token.Replace('$'.ToString(), string.Empty);
        if (cleansedToken.StartsWith("this."))
        {
          tmp = tmp.Replace(cleansedToken, cleansedToken.Substring("this.".Length));
          resolveAgainstThis = true;
        }
      }

      if (resolveAgainstThis)
      {
        // Passing false keeps the second pass from logging unregistered tokens that stay
        // unresolved, so tokens the first pass left and reported are not reported again.
        tmp = tmp.ResolveTokens(thisResolverObject, thisResolverObjectCreds, logAction, beforeAction, afterAction, false);
      }

      return tmp;
    }

    public static string ResolveTokens(this string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials, System.Action<object, TokenResolverEventArgs> logAction = null, System.Action<object, TokenResolverEventArgs> beforeResolveTokenCallback = null, System.Action<object, TokenResolverEventArgs> afterResolveTokenCallback = null, bool ignoreThisForLogging = true)
    {
      if (inputString == null)
      {
        return string.Empty;
      }

      if (contextObject == null)
      {
        return inputString;
      }

      var errorLog = new StringBuilder();
      var tokenResolver = new TokenResolver('$');
      var myReplacementValues = new List<TokenInfoType>();
      var resolvedKeys = new List<string>();
      StringBuilder resolvedKeyStringBuilder = new StringBuilder();
      tokenResolver.BeforeResolveToken += new System.EventHandler<TokenResolverEventArgs>((sender, e) => beforeResolveTokenCallback?.Invoke(sender, e));
      tokenResolver.AfterResolveToken += new System.EventHandler<TokenResolverEventArgs>((sender, e) => afterResolveTokenCallback?.Invoke(sender, e));
      foreach (var token in TokenResolver.GetTokens(inputString, TokenResolver.ReplacementTokenPattern))
      {
        // Removes every dollar sign, so $Name$ becomes Name, the key used for property lookup and
        // replacement.
        var cleansedToken = token.Replace('$'.ToString(), string.Empty);
        var policyName = string.Empty;
        if (token.StartsWith("$CustomProperty.") && token.EndsWith("$"))
        {
          var foundCustomProperty = false;
          // Every custom property is checked, so two properties with the same token string both
          // add a value; a key seen before is recorded for the duplicate-token report.
          foreach (var customProperty in contextObject.CustomPropertiesList)
          {
            if (cleansedToken == string.Format("CustomProperty.{0}", customProperty.ReplacementTokenString))
            {
              foundCustomProperty = true;
              if (resolvedKeys.Contains(cleansedToken))
              {
                resolvedKeyStringBuilder.AppendLine(cleansedToken);
              }

              resolvedKeys.Add(cleansedToken);
              // Types outside the nine listed ones get the password-reveal policy name attached to
              // their value.
              if (customProperty.Type != "Address" && customProperty.Type != "Boolean" && customProperty.Type != "Date" && customProperty.Type != "Email" && customProperty.Type != "List" && customProperty.Type != "Phone" && customProperty.Type != "Placeholder" && customProperty.Type != "String" && customProperty.Type != "URL")
              {
                policyName = "DoNotAllowRevealPasswords";
              }

              if (customProperty.Type == "Boolean")
              {
                myReplacementValues.Add(new TokenInfoType(cleansedToken, customProperty.BooleanValue ? "Yes" : "No", policyName));
              }
              else if (customProperty.Type == "Date")
              {
                myReplacementValues.Add(new TokenInfoType(cleansedToken, customProperty.DateValue.ToString(), policyName));
              }
              else
              {
                myReplacementValues.Add(new TokenInfoType(cleansedToken, customProperty.StringValue, policyName));
              }
            }
          }

          if (!foundCustomProperty)
          {
            errorLog.AppendLine(cleansedToken);
          }
        }
        else if (token.StartsWith("$DateTime.") && token.EndsWith("$"))
        {
          // Everything between $DateTime. and the closing dollar sign is a format string applied
          // to local time with invariant culture; e.g. $DateTime.yyyyMMdd$ uses the format
          // yyyyMMdd. An invalid format is logged, and its token gets no replacement value.
          var formatting = token.Replace("$DateTime.", "").TrimEnd('$');
          try
          {
            myReplacementValues.Add(new TokenInfoType(cleansedToken, DateTime.Now.ToString(formatting, DateTimeFormatInfo.InvariantInfo), ""));
          }
          catch (Exception ex)
          {
            errorLog.AppendLine(string.Format("Token {0} cannot be resolved: {1}", token, ex.Message));
          }
        }
        else
        {
          // Password properties carry the policy name; properties in neither registry go to
          // GetUnregisteredTokenInfo with the effective credentials.
          if (contextObject.RegisteredPasswordProperties.ContainsKey(cleansedToken))
          {
            policyName = "DoNotAllowRevealPasswords";
          }

          if (!contextObject.RegisteredPasswordProperties.ContainsKey(cleansedToken) && !contextObject.RegisteredProperties.ContainsKey(cleansedToken))
          {
            // A null result is logged unless ignoreThisForLogging is false or the token starts
            // with this., which a later pass may resolve.
            var ti = tokenResolver.GetUnregisteredTokenInfo(cleansedToken, contextObject, effectiveCredentials);
            if (ti != null)
            {
              myReplacementValues.Add(ti);
            }
            else if (ignoreThisForLogging && !cleansedToken.StartsWith("this."))
            {
              errorLog.AppendLine(cleansedToken);
            }
          }
          else
          {
            myReplacementValues.Add(new TokenInfoType(cleansedToken, contextObject.GetPropertyValueByName(cleansedToken), policyName));
          }
        }
      }

      // The log callback gets one message with the unresolved tokens first and the duplicate
      // section after, and is called only if either part has text.
      if (!string.IsNullOrWhiteSpace(errorLog.ToString()) || !string.IsNullOrWhiteSpace(resolvedKeyStringBuilder.ToString()))
      {
        var error = string.Format("{0}{1}", errorLog, Environment.NewLine);
        if (!string.IsNullOrWhiteSpace(resolvedKeyStringBuilder.ToString()))
        {
          error += string.Format("There were duplicate tokens during resolution:{0}{1}", Environment.NewLine, resolvedKeyStringBuilder);
        }
        
        logAction?.Invoke(null, new TokenResolverEventArgs { ResolverMessage = error, ContextObject = contextObject });
      }

      tokenResolver.ReplacementValues = myReplacementValues;
      return tokenResolver.Resolve(inputString);
    }

    /// <summary>
    /// Builds an unused name by appending - Duplicate and then a counter; names are compared with
    /// ordinal, case-sensitive equality.
    /// </summary>
    public static string FindDuplicateName(this string name, RoyalFolder folder)
    {
      var nameIsFree = folder.GetChildren(false, ObjectScopes.ExcludeTrashcan).All(c => c.Name != name);
      if (nameIsFree)
      {
        return name;
      }

      // E.g. for Server: if Server is taken, Server - Duplicate is tried, and if that is taken too
      // the search continues from Server - Duplicate 2.
      if (!name.Contains(" - Duplicate ") && !name.EndsWith(" - Duplicate"))
      {
        string dupName = string.Format("{0} - Duplicate", name);
        var dupExists = folder.GetRoyalObject<RoyalBase>(ObjectScopes.ExcludeTrashcan).Any(n => n.Name == dupName);
        if (!dupExists)
        {
          return dupName;
        }

        return (dupName + " " + 2).FindDuplicateName(folder);
      }

      if (name.EndsWith(" - Duplicate"))
      {
        return (name + " " + 2).FindDuplicateName(folder);
      }

      try
      {
        // Reached only for names containing - Duplicate followed by more words. A trailing number
        // after Duplicate is raised until unused, starting at itself, so Server - Duplicate 2
        // becomes Server - Duplicate 3 when 2 is taken; any other ending just gets - Duplicate
        // appended.
        var split = name.Split(" ".ToCharArray());
        if (split.Length > 3 && split[split.Length - 2] == "Duplicate")
        {
          int lastInt = 0;
          if (!int.TryParse(split[split.Length - 1], out lastInt))
          {
            return string.Format("{0} - Duplicate", name);
          }

          split[split.Length - 1] = lastInt.ToString();
          string newName = string.Join(" ", split);
          while (folder.GetRoyalObject<RoyalBase>(ObjectScopes.ExcludeTrashcan).Any(n => n.Name == newName))
          {
            lastInt++;
            split[split.Length - 1] = lastInt.ToString();
            newName = string.Join(" ", split);
          }

          return newName;
        }

        return string.Format("{0} - Duplicate", name);
      }
      catch
      {
        return string.Format("{0} - Duplicate", name);
      }
    }
    #endregion
  }

  /// <summary>
  /// One token's replacement: the bare token name, its text and an optional policy name, empty by
  /// default.
  /// </summary>
  public class TokenInfoType
  {
    public string PropertyName { get; set; }
    public string PropertyValue { get; set; }
    public string PolicyName { get; set; }
    public TokenInfoType(string propertyName, string propertyValue, string policyName = "")
    {
      this.PropertyName = propertyName;
      this.PropertyValue = propertyValue;
      this.PolicyName = policyName;
    }
  }
}
