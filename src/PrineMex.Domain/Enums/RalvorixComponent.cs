namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The product components that are updated and configured on their own.
    /// </summary>
    public enum RalvorixComponent
    {
        Agent,
        RalvorixAgent,
        AssetGateway,
        CmdbGateway,
        LanElementsCharts
    }
}
