namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// One item of an agent's configuration: its kind and its named values.
    /// </summary>
    public class LsAgentConfigItem
    {
        public LsAgentConfigItem(ConfigItemType type)
        {
            Type = type;
        }

        public ConfigItemType Type { get; }

        public DataItemList Settings { get; set; }
    }
}
