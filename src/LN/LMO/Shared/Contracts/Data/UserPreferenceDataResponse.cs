namespace LN.LMO.Shared.Contracts.Data
{
    /// <summary>
    /// The preferences the service sends or stores: the user's and the defaults, as XML.
    /// </summary>
    public class UserPreferenceDataResponse
    {
        public string UserPreferenceXml { get; set; }

        public string DefaultPreferenceXml { get; set; }
    }
}
