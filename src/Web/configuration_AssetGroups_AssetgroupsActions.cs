using System;

public class configuration_AssetGroups_AssetgroupsActions : LS.NoViewStatePage
{
}
