namespace TELTETEC.Common
{
    /// <summary>
    /// Constructing it needs the engine assembly (TELTETEC.dll) to be loaded:
    /// SetupUtils.IsTELTETECDllPresent catches the failure when the assembly cannot be found.
    /// </summary>
    public class TestAssemblyPresence
    {
    }
}
