namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by NewFeatureMap.
    /// </summary>
    public class NewFeature
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Icon { get; set; }

        public string Link { get; set; }

        public string Version { get; set; }

        public bool IsGated { get; set; }

        public int? PermissionId { get; set; }
    }
}
