namespace LN.LMO.Shared.Contracts.Data
{
    /// <summary>
    /// A company or organisation found in the document. Fields of duplicates hold one value each,
    /// separated by commas.
    /// </summary>
    public class Entity
    {
        public string Display { get; set; }

        public string DisplayName { get; set; }

        public string EntityType { get; set; }

        public string ACN { get; set; }

        public string ABN { get; set; }

        public string StateRegistrationNumber { get; set; }

        public string PreviousStateOfRegistration { get; set; }

        public string FormerStateNumber { get; set; }

        public string DateOfRegistration { get; set; }

        public string RenewalDate { get; set; }

        public string DateOfCancellation { get; set; }

        public string FormerNames { get; set; }

        public string Status { get; set; }

        public string BusinessNameStatus { get; set; }

        public string CompanyURL { get; set; }

        public string CompanyType { get; set; }

        public string CompanyDate { get; set; }
    }
}
