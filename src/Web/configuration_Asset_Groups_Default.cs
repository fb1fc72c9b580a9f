using System;

public class configuration_Asset_Groups_Default : LS.NoViewStatePage
{
}
