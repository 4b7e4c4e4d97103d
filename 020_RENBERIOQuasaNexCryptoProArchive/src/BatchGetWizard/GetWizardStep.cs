namespace RENBERIO.QuasaNex.CryptoProArchive.BatchGetWizard
{
    /// <summary>
    /// Шаги пошагового получения подписей; рабочие шаги идут подряд
    /// </summary>
    public enum GetWizardStep
    {
        None = 0,
        DocsToGet = 1,
        CpArchiveSettings = 2,
        GettingProcess = 3,
    }
}
