using System;

public class Configuration_Emailalerts_ServerMailOptions : LS.NoViewStatePage
{
}
