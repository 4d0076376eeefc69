/*
 * Pairs an integer LCID with a culture name; APIDefinition keys its culture lookup by this LCID.
 */
namespace TELTETEC.API {
    public class APICultureInfo {
        public int LCID;
        public string Name;
    }
}
