#pragma warning disable 1591

public partial class Asset_Aws_Subnets {
}
