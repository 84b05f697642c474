namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The operation a progress window reports on. The members after GetResecurityServerUrl are
    /// named as their titles in ProgressbarResource.
    /// </summary>
    public enum DocumentOperation
    {
        Default,
        ClearCitations,
        CreateCitation,
        WordendInitialization,
        VerifyAndFillCitationFields,
        GetCitedDocuments,
        GetResecurityServerUrl,
        AddCitation,
        AppendCitedDocs,
        Background,
        BackgroundSelectedText,
        CheckCiteFormat,
        CheckQuotes,
        GetCitedDocs,
        GetCitedDocsSelectedText,
        GetCitedDocsSelectedTextwithoutLinks,
        GetCitedDocswithoutLinks,
        InsertToA,
        PermanentHyperlink,
        PermanentHyperlinkSelectedText,
        PermanentShepLink,
        PrepareTOA,
        ProcessCitation,
        ReverttoCitation,
        Shepardize,
        ShepardizeSelectedText,
        SignInProgress,
        UndoMarkup,
        UpdateDocument,
        UpdateTOA,
        ValidateParent
    }
}
