using System;

namespace TELTETEC.API
{
    /// <summary>
    /// Fixed guids for built-in users. Anonymous is Guid.Empty, so any unset guid reads as the
    /// anonymous user.
    /// </summary>
    public static class UserTypes
    {
        static Guid _anonymous = Guid.Empty;
        static Guid _administrator = new Guid("fc14dd3a-07ae-4a3c-8666-fff88f57cc71");
        static Guid _system = new Guid("c40e94a6-3b51-4cc4-bb38-ef74bae716cc");

        /// <summary>
        /// The guid of the anonymous SYSTEM user.
        /// </summary>
        public static Guid Anonymous { get { return _anonymous; } }
        /// <summary>
        /// The guid of the SYSTEM user.
        /// </summary>
        public static Guid System { get { return _system;} }
        
        /// <summary>
        /// The guid of the administrator user.
        /// </summary>
        public static Guid Administrator { get { return _administrator; } }
    }
}
