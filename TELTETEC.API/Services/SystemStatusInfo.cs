/*
 * Declares a public class with no members.
 */
namespace TELTETEC.API.Services
{
    public class SystemStatusInfo
    {
    }
}
