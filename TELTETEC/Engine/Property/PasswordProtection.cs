namespace TELTETEC.Engine.Property
{
    /// <summary>
    /// How a password property value is encoded.
    /// </summary>
    public enum PasswordProtection
    {
        /// <summary>
        /// Salted SHA-256, applied three times.
        /// </summary>
        Triple,
    }
}
