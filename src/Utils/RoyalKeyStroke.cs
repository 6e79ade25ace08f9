/*
 * Turns one piece of a key sequence into a single stroke. Fixed brace tokens become presses of
 * special keys or case-mode markers, and {WAIT:n}, {HOLD:key} and {RELEASE:key} carry an argument
 * after a colon. Anything else becomes literal text. The constructor calls ParseRawValue, which
 * matches the exact text and hands whatever it does not know to ParseRawValueWithArguments.
 * Malformed input, including null, does not make the constructor throw; it ends as StrokeType
 * String with RawValue holding the original text.
 */
using System;
using System.Linq;

namespace TaltaBex.Utils
{
    /// <summary>
    /// Holds the parsed result in settable properties; nothing in this class carries the stroke
    /// out.
    /// </summary>
    public class RoyalKeyStroke
    {
        /// <summary>
        /// Splits a token name from its argument, as in {WAIT:500}; a token with two separators
        /// splits into three parts and is not read as a token.
        /// </summary>
        const char ARGUMENT_SEPARATOR = ':';

        public KeyStrokeTypes StrokeType { get; set; }

        /// <summary>
        /// Stays None unless a Press, Hold or Release case sets it.
        /// </summary>
        public KeyStrokeKeys Key { get; set; }

        /// <summary>
        /// Always the unmodified constructor argument, braces included, whether or not it was
        /// parsed.
        /// </summary>
        public string RawValue { get; set; }

        public int KeyCode { get; set; }

        /// <summary>
        /// Only set for Wait strokes, from int.Parse of the argument, so {WAIT:-5} gives -5.
        /// </summary>
        public int WaitDuration { get; set; }

        /// <summary>
        /// Special keys a Press, Hold or Release stroke can name; None is the default when no key
        /// was set.
        /// </summary>
        public enum KeyStrokeKeys
        {
            None,
            Shift,
            LeftShift,
            RightShift,
            /// <summary>
            /// Reached from {CMD} and {LWIN}, and in HOLD and RELEASE from CMD, WIN and LWIN.
            /// </summary>
            LeftWinOrCmd,
            RightWinOrCmd,
            Control,
            LeftControl,
            RightControl,
            AltOrOption,
            LeftAltOrOption,
            RightAltOrOption,
            Space,
            Backspace,
            Break,
            Delete,
            Escape,
            Enter,
            Tab,
            CursorUp,
            CursorDown,
            CursorLeft,
            CursorRight,
            End,
            Home,
            PageUp,
            PageDown,
            Pause,
            Print,
            ScrollLock,
            Insert,
            F1, F2, F3, F4, F5, F6, F7, F8, F9, F10,
            F11, F12, F13, F14, F15, F16, F17, F18, F19
        }

        /// <summary>
        /// String is the first member and so the default value, which means a stroke whose parse
        /// sets nothing is a String stroke.
        /// </summary>
        public enum KeyStrokeTypes
        {
            String,
            Wait,
            Press,
            /// <summary>
            /// Hold and Release come only from {HOLD:key} and {RELEASE:key}; Press comes from
            /// single-key tokens such as {TAB}.
            /// </summary>
            Hold,
            Release,
            /// <summary>
            /// The four case markers carry no key and come only from the exact texts {START:UCASE},
            /// {END:UCASE}, {START:LCASE} and {END:LCASE}.
            /// </summary>
            StartUpperCase,
            EndUpperCase,
            StartLowerCase,
            EndLowerCase
        }

        /// <summary>
        /// With parseRawValue false, the whole text stays one String stroke even if it looks like a
        /// token, so "{TAB}" keeps Key None.
        /// </summary>
        public RoyalKeyStroke(string rawValue, bool parseRawValue = true)
        {
            RawValue = rawValue;

            if (parseRawValue)
                ParseRawValue(rawValue);
            else
                StrokeType = KeyStrokeTypes.String;
        }

