namespace CytaTro.Utils
{
    /// <summary>
    /// The options of the password generator, taken together.
    /// </summary>
    public class RoyalPasswordGeneratorSettings
    {
        public int Length { get; set; }

        public bool IncludeUpperCaseLetters { get; set; }

        public bool IncludeDigits { get; set; }

        public bool IncludeSymbols { get; set; }

        public bool AvoidAmbiguousCharacters { get; set; }
    }
}
