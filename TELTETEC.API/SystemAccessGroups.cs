/*
 * Exposes three fixed access group Guids through read-only properties. Users and Administrators
 * are parsed from string literals once, when the class is initialized, and the same values are
 * returned on every read; Anonymous holds Guid.Empty.
 */
namespace TELTETEC.API {
    public static class SystemAccessGroups {
        private static System.Guid _anonymous =
            System.Guid.Empty;
        private static System.Guid _users =
            System.Guid.Parse("08fa72ff-6a02-4660-a6d0-174de565cb17");
        private static System.Guid _administrators =
            System.Guid.Parse("99969a78-509d-4ac3-ba06-45c8eae906a1");

        public static System.Guid Anonymous {
            get {
                return _anonymous;
            }
        }
        public static System.Guid Users {
            get {
                return _users;
            }
        }
        public static System.Guid Administrators {
            get {
                return _administrators;
            }
        }
    }
}