        /// <summary>
        /// Matches the whole raw value exactly and case-sensitively, so "{tab}" or "{TAB} " falls
        /// through to the default branch.
        /// </summary>
        private void ParseRawValue(string rawValue)
        {
            switch(rawValue)
            {
                // Checked here, ahead of the argument parser, so these colon-containing tokens are
                // never split into a name and argument.
                case "{START:UCASE}":
                    StrokeType = KeyStrokeTypes.StartUpperCase;
                    break;
                case "{START:LCASE}":
                    StrokeType = KeyStrokeTypes.StartLowerCase;
                    break;
                case "{END:UCASE}":
                    StrokeType = KeyStrokeTypes.EndUpperCase;
                    break;
                case "{END:LCASE}":
                    StrokeType = KeyStrokeTypes.EndLowerCase;
                    break;
                // Single-key tokens give a Press of that key; holding and releasing a key
                // separately needs the HOLD and RELEASE forms.
                case "{SHIFT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Shift;
                    break;
                case "{LSHIFT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.LeftShift;
                    break;
                case "{RSHIFT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.RightShift;
                    break;
                // {CMD} and {LWIN} give the same key; a bare {WIN} has no case here and, having no
                // colon, ends as a String stroke.
                case "{CMD}":
                case "{LWIN}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.LeftWinOrCmd;
                    break;
                case "{RWIN}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.RightWinOrCmd;
                    break;
                case "{CTRL}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Control;
                    break;
                case "{LCTRL}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.LeftControl;
                    break;
                case "{RCTRL}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.RightControl;
                    break;
                case "{ALT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.AltOrOption;
                    break;
                case "{LALT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.LeftAltOrOption;
                    break;
                case "{RALT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.RightAltOrOption;
                    break;
                case "{SPACE}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Space;
                    break;
                case "{BACKSPACE}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Backspace;
                    break;
                case "{BREAK}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Break;
                    break;
                case "{DEL}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Delete;
                    break;
                case "{ESC}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Escape;
                    break;
                case "{ENTER}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Enter;
                    break;
                case "{TAB}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Tab;
                    break;
                case "{UP}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.CursorUp;
                    break;
                case "{DOWN}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.CursorDown;
                    break;
                case "{LEFT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.CursorLeft;
                    break;
                case "{RIGHT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.CursorRight;
                    break;
                case "{END}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.End;
                    break;
                case "{HOME}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Home;
                    break;
                case "{PAGEUP}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.PageUp;
                    break;
                case "{PAGEDOWN}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.PageDown;
                    break;
                case "{PAUSE}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Pause;
                    break;
                case "{PRINT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Print;
                    break;
                case "{SCROLL}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.ScrollLock;
                    break;
                case "{INSERT}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.Insert;
                    break;
                // F1 to F19 each have their own case and no range is parsed, so {F20} ends as a
                // String stroke.
                case "{F1}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F1;
                    break;
                case "{F2}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F2;
                    break;
                case "{F3}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F3;
                    break;
                case "{F4}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F4;
                    break;
                case "{F5}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F5;
                    break;
                case "{F6}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F6;
                    break;
                case "{F7}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F7;
                    break;
                case "{F8}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F8;
                    break;
                case "{F9}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F9;
                    break;
                case "{F10}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F10;
                    break;
                case "{F11}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F11;
                    break;
                case "{F12}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F12;
                    break;
                case "{F13}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F13;
                    break;
                case "{F14}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F14;
                    break;
                case "{F15}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F15;
                    break;
                case "{F16}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F16;
                    break;
                case "{F17}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F17;
                    break;
                case "{F18}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F18;
                    break;
                case "{F19}":
                    StrokeType = KeyStrokeTypes.Press;
                    Key = KeyStrokeKeys.F19;
                    break;
                // Anything not listed, including plain text and null, is passed on.
                default:
                    ParseRawValueWithArguments(rawValue);
                    break;
            }
        }

        /// <summary>
        /// Handles {NAME:ARG} tokens for WAIT, HOLD and RELEASE. StrokeType is set only on a
        /// recognised shape. Other shapes leave the property untouched, which after the constructor
        /// means String, and any exception sets it to String.
        /// </summary>
        private void ParseRawValueWithArguments(string rawValue)
        {
            // The try also covers null input, whose StartsWith call throws and is caught below.
            try
            {
                if (rawValue.StartsWith("{") && rawValue.EndsWith("}"))
                {
                    if (rawValue.Contains(ARGUMENT_SEPARATOR.ToString()))
                    {
                        // TrimStart and TrimEnd strip every leading and trailing brace, so
                        // "{{WAIT:5}}" reads as WAIT and 5.
                        string[] parts = rawValue.TrimStart("{".ToCharArray()).TrimEnd("}".ToCharArray()).Split(ARGUMENT_SEPARATOR);

                        // Exactly one colon is required; "{WAIT:5:6}" gives three parts and
                        // "{FOO:BAR}" has an unknown name, and both leave the stroke unset.
                        if (parts.Length == 2)
                        {
                            var tokenName = parts[0];
                            var tokenValue = parts[1];

                            // Names are compared case-sensitively, so "{wait:5}" is not a wait.
                            if (tokenName == "WAIT")
                            {
                                StrokeType = KeyStrokeTypes.Wait;
                                // int.Parse throws on "{WAIT:abc}" or on a value past Int32 range
                                // such as "{WAIT:99999999999}", and the catch turns the stroke
                                // back into String.
                                WaitDuration = int.Parse(tokenValue);
                            }
                            else if (tokenName == "HOLD" || tokenName == "RELEASE")
                            {
                                // HOLD or RELEASE:

                                if (tokenName == "HOLD")
                                    StrokeType = KeyStrokeTypes.Hold;
                                else if (tokenName == "RELEASE")
                                    StrokeType = KeyStrokeTypes.Release;

                                // StrokeType is already Hold or Release at this point; the switch
                                // only fills Key, and an unknown key throws so that the catch can
                                // undo that type.
                                switch (tokenValue)
                                {
                                    case "SHIFT":
                                        Key = KeyStrokeKeys.Shift;
                                        break;
                                    case "LSHIFT":
                                        Key = KeyStrokeKeys.LeftShift;
                                        break;
                                    case "RSHIFT":
                                        Key = KeyStrokeKeys.RightShift;
                                        break;
                                    case "CMD":
                                    case "WIN":
                                    case "LWIN":
                                        Key = KeyStrokeKeys.LeftWinOrCmd;
                                        break;
                                    case "RWIN":
                                        Key = KeyStrokeKeys.RightWinOrCmd;
                                        break;
                                    case "CTRL":
                                        Key = KeyStrokeKeys.Control;
                                        break;
                                    case "LCTRL":
                                        Key = KeyStrokeKeys.LeftControl;
                                        break;
                                    case "RCTRL":
                                        Key = KeyStrokeKeys.RightControl;
                                        break;
                                    case "ALT":
                                        Key = KeyStrokeKeys.AltOrOption;
                                        break;
                                    case "LALT":
                                        Key = KeyStrokeKeys.LeftAltOrOption;
                                        break;
                                    case "RALT":
                                        Key = KeyStrokeKeys.RightAltOrOption;
                                        break;
                                    // This is how an unknown key such as {HOLD:TAB} is rejected;
                                    // Key stays None.
                                    default:
                                        throw new Exception();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A bad number, an unknown key or null input all lead here and leave a String
                // stroke.
                StrokeType = KeyStrokeTypes.String;
            }
        }
    }
}
