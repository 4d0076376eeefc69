/*
 * Declares a license contract whose only member is a keep-alive call.
 */
namespace TELTETEC.API.License
{
    public interface ILicense
    {
        void KeepAlive();
    }
}
