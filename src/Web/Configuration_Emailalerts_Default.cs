using System;

public class Configuration_Emailalerts_Default : LS.NoViewStatePage
{
}
