using LS;
using LS.Helpers;

/// <summary>
/// The members the custom OID scanning actions page uses besides its two code files: the
/// data helper, the signed-in user and the name of the "show inaccessible MIB objects"
/// preference.
/// </summary>
public partial class configuration_CustomOidScanning_CustomOidScanningActions
{
    protected const string ShowInaccessibleProp = "MibShowInaccessible";

    private DataHelper _dbHelper;

    protected DataHelper DbHelper
    {
        get { return _dbHelper ?? (_dbHelper = new DataHelper()); }
    }

    protected LS.User CurrentUser
    {
        get { return LS.User.Current(); }
    }
}
