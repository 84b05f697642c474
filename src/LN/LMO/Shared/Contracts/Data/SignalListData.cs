namespace LN.LMO.Shared.Contracts.Data
{
    /// <summary>
    /// A signal of a citation and the address of its report.
    /// </summary>
    public class SignalListData
    {
        public string ShepardsSignal { get; set; }

        public string ShepardSignalReportUrl { get; set; }
    }
}
