namespace LS.Enums
{
    /// <summary>
    /// Folders of the web console's site that pages read and write (FolderMethods.GetPath).
    /// </summary>
    public enum LSFolder
    {
        HelpdeskLogo,
        HelpdeskTemplateFiles,
        HelpDesk_TemplateFiles = HelpdeskTemplateFiles,
        TemplateAttachments
    }
}
