namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// Whether the LSA feature is on for this machine.
    /// </summary>
    public enum LSAState
    {
        LSAIsDisabled,
        LSAIsEnabled
    }
}
