/*
 * Declares an internal enum with two members, CallThis and Complete.
 */
namespace TELTETEC.API.Tasks
{
    internal enum action
    {
        CallThis,
        Complete
    }
}
