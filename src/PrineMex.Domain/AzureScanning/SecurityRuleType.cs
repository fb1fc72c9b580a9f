namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Whether a network security rule is one of Azure's default rules or one configured on the group.
    /// Stored by name in SecurityRule.RuleType.
    /// </summary>
    public enum SecurityRuleType
    {
        Default,
        Configured
    }
}
