/*
 * Splits a whole key sequence into RoyalKeyStroke items. Line breaks become {ENTER}, brace tokens
 * matched by the keyboard pattern become parsed strokes, and the text between them becomes strokes
 * of its own. ExecuteKeyStrokes is virtual with an empty body.
 */
using System;
using System.Collections.Generic;

namespace TaltaBex.Utils
{
    public class RoyalKeyStrokeManager
    {
        public List<RoyalKeyStroke> KeyStrokes { get; set; }

        /// <summary>
        /// Leaves KeyStrokes null.
        /// </summary>
        public RoyalKeyStrokeManager()
        {
        }

        public RoyalKeyStrokeManager(string keySequence)
        {
            KeyStrokes = ParseKeySequence(keySequence);
        }

        public virtual void ExecuteKeyStrokes()
        {
        }

        public List<RoyalKeyStroke> ParseKeySequence(string keySequence)
        {
            // "\r\n" is replaced first so that it yields one Enter, not two.
            keySequence = keySequence.Replace("\r\n", "{ENTER}").Replace("\r", "{ENTER}").Replace("\n", "{ENTER}");

            List<RoyalKeyStroke> sequence = new List<RoyalKeyStroke>();
            // Only brace text with at least two allowed characters counts, so "{A}" stays inside
            // the literal text around it.
            List<string> keys = TokenResolver.GetTokens(keySequence, TokenResolver.KeyboardTokenPattern);
            int lastStrokePos = 0;

            for (int i = 0; i < keySequence.Length; i++)
            {
                if (keySequence[i] == '{')
                {
                    foreach (string key in keys)
                    {
                        int foundPos = keySequence.IndexOf(key, i);

                        // A token is taken only if its next occurrence starts exactly at i. i then
                        // jumps past it, so a token directly after it is matched by a later entry
                        // in the list.
                        if (foundPos == i)
                        {
                            // Around the raw value of the found key is a string which we need to type before we can continue

                            string substringBefore = keySequence.Substring(lastStrokePos, i - lastStrokePos);

                            if (!String.IsNullOrEmpty(substringBefore))
                                sequence.Add(new RoyalKeyStroke(substringBefore));

                            sequence.Add(new RoyalKeyStroke(key));

                            i = foundPos + key.Length;
                            lastStrokePos = i;
                        }
                    }
                }
            }

            if (lastStrokePos < keySequence.Length)
            {
                sequence.Add(new RoyalKeyStroke(keySequence.Substring(lastStrokePos)));
            }

            return sequence;
        }
    }
}
