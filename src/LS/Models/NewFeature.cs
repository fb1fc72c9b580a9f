namespace LS.Models
{
    /// <summary>
    /// A feature announced after an update (table NewFeature, filled by the scanning service's
    /// schema upgrade): name, icon under images/, link to more information, the version it came
    /// with and whether it needs a licence.
    /// </summary>
    [System.Serializable]
    public class NewFeature
    {
        public int FeatureId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string Link { get; set; }
        public string Version { get; set; }
        public bool IsGated { get; set; }
        public int? PermissionId { get; set; }
    }
}
