/*
 * Plain data holder for a password check: an overall Accepted flag plus one flag for each failed
 * rule.
 */
namespace TELTETEC.API.PropertryTypes
{
    public class PasswordTestResult
    {
        public bool Accepted;
        public bool FailedMixedCasing;
        public bool FailedDigitsAndLetters;
        public bool FailedUncommon;
        public bool FailedMinLength;
    }
}
