namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The user's preferences.
    /// </summary>
    public interface IPreferences
    {
    }
}
