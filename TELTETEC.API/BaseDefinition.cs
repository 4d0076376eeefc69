/*
 * BaseDefinition declares no members, so it adds only a type name.
 */
namespace TELTETEC.API {

    public class BaseDefinition {



    }
}
