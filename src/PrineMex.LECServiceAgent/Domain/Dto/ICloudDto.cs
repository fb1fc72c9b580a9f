namespace PrineMex.LECServiceAgent.Domain.Dto
{
    /// <summary>
    /// An object received from the cloud platform, known there by its cloud id and locally by its
    /// on-premises id (0 or null when not known yet).
    /// </summary>
    public interface ICloudDto
    {
        string CloudId { get; }

        long? OnPremId { get; }
    }
}
